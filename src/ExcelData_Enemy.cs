/*
 * Stores enemy definitions as named sheets of EnemyData rows holding combat stats, element and
 * race, drop entries, three special and action slots, display sizes and offsets, and body parts.
 * AddCell appends sheets, and GetEnemyDataAtId scans every sheet for an ID. GetEnemyDataAtIdx and
 * GetEnemyCntInSheet address rows by position. DropData is also what
 * ExcelData_DropField.GetDropFieldId returns, so field drops and an enemy's own drops share one
 * shape.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// エネミーテーブル
/// ・特定シーンのエネミー情報をここに記入していきます
/// ・定義にRowDefineを流用しているためExceldataFormatに注意して記入してください
/// </summary>
[System.Serializable]
public class ExcelData_Enemy
{
    // チャートの項目定義
    public enum RowDefine {
        ID = 0,

	    NAME=1,
		TEXTURE=2,
	    /// <summary>
	    /// From here values are implicit: ELEMENT is 3 and each member adds one, so DROP_FIELD is
	    /// 15 and PARTS_INFO is 32; inserting a member shifts every later column.
	    /// </summary>
	    ELEMENT,
	    HP,
	    ATK,
	    DEF,
	    MAT,
	    MDF,
	    SPD,
	    DEX,
	    CRITICAL,
	    EXP,
	    JEWEL,
	    DROP,
        DROP_FIELD,
        SP_1,
	    SP_2,
	    SP_3,
	    ACTION_TYPE_1,
	    ACTION_TYPE_2,
	    ACTION_TYPE_3,
	    UNIT_TYPE,
        SIZE,
        SIZE_MOVE,
        OFFSET_IMG,
        OFFSET_IMG_MOVE,
        OFFSET_SHADOW_X,
        OFFSET_SHADOW_Y,
        SHADOW_SIZE,
        RACE,
        MAKER_POS,
        PARTS_INFO,
    }
    
    /// <summary>
    /// Values are explicit and skip 6 to 9, so members can be added without renumbering the others.
    /// </summary>
    public enum ActionType
    {
	    NORMAL = 0,

	    POISON_ATTACK = 1,
	    PARALYSIS = 2,
	    SLEEP = 3,
	    CONFUSION = 4,
	    BLIGHTNESS = 5,
	    
	    ITEM_DROP = 10,
	    RUN_AWAY = 11,
	    RECOVERY = 12,
        
	    TOW_ATTACK = 13,
	    CHAGE_POWER = 14,
	    SPECIAL_DOWN = 15,
	    
	    TURN_WAIT = 16,	// 待機
	    SELF_RECOVERY = 17,	// 自己回復
	    WEPON_SEAL = 18,	// 魔封じ
	    MP_ABSORPTION = 19,	// ＭＰ吸収攻撃
	    BLESS_FIRE = 20,	// ファイアブレス
	    RAGES = 21,	// 狂撃
	    WIND_FLY = 22,	// 風浮き状態
	    CUT = 23,	// 居合い切り
	    CUT_WIND = 24,	// 居合い切り(動なしで切る)
        COUNTER = 25,   // 反撃
    }

    public enum Element
    {
	    NORMAL,
        FIRE,
        WATER,
        WIND,
        DARK,
        LIGHT,
    }
        
    /// <summary>
    /// Implicit values follow NONE, so SPIRIT is 1 and ROCK is 14.
    /// </summary>
    public enum Race
    {
	    NONE = 0,
        SPIRIT, // 精霊族
        DEVIL,  // 魔人族
        BIRD,   // 鳥人族
        PERSON, // 人間族
        BEAST,  // 獣人族
        MACHINE,// 機械族
	    DRAGON, // 龍族
        FAIRY,  // 妖精族
        UNDEAD, // アンデット族
        AQUA,   // 水族
        MAGICIAN,// 魔術師
        PLANT,  // 植物型
        INSECT, // 虫型
        ROCK,   // 岩肌型
    }

    /// <summary>
    /// NORMAL is the only named value, so sp_1 to sp_3 hold 0 unless set to an unnamed number.
    /// </summary>
    public enum Special
    {
	    NORMAL = 0,
    }
    
    public enum UnitType
    {
	    STAND = 0,
	    FLY,
    }

    [System.Serializable]
    public class PartsInfo
    {
        public int partsId;
        public float partsScale;
        public float partsPosX;
        public float partsPosY;
        public float defaultPosY;

        public PartsInfo()
        {
            partsId = 0;
            partsScale = 0.0f;
            partsPosX = 0.0f;
            partsPosY = 0.0f;
            defaultPosY = 0.0f;
        }
    }

    [System.Serializable]
    public class EnemyList
    {
        public string list_name;
        public List<EnemyData> list_enemy_data;
        public EnemyList(string _list_name, List<EnemyData> _data)
        {
            list_name = _list_name;
            list_enemy_data = _data;
        }
    }

    /// <summary>
    /// The constructor creates both lists but leaves parts null, and parts_cnt is a separate field
    /// rather than parts.Length, so the two must be kept in step when parts is filled.
    /// </summary>
    [Serializable]
    public class EnemyData
    {
        public int id;

        public string name;
        public string texture;
        public Element element;
        public int hp;
        public int atk;
        public int def;
        public int mat;
        public int mdf;
        public int spd;
        public int dex;
        public int critical;
        public int exp;
        public int jewel;
        public List<DropData> list_drop;
        public List<int> list_dropfield_id;
        public Special sp_1;
        public Special sp_2;
        public Special sp_3;

        public ActionType act_type_1;
        public ActionType act_type_2;
        public ActionType act_type_3;
        public UnitType unit_type;

        public float size;
        public float size_move;
        public float offset_img;
        public float offset_img_move;
        public float offset_shadow_x;
        public float offset_shadow_y;
        public float shadow_size;

        public float pos_left;
        public float pos_top;
        public float pos_right;
        public float pos_bottom;

        public Race race;
        public int parts_cnt;
        public PartsInfo[] parts;
        
        public EnemyData()
        {
            list_drop = new List<DropData>();
            list_dropfield_id = new List<int>();
        }
    }

    /// <summary>
    /// A struct, so adding it to a list stores a copy and reading one back gives a copy.
    /// </summary>
    [System.Serializable]
    public struct DropData
    {
        public int item_id;
        public float rate_drop;
    }

    public List<EnemyList> cell_list;

    public ExcelData_Enemy()
    {
        cell_list = new List<EnemyList>();
    }

    public int SheetCnt
    {
        get { return cell_list.Count; }
    }

    /// <summary>
    /// Appends a sheet that keeps the caller's list by reference; names are not checked for
    /// duplicates.
    /// </summary>
    public void AddCell(string _list_name, List<EnemyData> _list_enemy_data)
    {
        cell_list.Add(new EnemyList(_list_name, _list_enemy_data));
    }

    /// <summary>
    /// Returns the first row with a matching id in sheet order, or null when none matches.
    /// </summary>
    public EnemyData GetEnemyDataAtId(int _id)
    {
        int sheet_cnt = cell_list.Count;
        for (int i = 0; i < sheet_cnt; ++i)
        {
            EnemyList   cell        = cell_list[i];
            int         data_num    = cell.list_enemy_data.Count;
            for (int j = 0; j < data_num; ++j)
            {
                if (cell.list_enemy_data[j].id == _id)
                {
                    return cell.list_enemy_data[j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The sheet index is not range-checked and throws when out of range, while a row index outside
    /// 0 to Count-1 returns null.
    /// </summary>
    public EnemyData GetEnemyDataAtIdx(int _sheet_idx, int _idx)
    {
        EnemyList cell = cell_list[_sheet_idx];
        int data_num = cell.list_enemy_data.Count;
        for (int j = 0; j < data_num; ++j)
        {
            if (j == _idx)
            {
                return cell.list_enemy_data[j];
            }
        }
        return null;
    }

    /// <summary>
    /// Row count of one sheet; an out-of-range index throws.
    /// </summary>
    public int GetEnemyCntInSheet(int _sheet_idx)
    {
        return cell_list[_sheet_idx].list_enemy_data.Count;
    }
}
