/*
 * Stores item master data as named sheets, each a list of ItemData rows, and answers lookups over
 * them. AddCell appends a sheet, so the sheet indexes used by the query methods are positions in
 * cell_list in the order sheets were added. Id lookups scan every sheet in order and stop at the
 * first match. The rarity, gacha and type queries scan one sheet and return new lists. The nested
 * enums fix the column order of a row and the integer codes held in ItemData.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_Item
{
	/// <summary>
	/// Number of skill slots per item; it sizes ItemData.array_skill_id and matches the SKILL_ID_1
	/// to SKILL_ID_3 columns.
	/// </summary>
	public const int SKILL_ID_NUM = 3;

	/// <summary>
	/// 行(カラム)の並びを定義する
	/// </summary>
	public enum RowDefine
	{
		/// <summary>
		/// Column positions counted from 0, so SKILL_ID_1 is column 34 and GACHA_TYPE is 39;
		/// inserting a member shifts every later column. ItemData fields do not follow this order,
		/// and ItemData.cost has no column here.
		/// </summary>
		ID = 0,
		NAME,
		ATLAS,
		SPRITE,
		TEXTURE,
		CATEGORY,
		TYPE,
		RARITY,
		GACHA_RARITY,
		ELEMENT,
		ATK,
		DEF,
		MAT,
		MDF,
		SPD,
		GROWTH_ATK,
		GROWTH_DEF,
		GROWTH_MAT,
		GROWTH_MDF,
		GROWTH_SPD,
		RECOVERY_HP,
		RECOVERY_MP,
		EXPEND_HP,
		EXPEND_MP,
		PRICE_BUY,
		PRICE_SELL,
		CRITICAL,
		HIT,
		SPECIAL_TYPE,
		INFO_TEXT,
		ADD_TO_SHOP,
		BUY_TYPE,
		SKILL_NAME,
		ADD_SP,
		SKILL_ID_1,
		SKILL_ID_2,
		SKILL_ID_3,
		USE_HOME,
		USE_DUNGEON,
		GACHA_TYPE,
		SIZE,
	}

	/// <summary>
	/// 武器種別
	/// </summary>
	public enum Type
	{
		NORMAL = 0,
		SWORD,
		LARGE_SWORD,
		SPEAR,
		AX,
		DAGGER,
		BOW,
		MAGIC,
		RECOVERY_HP,
		RECOVERY_MP,
		RECOVERY_HP_MP,
		RECOVERY_AILMENT,
		ADD_AILMENT,
		STR_MATERIAL,
		MONSTER,
		SPHERE_RELEASE,
		STATUS_P_RESET,
		STATUS_P_ADD,
		ADD_LIMIT,
		SICKLE,
	}

	/// <summary>
	/// カテゴリー
	/// 　装備カテゴリーと消耗品カテゴリーを分ける
	/// </summary>
	public enum Category
	{
		/// <summary>
		/// NONE sits at -1 so WEAPON through SHOES take 0 to 5 and CONSUME is 6; IsEquipCategory
		/// accepts exactly those six equipment values.
		/// </summary>
		NONE = -1,
		WEAPON = 0,
		SHIELD,
		HELMET,
		ARMOR,
		GAUNTLET,
		SHOES,
		CONSUME,
	}

	/// <summary>
	/// レアリティ
	/// </summary>
	public enum Rarity
	{
		NORMAL = 0,
		RARE,
		HIGH_RARE,
		SUPER_RARE,
	}

	/// <summary>
	/// 属性
	/// </summary>
	public enum Element
	{
		NORMAL = 0,
		FIRE,
		WATER,
		WIND,
		DARK,
		LIGHT,
	}

	/// <summary>
	/// 特殊効果
	/// </summary>
	public enum Special
	{
		NORMAL = 0,
		DEAD_RECOVERY,
		STATUS_RESET,
		INIT_EQUIP,
		EVENT_1,
		EVENT_2,
		EVENT_3,
	}

	/// <summary>
	/// 購入タイプ
	/// </summary>
	public enum BuyType
	{
		JEWEL = 0,
		IAB_CURRENCY,
	}

	/// <summary>
	/// ガチャ提供対象
	/// </summary>
	public enum GachaType
	{
		NONE = 0,	//なし（アイテムを持っていない時用）
		FP,			//疲れたゲーマー
		ORB,		//欲しがりゲーマー
		FP_ORB,		//FP＋ORB
		/// <summary>
		/// Implicit numbering already gives 4 here; EVENT_2 to EVENT_4 follow as 5 to 7 and EVENT_6
		/// is pinned to 8, so no member is valued 8 by position and inserting before EVENT_6
		/// renumbers only the members between.
		/// </summary>
		EVENT_1 = 4,//イベント時
		EVENT_2,
		EVENT_3,
		EVENT_4,
		EVENT_6 = 8,
	}

	#region クラス変数
	//シートリスト配列
	public List<ItemList> cell_list;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ExcelData_Item()
	{
		cell_list = new List<ItemList>();
	}

	/// <summary>
	/// シート数
	/// </summary>
	public int SheetCnt { get{return cell_list.Count;} }

	/// <summary>
	/// シートを追加する
	/// </summary>
	public void AddCell(string _list_name, List<ItemData> _list_item_data)
	{
		// The row list is stored by reference, so later changes the caller makes to
		// _list_item_data show up in this sheet.
		cell_list.Add(new ItemList(_list_name, _list_item_data));
	}

	#endregion

	#region ItemListクラス
	[System.Serializable]
	public class ItemList
	{
		public string list_name;
		public List<ItemData> list_item_data;

		public ItemList(string _list_name, List<ItemData> _data)
		{
			this.list_name = _list_name;
			this.list_item_data = _data;
		}
	}

	/// <summary>
	/// 添付CSVの１行分（クラス変数自由入力）
	/// </summary>
	[System.Serializable]
	public class ItemData
	{
		/// <summary>
		/// Defaults hold for any field never assigned after construction; category starts as
		/// WEAPON, so such a row counts as equipment in IsEquipCategory.
		/// </summary>
		public int id = 0;
		public string name = null;
		public string atlas = null;
		public string sprite = null;
		public string texture = null;
		public Category category = Category.WEAPON;
		public Type type = Type.NORMAL;
		public Rarity rarity = Rarity.NORMAL;
		public Rarity gacha_rarity = Rarity.NORMAL;
		public int cost = 0;
		public Element element = Element.NORMAL;
		public int atk = 0;
		public int def = 0;
		public int mat = 0;
		public int mdf = 0;
		public int spd = 0;
		public int growth_atk = 0;
		public int growth_def = 0;
		public int growth_mat = 0;
		public int growth_mdf = 0;
		public int growth_spd = 0;
		public float recovery_hp = 0;
		public float recovery_mp = 0;
		public int expend_hp = 0;
		public int expend_mp = 0;
		public int price_buy = 0;
		public int price_sell = 0;
		public int critical = 0;
		public int hit = 0;
		public float size;
		public Special special_type = Special.NORMAL;
		public string info_text = null;
		public int add_to_shop = 0;
		public BuyType buy_type = BuyType.JEWEL;
		public string skill_name = null;
		public float add_sp = 0;
		//スキル３つ用意しておく
		public int[] array_skill_id;
		public bool use_home = false;
		public bool use_dungeon = false;
		public GachaType gacha_type = GachaType.NONE;

		public ItemData(){
			//3つ分のスキル用意しておく
			this.array_skill_id = new int[SKILL_ID_NUM];
		}
	}
	#endregion

	#region data取得メソッド
	/// <summary>
	/// 各シートのアイテム総数を返す
	/// </summary>
	/// <param name="_sheet_idx">シート番号</param>
	public int GetItemCntInSheet(int _sheet_idx)
	{
		return cell_list[_sheet_idx].list_item_data.Count;
	}

	/// <summary>
	/// IDのアイテムデータを返す
	/// </summary>
	public ItemData GetItemDataAtId(int _item_id)
	{
		// Sheets are scanned in insertion order and rows in order, so when an id repeats, the row
		// in the earlier sheet is returned.
		for(int i = 0; i < cell_list.Count; ++i)
		{
			ItemList list = cell_list[i];
			for(int j = 0; j < list.list_item_data.Count; ++j)
			{
				if(list.list_item_data[j].id == _item_id) return list.list_item_data[j];
			}
		}

		// With no match the first row of the first sheet comes back instead of null, so callers
		// cannot detect a missing id from the result; IsExistsAtId answers that. No sheets or an
		// empty first sheet makes this line throw.
		return cell_list[0].list_item_data[0];
	}

	/// <summary>
	/// インデックス指定でアイテムデータを返す
	/// </summary>
	public ItemData GetItemDataAtIdx(int _sheet_idx, int _idx)
	{
		// An out-of-range _sheet_idx throws, but an _idx that is negative or not below the row
		// count ends the loop and yields null; a valid _idx gives list_item_data[_idx].
		ItemList list = cell_list[_sheet_idx];
		for(int j = 0; j < list.list_item_data.Count; ++j)
		{
			if(j == _idx) return list.list_item_data[j];
		}
		return null;
	}

	/// <summary>
	/// レアリティアイテムのリストを返す
	/// </summary>
	public List<ItemData> GetItemListAtRarity(int _sheet_idx, Rarity _rarity)
	{
		ItemList list = cell_list[_sheet_idx];
		List<ItemData> item_list = new List<ItemData>();

		for(int j = 0; j < list.list_item_data.Count; ++j)
		{
			//初期の装備は外す
			if(SystemCalc.CheckMatch(list.list_item_data[j].sprite, "_dummy")) continue;
			if(list.list_item_data[j].rarity == _rarity) item_list.Add(list.list_item_data[j]);
		}
		return item_list;
	}

	/// <summary>
	/// ガチャ提供のアイテムのリストを返す
	/// </summary>
	public List<ItemData> GetItemListAtGachaRarity(int _sheet_idx, Rarity _rarity)
	{
		ItemList list = cell_list[_sheet_idx];
		List<ItemData> item_list = new List<ItemData>();

		for(int j = 0; j < list.list_item_data.Count; ++j)
		{
			//初期の装備は外す
			if(SystemCalc.CheckMatch(list.list_item_data[j].sprite, "_dummy")) continue;
			if(list.list_item_data[j].gacha_rarity == _rarity) item_list.Add(list.list_item_data[j]);
		}
		return item_list;
	}

	/// <summary>
	/// イベント中のガチャ提供のアイテムのリストを返す
	/// </summary>
	public List<ItemData> GetItemListAtEvent(int _sheet_idx, Special _eventType, Rarity _rarity)
	{
		ItemList list = cell_list[_sheet_idx];
		List<ItemData> item_list = new List<ItemData>();

		for(int j = 0; j < list.list_item_data.Count; ++j)
		{
			//初期の装備は外す
			if(SystemCalc.CheckMatch(list.list_item_data[j].sprite, "_dummy")) continue;
			// Both must hold: gacha_rarity equals _rarity and special_type equals _eventType, so
			// the event is selected through Special, not GachaType. Rows whose sprite passed the
			// "_dummy" check were skipped above.
			if(list.list_item_data[j].gacha_rarity == _rarity && list.list_item_data[j].special_type == _eventType) item_list.Add(list.list_item_data[j]);
		}
		return item_list;
	}

	/// <summary>
	/// 装備可能かどうか
	/// </summary>
	public static bool IsEquipCategory(Category _category)
	{
		// True only for WEAPON, SHIELD, HELMET, ARMOR, GAUNTLET and SHOES; CONSUME, NONE and any
		// other cast integer give false.
		if(_category == Category.WEAPON || _category == Category.SHIELD || _category == Category.HELMET
			|| _category == Category.ARMOR || _category == Category.GAUNTLET || _category == Category.SHOES)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// タイプが該当するリストを返す
	/// </summary>
	public List<int> GetListIdAtType(int _sheet_idx, Type _type)
	{
		List<int> list = new List<int>();
		ItemList sheet_list = cell_list[_sheet_idx];
		for(int j = 0; j < sheet_list.list_item_data.Count; ++j)
		{
			// Unlike the rarity queries this does not skip "_dummy" sprite rows; ids come in row
			// order and repeat if the sheet repeats an id.
			if(sheet_list.list_item_data[j].type == _type)
			{
				list.Add(sheet_list.list_item_data[j].id);
			}
		}
		return list;
	}

	/// <summary>
	/// idの存在チェック
	/// </summary>
	public bool IsExistsAtId(int _id)
	{
		// With no sheets the loop never runs and the result is false.
		foreach(ItemList list in cell_list)
		{
			for(int j = 0; j < list.list_item_data.Count; ++j)
			{
				if(list.list_item_data[j].id == _id)
				{
					return true;
				}
			}
		}
		return false;
	}
	#endregion
}
