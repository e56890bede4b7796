using UnityEngine;
using System;
using System.Collections;

namespace CommonLib
{
	/// <summary>
	/// Small helpers shared by the managers.
	/// </summary>
	public static class Method
	{
		/// <summary>
		/// 指定秒数待ってから処理を実行するコルーチン
		/// Run it with StartCoroutine; the wait follows Time.timeScale.
		/// </summary>
		public static IEnumerator WaitAfterExec(float _time, Action _act)
		{
			yield return new WaitForSeconds(_time);

			if (_act != null)
			{
				_act();
			}
		}
	}
}
