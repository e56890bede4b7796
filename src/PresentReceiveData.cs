/*
 * Serializable list of present time strings already received. Lookups and removal compare entries
 * through SystemCalc.CheckMatch, but Add skips a string only when an identical one is stored.
 */
using System;
using System.Collections.Generic;
[System.Serializable]
public class PresentReceiveData {

	public List<string> list_time;

	public PresentReceiveData()
	{
		list_time = new List<string>();
	}

	/// <summary>
	/// そのプレゼントがもらえているか確認する
	/// </summary>
	/// <param name="_time"></param>
	/// <returns></returns>
	public bool IsCheckReceived( string _time )
	{
		for( int i = 0 ; i < list_time.Count ; i++ )
		{
			if( SystemCalc.CheckMatch( list_time[i] , _time ) )
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// 受け取ったプレゼントリストに追加する
	/// </summary>
	/// <param name="_time"></param>
	public void Add( string _time )
	{
		if (list_time.Contains( _time ))
		{
			return;
		}

		list_time.Add( _time );
	}

	/// <summary>
	/// 受け取ったプレゼントリストを削除する
	/// </summary>
	/// <param name="_time"></param>
	public void Remove( string _time )
	{
		// Only the first matching entry is removed. The break right after Remove keeps the foreach
		// from continuing over a list that has just changed, which would throw.
		foreach (string time in list_time)
		{
			if(SystemCalc.CheckMatch(time,_time))
			{
				list_time.Remove( time );
				break;
			}
		}


	}

	/// <summary>
	/// やり直し
	/// </summary>
	public void Reset()
	{
		list_time.Clear();
	}
}
