/*
 * Stores dungeon area definitions as named sheets, each a DungeonAreaList of DungeonAreaData rows
 * carrying stamina, floor and enemy counts, schedule, type and the enemies met there. AddCell
 * appends sheets in order. The lookups address rows by ID across all sheets, by sheet and row
 * position, or by sheet name through SystemCalc.CheckMatch. The Is predicates test the Type or
 * ModelType of one row, and TypeToDifficulty turns a Type's numeric value into a difficulty level.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ダンジョンエンカウントテーブル
/// ・特定シーンのステージ情報をここに記入していきます
/// ・定義にRowDefineを流用しているためExceldataFormatに注意して記入してください
/// </summary>
[System.Serializable]
public class ExcelData_DungeonArea
{
    /// <summary>
    /// ダンジョンタイプごとの難易度
    /// </summary>
    public static int[] TypeToDifficulty =
    {
        0  ,//NORMAL = 0,
        1  ,//LIMIT_TIME = 1,
        1  ,//WEEK_ORE = 2,
        1  ,//WEEK_GOLD = 3,
        5  ,//BOSS = 4,
        1  ,//SEARCH = 5,
        1  ,//EXPERIENCE = 6,
        1  ,//ORE = 7,
        1  ,//REINBOW_ORE = 8,
        7  ,//EVENT_2 = 9
        3  ,//MONDAMA = 10
        3  ,//EVENT_4 = 11
        3  ,//FIX_WEPON_SWORD = 12
        3  ,//FIX_WEPON_LARGESWORD = 13
        3  ,//FIX_WEPON_DAGGER = 14
        3  ,//FIX_WEPON_SPEAR = 15
        3  ,//FIX_WEPON_AX = 16
        1  ,//FIX_WEPON_MAGIC = 17
        1  ,//FIX_WEAPON_FIRE = 18
        1  ,//FIX_WEAPON_WATER = 19
        1  ,//FIX_WEAPON_WIND = 20
        1  ,//FIX_WEAPON_DARK = 21
        1  ,//FIX_WEAPON_LIGHT = 22
        1  ,//FIX_EQUIP_NORMAL = 23
        1  ,//FIX_EQUIP_RARE = 24
        1  ,//EVENT_6 = 25
        1  ,
        1  ,
        1  ,
        1  ,
        1  ,//TUTORIAL = 30
        1  ,
        1  ,
    };

    /// <summary>
    /// Counts sheets, not rows; GetItemCntInSheet gives the rows of one sheet.
    /// </summary>
    public int SheetCnt
    {
        get { return cell_list.Count; }
    }

    public List<DungeonAreaList> cell_list;

    public ExcelData_DungeonArea()
    {
        cell_list = new List<DungeonAreaList>();
    }


    /// <summary>
    /// Appends without checking names, so with duplicate names GetIdxAtListName and GetListAtName
    /// return the earlier sheet; the row list is stored by reference, not copied.
    /// </summary>
    public void AddCell(string _list_name, List<DungeonAreaData> _list_dungeon_area_data)
    {
        cell_list.Add(new DungeonAreaList(_list_name, _list_dungeon_area_data));
    }

    /// <summary>
    /// Indexes cell_list directly, so an index outside 0 to SheetCnt-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public DungeonAreaList GetList(int _sheet_idx)
    {
        return cell_list[_sheet_idx];
    }



    /// <summary>
    /// Scans sheets in AddCell order and rows in list order, returning the first row whose id
    /// equals the argument; if an id repeats, the earliest sheet wins, and no match returns null.
    /// </summary>
    public DungeonAreaData GetItemDataAtId(int _item_id)
    {
        int sheet_cnt = cell_list.Count;
        for (int i = 0; i < sheet_cnt; ++i)
        {
            DungeonAreaList 		cell = cell_list[i];
            int 			data_num = cell.list_dungeon_area_data.Count;
            for (int j = 0; j < data_num; ++j)
            {
                if (cell.list_dungeon_area_data[j].id == _item_id)
                {
                    return cell.list_dungeon_area_data[j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the position of the first sheet whose name CheckMatch accepts, or -1 when none does,
    /// so the result must be checked before it is passed to GetList.
    /// </summary>
    public int GetIdxAtListName(string _list_name)
    {
        int sheet_cnt = cell_list.Count;
        for (int i = 0; i < sheet_cnt; ++i)
        {
            DungeonAreaList cell = cell_list[i];
            if(SystemCalc.CheckMatch(cell.list_name, _list_name))   return i;
        }
        return -1;
    }

    /// <summary>
    /// A sheet index at or past SheetCnt returns null, and a row index outside 0 to Count-1 also
    /// returns null because no j equals it; for valid indices the loop yields the same row as a
    /// direct index.
    /// </summary>
    public DungeonAreaData GetItemDataAtIdx(int _sheet_idx, int _idx)
    {
        if (_sheet_idx >= cell_list.Count) return null;
        DungeonAreaList cell = cell_list[_sheet_idx];
        int data_num = cell.list_dungeon_area_data.Count;
        for (int j = 0; j < data_num; ++j)
        {
            if (j == _idx)
            {
                return cell.list_dungeon_area_data[j];
            }
        }
        return null;
    }

    public DungeonAreaList GetListAtName(string _name)
    {
        for (int i = 0; i < cell_list.Count; i++)
        {
            if(SystemCalc.CheckMatch(_name, cell_list[i].list_name))
            {
                return cell_list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike GetItemDataAtIdx there is no guard here, so an out-of-range sheet index throws.
    /// </summary>
    public int GetItemCntInSheet(int _sheet_idx)
    {
        return cell_list[_sheet_idx].list_dungeon_area_data.Count;
    }

    /// <summary>
    /// Finds the row at _idx in the sheet and tests for Type.EVENT_2 (9); a row index out of range
    /// yields false, while an out-of-range sheet index throws.
    /// </summary>
    public bool IsEventLimitDungeonDragon(int _sheet_idx, int _idx)
    {
        DungeonAreaList cell = cell_list[_sheet_idx];
        int data_num = cell.list_dungeon_area_data.Count;
        for (int j = 0; j < data_num; ++j)
        {
            if (j == _idx)
            {
                return cell.list_dungeon_area_data[j].type == Type.EVENT_2;
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern as IsEventLimitDungeonDragon, testing Type.EVENT_4 (11).
    /// </summary>
    public bool IsEventLimitDungeonTram(int _sheet_idx, int _idx)
    {
        DungeonAreaList cell = cell_list[_sheet_idx];
        int data_num = cell.list_dungeon_area_data.Count;
        for (int j = 0; j < data_num; ++j)
        {
            if (j == _idx)
            {
                return cell.list_dungeon_area_data[j].type == Type.EVENT_4;
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern, testing Type.EVENT_6, whose value is 25 despite its place in the enum.
    /// </summary>
    public bool IsEventLimitDungeonDragon2(int _sheet_idx, int _idx)
    {
        DungeonAreaList cell = cell_list[_sheet_idx];
        int data_num = cell.list_dungeon_area_data.Count;
        for (int j = 0; j < data_num; ++j)
        {
            if (j == _idx)
            {
                return cell.list_dungeon_area_data[j].type == Type.EVENT_6;
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern, testing Type.MONDAMA (10).
    /// </summary>
    public bool IsSecondDisplayDungeon(int _sheet_idx, int _idx)
    {
        DungeonAreaList cell = cell_list[_sheet_idx];
        int data_num = cell.list_dungeon_area_data.Count;
        for (int j = 0; j < data_num; ++j)
        {
            if (j == _idx)
            {
                return cell.list_dungeon_area_data[j].type == Type.MONDAMA;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads each sheet's first row before comparing names, so every sheet must have at least one
    /// row or this throws; the first row's model_type stands for the whole sheet.
    /// </summary>
    public bool IsTowerDataAtName(string _name)
    {
        for (int i = 0; i < cell_list.Count; i++)
        {
            DungeonAreaList cell = cell_list[i];
            if (cell.list_dungeon_area_data[0].model_type == ModelType.TOWER
            && SystemCalc.CheckMatch(cell_list[i].list_name, _name))
            {
                return true;
            }
        }
        return false;
    }

    [System.Serializable]
    public class DungeonAreaList
    {
        public string list_name;
        public List<DungeonAreaData> list_dungeon_area_data;
        public DungeonAreaList(string _list_name, List<DungeonAreaData> _data)
        {
            list_name = _list_name;
            list_dungeon_area_data = _data;
        }
    }

    [Serializable]
    public class DungeonAreaData
    {
        public int id;
        public string name;
        public ModelType model_type;
        public bool is_guerrilla;
        public bool is_any_week;
        public bool is_switch_remote;
        public int stamina;
        public int floor;
        public int enemy_num;
        public int entry_limit;
        public TimeSpan[] start_span_time;
        public TimeSpan[] end_span_time;
        public TimeSpan[] span_time;
        public DateTime start_time;
        public DateTime limit_time;
        public Type type;
        public DayOfWeek[] week;
        public EffectType bossEffectType;
                
        public ExcelData_Item.Type fix_category;
        // 敵情報
        public List<EnemyData> list_enemy;

        /// <summary>
        /// Starts with an empty enemy list, so a new row has a list before any enemies are added.
        /// </summary>
        public DungeonAreaData()
        {
            list_enemy = new List<EnemyData>();
        }

        /// <summary>
        /// Returns the enemy at zero-based position _cnt, and a position outside the list throws;
        /// EnemyData is a struct, so editing the result leaves the stored entry unchanged.
        /// </summary>
        public EnemyData GetDungeonEnemy(int _cnt)
        {
            return list_enemy[_cnt];
        }
    }

    public enum EffectType
    {
        NONE = 0,
        DARK = 1,
    }
    [Serializable]
    public struct EnemyData
    {
        public int id;
        public int lv;
    }

    // モデルタイプ定義
    public enum ModelType
    {
        /// <summary>
        /// Values run 0 to 10 in order; of these, only TOWER is tested in this file, by
        /// IsTowerDataAtName.
        /// </summary>
        CAVE = 0,             //どうくつ
        FOREST = 1,             //はやし
        TEMPLE = 2,             //しんでん
        DESERT = 3,             //さばく
        REMAINS = 4,             //いせき
        TOWER = 5,             //とう
        RIVER = 6,             //かわ
        DRAGON = 7,             //どらごん
        MONDAN = 8,
        EXP = 9,             //経験値ダンジョン
        TRAM = 10,            //デパート
    }

    // 行の定義
    public enum RowDefine
    {
        /// <summary>
        /// Column positions for the sheet; not every DungeonAreaData field has one, since
        /// is_guerrilla, is_any_week, start_span_time, end_span_time and fix_category are absent.
        /// </summary>
        ID = 0,             //ダンジョンID

        NAME = 1,             //ダンジョン名前
        MODEL_TYPE = 2,             //モデルタイプ
        STAMINA = 3,             //スタミナ消費量
        FLOOR = 4,             //フロア数
        ENEMY_NUM = 5,             //敵数
        ENTRY_LIMIT = 6,             //1日ダンジョン入場可能回数
        WEEKDAY = 7,             //出現日(無い場合は365日出ます)
        SPAN_TIME = 8,             //出現時間
        START_TIME = 9,             //開始時刻
        LIMIT_TIME = 10,            //終了時間
        TYPE = 11,            //ダンジョンタイプ
        ENEMY_LIST = 12,            //敵一覧
        BOSS_EFFECT_TYPE = 13,            //ボス演出
        IS_SWITCH_REMOTE = 14,      //スイッチリモートを使用するか
    }

    /// <summary>
    /// Values are not in declaration order: EVENT_6 is 25 and TUTORIAL is 30, leaving 26 to 29
    /// unused. TypeToDifficulty is laid out by these numbers, so BOSS (4) maps to 5 and EVENT_2 (9)
    /// maps to 7, and a new value needs an entry at its number there.
    /// </summary>
    public enum Type
    {
        NORMAL = 0,     //通常
        LIMIT_TIME = 1,     //限定時間ダンジョン
        WEEK_ORE = 2,     //週替わり鉱石ダンジョン
        WEEK_GOLD = 3,     //週替わり金ダンジョン
        BOSS = 4,     //ボス
        SEARCH = 5,     //探索
        EXPERIENCE = 6,     //経験値ダンジョン
        ORE = 7,     //鉱石ダンジョン
        REINBOW_ORE = 8,     //虹鉱石ダンジョン
        EVENT_2 = 9,     //イベント(竜の洞窟)
        MONDAMA = 10,
        EVENT_4 = 11,    //イベント(デパート)
        EVENT_6 = 25,    //イベント(竜の洞窟2)
        FIX_WEPON_SWORD = 12, //片手剣固定
        FIX_WEPON_LARGESWORD = 13,       //大剣固定
        FIX_WEPON_DAGGER = 14, //短剣固定
        FIX_WEPON_SPEAR = 15, //槍固定
        FIX_WEPON_AX = 16, //斧固定
        FIX_WEPON_MAGIC = 17, //魔法固定
        FIX_WEAPON_FIRE = 18, //炎固定
        FIX_WEAPON_WATER = 19, //水固定
        FIX_WEAPON_WIND = 20, //風固定
        FIX_WEAPON_DARK = 21, //闇固定
        FIX_WEAPON_LIGHT = 22, //光固定
        FIX_EQUIP_NORMAL = 23, // 防具N固定
        FIX_EQUIP_RARE = 24, // 防具R固定
        TUTORIAL = 30, // チュートリアル

    }
}
