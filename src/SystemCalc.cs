using UnityEngine;
using System;

/// <summary>
/// Small calculations shared by every screen: string match, clamps, weighted random picks.
/// </summary>
public static class SystemCalc
{
	/// <summary>
	/// 文字列が一致するか
	/// Two nulls match; null never matches a string. Also called as _a.CheckMatch(_b).
	/// </summary>
	public static bool CheckMatch(this string _a, string _b)
	{
		return string.Compare(_a, _b) == 0;
	}

	/// <summary>
	/// 値を上限と下限の間に収める
	/// </summary>
	public static int CheckValueLimit(int _value, int _max, int _min)
	{
		if (_value > _max) return _max;
		if (_value < _min) return _min;
		return _value;
	}

	public static float CheckValueLimit(float _value, float _max, float _min)
	{
		if (_value > _max) return _max;
		if (_value < _min) return _min;
		return _value;
	}

	/// <summary>
	/// 上限を超えないようにする
	/// </summary>
	public static int LimitNum(int _value, int _limit)
	{
		return _value > _limit ? _limit : _value;
	}

	/// <summary>
	/// 毎秒の量をこのフレームの量にする
	/// </summary>
	public static float DeltaTime(float _value_per_sec)
	{
		return _value_per_sec * Time.deltaTime;
	}

	/// <summary>
	/// 角度を 0～359 に直す（-90 は 270）
	/// </summary>
	public static int FixRotateDeg(int _deg)
	{
		return ((_deg % 360) + 360) % 360;
	}

	/// <summary>
	/// 範囲内の乱数
	/// </summary>
	public static float GetRandom(float _min, float _max)
	{
		return UnityEngine.Random.Range(_min, _max);
	}

	/// <summary>
	/// 二択の乱数
	/// </summary>
	public static bool IsRandFlg()
	{
		return UnityEngine.Random.Range(0, 2) == 0;
	}

	/// <summary>
	/// 重みからインデックスを抽選する
	/// Each index wins in proportion to its weight, so a weight of 0 is never picked; e.g. {80, 20,
	/// 0} gives 0 four times as often as 1.
	/// </summary>
	public static int GetRandomIndex(int[] _weight)
	{
		float[] weight = new float[_weight.Length];
		for (int i = 0; i < _weight.Length; i++)
		{
			weight[i] = _weight[i];
		}
		return GetRandomIndex(weight);
	}

	public static int GetRandomIndex(float[] _weight)
	{
		float total = 0f;
		for (int i = 0; i < _weight.Length; i++)
		{
			total += _weight[i];
		}

		float value = UnityEngine.Random.Range(0f, total);
		int last = 0;
		for (int i = 0; i < _weight.Length; i++)
		{
			if (_weight[i] <= 0f)
			{
				continue;
			}
			last = i;
			if (value < _weight[i])
			{
				return i;
			}
			value -= _weight[i];
		}

		// Only reached when the draw lands exactly on the total.
		return last;
	}

	/// <summary>
	/// 球同士の当たり判定
	/// </summary>
	public static bool IsHitCheckSphere(Vector3 _pos_a, Vector3 _pos_b, float _radius_a, float _radius_b)
	{
		return Vector3.Distance(_pos_a, _pos_b) <= _radius_a + _radius_b;
	}

	/// <summary>
	/// 期間内のランダムな日時
	/// </summary>
	public static DateTime RandomDate(DateTime _from, DateTime _to)
	{
		if (_to <= _from)
		{
			return _from;
		}
		double seconds = (_to - _from).TotalSeconds;
		return _from.AddSeconds(UnityEngine.Random.Range(0f, (float)seconds));
	}
}
