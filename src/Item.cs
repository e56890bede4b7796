using System;
using System.Collections.Generic;

/// <summary>
/// The player's owned items. ItemManager keeps one Item and saves it whole (FileConv); each owned
/// piece is an _Data, found by its guid.
/// </summary>
[System.Serializable]
public class Item
{
	/// <summary>
	/// ステータスの種類
	/// The order is that of the stat labels on the strength screen (Layout_Select).
	/// </summary>
	public enum CalcState
	{
		ATK = 0,
		DEF,
		MAT,
		MDF,
		SPD,
	}

	/// <summary>レベル上限の引き上げ1回で増えるレベル</summary>
	public const int LIMIT_ADD_LEVEL = 5;

	/// <summary>所持アイテム</summary>
	public List<_Data> list;

	public Item()
	{
		list = new List<_Data>();
	}

	/// <summary>
	/// 選択状態を全て外す
	/// </summary>
	public void ResetSelect()
	{
		foreach (_Data data in list)
		{
			data.is_select = false;
		}
	}

	/// <summary>
	/// 並び替え（SystemSettingManager.SortSetting の順）
	/// Stats, level, cost and rarity put the highest first; name, element and type go in
	/// ascending order; equal items keep the newest first (higher entry_idx).
	/// </summary>
	public static int CompareByType(_Data _a, _Data _b)
	{
		ExcelData_Item.ItemData a = _a.ItemData;
		ExcelData_Item.ItemData b = _b.ItemData;
		int ret = 0;

		switch (SystemSettingManager.SortSetting)
		{
		case SystemSettingManager.Sort.Type:
			ret = a.category.CompareTo(b.category);
			if (ret == 0) ret = a.type.CompareTo(b.type);
			break;
		case SystemSettingManager.Sort.Rarity:
			ret = b.rarity.CompareTo(a.rarity);
			break;
		case SystemSettingManager.Sort.Element:
			ret = a.element.CompareTo(b.element);
			break;
		case SystemSettingManager.Sort.Level:
			ret = _b.level.CompareTo(_a.level);
			break;
		case SystemSettingManager.Sort.Cost:
			ret = b.cost.CompareTo(a.cost);
			break;
		case SystemSettingManager.Sort.Name:
			ret = string.CompareOrdinal(a.name, b.name);
			break;
		case SystemSettingManager.Sort.Atk:
			ret = _b.GetLevelCalcValue(CalcState.ATK).CompareTo(_a.GetLevelCalcValue(CalcState.ATK));
			break;
		case SystemSettingManager.Sort.Def:
			ret = _b.GetLevelCalcValue(CalcState.DEF).CompareTo(_a.GetLevelCalcValue(CalcState.DEF));
			break;
		case SystemSettingManager.Sort.Mat:
			ret = _b.GetLevelCalcValue(CalcState.MAT).CompareTo(_a.GetLevelCalcValue(CalcState.MAT));
			break;
		case SystemSettingManager.Sort.Mdf:
			ret = _b.GetLevelCalcValue(CalcState.MDF).CompareTo(_a.GetLevelCalcValue(CalcState.MDF));
			break;
		case SystemSettingManager.Sort.Spd:
			ret = _b.GetLevelCalcValue(CalcState.SPD).CompareTo(_a.GetLevelCalcValue(CalcState.SPD));
			break;
		}

		if (ret == 0)
		{
			ret = _b.entry_idx.CompareTo(_a.entry_idx);
		}
		return ret;
	}

	/// <summary>
	/// 所持アイテム1個分
	/// exp is the total gained since level 1; level follows from it and stops at the level cap.
	/// </summary>
	[System.Serializable]
	public class _Data
	{
		public string guid = string.Empty;
		public int item_id = 0;
		/// <summary>入手順</summary>
		public int entry_idx = 0;
		public int level = 1;
		public int exp = 0;
		/// <summary>レベル上限の引き上げ回数（0～5）</summary>
		public int add_limit = 0;
		/// <summary>付けているモンスター魂のアイテムID（-1 でなし）</summary>
		public int enchant_id = -1;
		public PlayerManager.EquipType equip_type = PlayerManager.EquipType.None;
		/// <summary>お気に入り（売却・素材にできない）</summary>
		public bool is_protect = false;
		/// <summary>一覧で選択中</summary>
		public bool is_select = false;

		/// <summary>マスターデータ</summary>
		public ExcelData_Item.ItemData ItemData
		{
			get { return DatabaseManager.Item.GetItemDataAtId(item_id); }
		}

		/// <summary>装備中か</summary>
		public bool IsEquip
		{
			get { return equip_type != PlayerManager.EquipType.None; }
		}

		/// <summary>レベル上限に達しているか</summary>
		public bool IsMaxLevel
		{
			get { return level >= GetLevelCap(); }
		}

