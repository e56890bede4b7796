/*
 * Loads every game data table once, when the manager wakes, and serves each one through a static
 * property. Each table is read by FileConv.Load from a path under Database/. The static getters
 * only read fields that Awake has already filled, so a table is available only after this
 * component's Awake has run.
 */
using UnityEngine;
using CommonLib;


public class DatabaseManager : Singleton<DatabaseManager>
{
    ExcelData_Item excel_item;
    ExcelData_DungeonArea excel_dungeon_area;
    /// <summary>
    /// Dungeon areas and event dungeon areas share the ExcelData_DungeonArea type but come from
    /// separate files, so they are kept in separate fields.
    /// </summary>
    ExcelData_DungeonArea excel_dungeon_area_event;
    ExcelData_Enemy excel_enemy;
    ExcelData_Skill excel_skill;
    ExcelData_Nickname excel_nickname;
    ExcelData_DropField excel_dropfield;
    ExcelData_Mission excel_mission;
    ExcelData_Tips excel_tips;
    ExcelData_Navigator excel_navigator;

    /// <summary>
    /// Each getter goes through Singleton&lt;DatabaseManager&gt;.instance and returns exactly the
    /// object that Awake stored on that instance.
    /// </summary>
    public static ExcelData_Item Item { get { return Singleton<DatabaseManager>.instance.excel_item; } }
    public static ExcelData_DungeonArea DungeonArea  { get { return Singleton<DatabaseManager>.instance.excel_dungeon_area; } }
    public static ExcelData_DungeonArea DungeonAreaEvent { get { return Singleton<DatabaseManager>.instance.excel_dungeon_area_event; } }
    public static ExcelData_Enemy Enemy  { get { return Singleton<DatabaseManager>.instance.excel_enemy; } }
    public static ExcelData_Skill Skill { get { return Singleton<DatabaseManager>.instance.excel_skill; } }
    public static ExcelData_Nickname NickName { get { return Singleton<DatabaseManager>.instance.excel_nickname; } }
    public static ExcelData_DropField DropField { get { return Singleton<DatabaseManager>.instance.excel_dropfield; } }
    /// <summary>
    /// The property is spelled Misson while its field is excel_mission, so callers must use this
    /// spelling.
    /// </summary>
    public static ExcelData_Mission Misson { get { return Singleton<DatabaseManager>.instance.excel_mission; } }
    public static ExcelData_Tips Tips { get { return Singleton<DatabaseManager>.instance.excel_tips; } }
    public static ExcelData_Navigator Navigator { get { return Singleton<DatabaseManager>.instance.excel_navigator; } }

    void Awake()
    {
        base.Awake();

        // Each table is stored in its own field straight from its load call; none of these loads
        // reads another table's field.
        excel_item = FileConv.Load<ExcelData_Item>("Database/item");
        excel_dungeon_area = FileConv.Load<ExcelData_DungeonArea>("Database/dungeon_area");
        excel_dungeon_area_event = FileConv.Load<ExcelData_DungeonArea>("Database/dungeon_area_event");
        excel_enemy = FileConv.Load<ExcelData_Enemy>("Database/enemy");
        excel_skill = FileConv.Load<ExcelData_Skill>("Database/skill");
        excel_nickname = FileConv.Load<ExcelData_Nickname>("Database/nickname");
        excel_dropfield = FileConv.Load<ExcelData_DropField>("Database/drop_field");
        excel_mission = FileConv.Load<ExcelData_Mission>("Database/mission");
        excel_tips = FileConv.Load<ExcelData_Tips>("Database/tips");
        excel_navigator = FileConv.Load<ExcelData_Navigator>("Database/navigator");
    }
}
