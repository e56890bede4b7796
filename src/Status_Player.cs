/*
 * Player stats with level, experience and points allocated to each stat. CalcUpdate rebuilds every
 * stat from the level and the allocations. CalcTogetherScale then lowers the five combat stats and
 * clamps them.
 */
using UnityEngine;

[System.Serializable]
public class Status_Player : Status_Base
{
	public int level;
	public int exp;
	public int status_point_free;
	public int[] array_status_point_alloc;

	public Status_Player()
	{
		hp = 300;
		mp = 150;
		atk = 100;
		def = 100;
		mat = 100;
		mdf = 100;
		spd = 100;
		level = 1;
		exp = 0;
		status_point_free = 0;

		// The array has one slot per Type, from Hp at index 0 to Spd at index 6.
		array_status_point_alloc = new int[(int)Type._Max];
		for (int i = 0; i < array_status_point_alloc.Length; i++)
		{
			array_status_point_alloc[i] = 0;
		}
	}

	public Status_Player(Status_Player _tmp)
	{
		hp = _tmp.hp;
		mp = _tmp.mp;
		atk = _tmp.atk;
		def = _tmp.def;
		mat = _tmp.mat;
		mdf = _tmp.mdf;
		spd = _tmp.spd;
		level = _tmp.level;
		exp = _tmp.exp;
		status_point_free = _tmp.status_point_free;
		// The allocation array is copied from _tmp, so edits through either instance stay separate.
		array_status_point_alloc = (int[])_tmp.array_status_point_alloc?.Clone();
	}

	public void CalcUpdate()
	{
		// Only the level drives hp and mp; for example, level 5 gives hp 300 + 4*10 = 340 and mp
		// 150 + 4*5 = 170.
		hp = 300 + ((level - 1) * 10);
		mp = 150 + ((level - 1) * 5);
		// The Hp and Mp slots of the allocation array are never read here.
		atk = 100 + array_status_point_alloc[(int)Type.Atk];
		def = 100 + array_status_point_alloc[(int)Type.Def];
		mat = 100 + array_status_point_alloc[(int)Type.Mat];
		mdf = 100 + array_status_point_alloc[(int)Type.Mdf];
		spd = 100 + array_status_point_alloc[(int)Type.Spd];
	}

	public void CalcTogetherScale(bool _is_friend)
	{
		// For example, atk 150 becomes 135 for a friend and 120 otherwise; the int cast drops any
		// fraction.
		float _scale = 0.8f;
		if (_is_friend)
			_scale = 0.9f;

		atk = (int)((float)atk * _scale);
		def = (int)((float)def * _scale);
		mat = (int)((float)mat * _scale);
		mdf = (int)((float)mdf * _scale);
		spd = (int)((float)spd * _scale);

		// The clamp runs after scaling, so it bounds the scaled values.
		atk = SystemCalc.LimitNum(atk, PlayerManager.PARAM_LIMIT);
		def = SystemCalc.LimitNum(def, PlayerManager.PARAM_LIMIT);
		mat = SystemCalc.LimitNum(mat, PlayerManager.PARAM_LIMIT);
		mdf = SystemCalc.LimitNum(mdf, PlayerManager.PARAM_LIMIT);
		spd = SystemCalc.LimitNum(spd, PlayerManager.PARAM_LIMIT);
	}
}
