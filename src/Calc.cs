using UnityEngine;

/// <summary>
/// Frame-time helper used by the battle parts.
/// </summary>
public static class Calc
{
	/// <summary>
	/// 毎秒の量をこのフレームの量にする
	/// </summary>
	public static float TimeDelta(float _value_per_sec)
	{
		return _value_per_sec * Time.deltaTime;
	}
}
