/*
 * Stores skill master data in named sheets and resolves skills by id. Each SkillData ties its
 * skill to an equipment slot through range. EquipLimitString turns that slot into a display
 * string, and IsSkillRangeOut compares it with an ExcelData_Item.Category.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_Skill
{
	//セル行情報
	public enum RowDefine
	{
		ID = 0,
		NAME,
		TEXT,
		TIMING,
		RANGE,
	}
	//ログの表示タイミング
	public enum LogDisplayTiming
	{
		None = 0,			//非表示
		DungeonEntry,		//ダンジョンに入ったとき
		EncountEnemy,		//敵が出現したとき
		WeaksEnemyEncount,	//強い敵が出現した時（ミニボス）
		BossEnemyEncount,	//強い敵が出現した時（ボス）
		Attack,				//自分が通常攻撃（敵にダメージを与える時）
		SpecialAttack,		//自分が必殺攻撃（敵にダメージを与える時）
		Damage,				//自分が受けるダメージ
		UseSkill,			//スキルを使用するとき
		DefeatEnemy,		//倒す時（死に際のセリフで対応）
	}
	//スキルの効果範囲
	public enum SkillUseRange
	{
		/// <summary>
		/// Weapon to Shoes have the same values 0 to 5 as Category WEAPON to SHOES, but
		/// IsSkillRangeOut pairs them by name in a switch, not by value. All, valued 6, passes
		/// every category.
		/// </summary>
		Weapon = 0,
		Shield,
		Helmet,
		Armor,
		Gauntlet,
		Shoes,
		All,
	}
	#region プロパティ
	//シートリスト配列
	public List<SkillList> cell_list;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ExcelData_Skill()
	{
		cell_list = new List<SkillList>();
	}

	/// <summary>
	/// シート数
	/// </summary>
	public int SheetCnt { get{return cell_list.Count;} }

	/// <summary>
	/// シートを追加する
	/// </summary>
	public void AddCell(string _list_name, List<SkillData> _list_skill_data)
	{
		cell_list.Add(new SkillList(_list_name, _list_skill_data));
	}
	#endregion

	#region SkillListクラス
	[System.Serializable]
	public class SkillList
	{
		public string list_name;
		public List<SkillData> list_skill_data;

		public SkillList(string _list_name, List<SkillData> _data)
		{
			this.list_name = _list_name;
			this.list_skill_data = _data;
		}
	}

	[System.Serializable]
	public class SkillData
	{
		public int id = 0;
		public string name = null;
		public string text = null;
		public LogDisplayTiming timing = LogDisplayTiming.None;
		public SkillUseRange range = SkillUseRange.Weapon;

		/// <summary>
		/// どの装備専用を表す文字列を返す
		/// </summary>
		public string EquipLimitString
		{
			get{
				switch(range)
				{
				case SkillUseRange.Weapon:	return StringTable.ITEM_DETAIL_SKILL_WEAPON;
				case SkillUseRange.Shield:	return StringTable.ITEM_DETAIL_SKILL_SHIELD;
				case SkillUseRange.Helmet:	return StringTable.ITEM_DETAIL_SKILL_HELMET;
				case SkillUseRange.Armor:	return StringTable.ITEM_DETAIL_SKILL_ARMOR;
				case SkillUseRange.Gauntlet:return StringTable.ITEM_DETAIL_SKILL_GAUNTLET;
				case SkillUseRange.Shoes:	return StringTable.ITEM_DETAIL_SKILL_SHOES;
				// All and any value outside the enum give an empty string, so no slot label is
				// produced.
				default:	return string.Empty;
				}
			}
		}

		/// <summary>
		/// Range以外の装備品かどうかのフラグ
		/// </summary>
		public bool IsSkillRangeOut(ExcelData_Item.Category _category)
		{
			// True when range names one slot and _category is another: range Shield with WEAPON
			// gives true, with SHIELD false. CONSUME and NONE are out of range for every
			// slot-specific skill; All and unlisted range values fall through to false.
			switch(range)
			{
			case SkillUseRange.Weapon:	if(_category != ExcelData_Item.Category.WEAPON)	return true; break;
			case SkillUseRange.Shield:	if(_category != ExcelData_Item.Category.SHIELD)	return true; break;
			case SkillUseRange.Helmet:	if(_category != ExcelData_Item.Category.HELMET)	return true; break;
			case SkillUseRange.Armor:	if(_category != ExcelData_Item.Category.ARMOR)		return true; break;
			case SkillUseRange.Gauntlet:if(_category != ExcelData_Item.Category.GAUNTLET)	return true; break;
			case SkillUseRange.Shoes:	if(_category != ExcelData_Item.Category.SHOES)		return true; break;
			case SkillUseRange.All:		return false;
			}

			return false;
		}
	}
	#endregion

	#region data取得メソッド
	/// <summary>
	/// IDのアイテムデータを返す
	/// </summary>
	public SkillData GetDataAtId(int _id)
	{
		for(int i = 0; i < cell_list.Count; ++i)
		{
			SkillList list = cell_list[i];
			for(int j = 0; j < list.list_skill_data.Count; ++j)
			{
				if(list.list_skill_data[j].id == _id) return list.list_skill_data[j];
			}
		}

		// Unknown ids fall back to the first skill of the first sheet instead of null; with no
		// sheets or an empty first sheet this throws.
		return cell_list[0].list_skill_data[0];
	}
	#endregion
}