		/// <summary>
		/// レベル上限
		/// By rarity (NORMAL 30, RARE 50, HIGH_RARE 80, SUPER_RARE 100, as the detail screen shows
		/// them); with _is_limit each raise adds LIMIT_ADD_LEVEL.
		/// </summary>
		public int GetLevelCap(bool _is_limit = true)
		{
			int cap;
			switch (ItemData.rarity)
			{
			case ExcelData_Item.Rarity.RARE:		cap = 50;	break;
			case ExcelData_Item.Rarity.HIGH_RARE:	cap = 80;	break;
			case ExcelData_Item.Rarity.SUPER_RARE:	cap = 100;	break;
			default:								cap = 30;	break;
			}
			if (_is_limit)
			{
				cap += add_limit * LIMIT_ADD_LEVEL;
			}
			return cap;
		}

		/// <summary>
		/// レベル込みのステータス
		/// The base value plus its growth for every level above 1.
		/// </summary>
		public int GetLevelCalcValue(CalcState _state)
		{
			ExcelData_Item.ItemData data = ItemData;
			int lv = level - 1;
			switch (_state)
			{
			case CalcState.ATK: return data.atk + data.growth_atk * lv;
			case CalcState.DEF: return data.def + data.growth_def * lv;
			case CalcState.MAT: return data.mat + data.growth_mat * lv;
			case CalcState.MDF: return data.mdf + data.growth_mdf * lv;
			case CalcState.SPD: return data.spd + data.growth_spd * lv;
			}
			return 0;
		}

		/// <summary>
		/// 経験値を加える
		/// </summary>
		/// <returns>上がったレベル数</returns>
		public int AddExp(int _exp)
		{
			int cap_exp = GetTotalExp(GetLevelCap());
			exp = Math.Min(exp + _exp, cap_exp);
			if (exp < 0) exp = 0;

			int old_level = level;
			level = GetLevelAtExp(exp);
			return level - old_level;
		}

		/// <summary>
		/// 経験値とレベルを初期状態に戻す
		/// </summary>
		public void ResetExp()
		{
			exp = 0;
			level = 1;
		}

		/// <summary>次のレベルまでの残り経験値（最大レベルでは 0）</summary>
		public int GetNextRemainingExp()
		{
			if (IsMaxLevel)
			{
				return 0;
			}
			return Math.Max(GetTotalExp(level + 1) - exp, 0);
		}

		/// <summary>今のレベルの中での経験値の割合（0～1）</summary>
		public float CalcCurrentExpRate()
		{
			if (IsMaxLevel)
			{
				return 1.0f;
			}
			return Math.Min((float)(exp - GetTotalExp(level)) / GetNeedExp(level), 1.0f);
		}

		/// <summary>経験値を加えた後の、今のレベルの中での割合（次のレベルに届くなら 1）</summary>
		public float CalcAddExpRate(int _add_exp)
		{
			if (IsMaxLevel || GetAddExpPrev(_add_exp) > level)
			{
				return 1.0f;
			}
			return Math.Max((float)(exp + _add_exp - GetTotalExp(level)) / GetNeedExp(level), 0.0f);
		}

		/// <summary>経験値を加えた後のレベル（予測、上限まで）</summary>
		public int GetAddExpPrev(int _add_exp)
		{
			return Math.Max(GetLevelAtExp(exp + _add_exp), level);
		}

		/// <summary>
		/// 素材にした時の経験値
		/// By rarity, times 5 for a strength material, plus 10 a level above 1 for gear; half
		/// again when the material has the base's element. A limit-raise material gives none.
		/// </summary>
		public int GetMaterialExp(ExcelData_Item.Element _base_element)
		{
			ExcelData_Item.ItemData data = ItemData;
			if (data.type == ExcelData_Item.Type.ADD_LIMIT)
			{
				return 0;
			}

			int value;
			switch (data.rarity)
			{
			case ExcelData_Item.Rarity.RARE:		value = 300;	break;
			case ExcelData_Item.Rarity.HIGH_RARE:	value = 1000;	break;
			case ExcelData_Item.Rarity.SUPER_RARE:	value = 3000;	break;
			default:								value = 100;	break;
			}

			if (data.type == ExcelData_Item.Type.STR_MATERIAL)
			{
				value *= 5;
			}
			else
			{
				value += (level - 1) * 10;
			}

			if (data.element == _base_element)
			{
				value += value / 2;
			}
			return value;
		}

		/// <summary>レベルから次のレベルへの必要経験値</summary>
		static int GetNeedExp(int _level)
		{
			return 100 + (_level - 1) * 20;
		}

		/// <summary>そのレベルになるまでの累計経験値</summary>
		static int GetTotalExp(int _level)
		{
			int total = 0;
			for (int i = 1; i < _level; i++)
			{
				total += GetNeedExp(i);
			}
			return total;
		}

		/// <summary>累計経験値でのレベル（上限まで）</summary>
		int GetLevelAtExp(int _exp)
		{
			int cap = GetLevelCap();
			int lv = 1;
			while (lv < cap && _exp >= GetTotalExp(lv + 1))
			{
				lv++;
			}
			return lv;
		}
	}
}
