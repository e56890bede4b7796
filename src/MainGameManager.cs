/*
 * Runs one dungeon run as a state machine that DoUpdate polls every frame. SetDungeonArea resets
 * the run totals, restores a suspended run through SuspensionLoad when one is flagged, builds the
 * map, and applies the area's weapon restriction; the loading callbacks then position the camera
 * and call CheckEvent. Each move (NextStraight, NextRight, NextLeft, or the timed loop in DoUpdate
 * for EVENT_4 areas) tweens the camera root and calls CheckEvent after a fixed delay. CheckEvent
 * advances step_num through dungeon_map.eventList and switches state to battle, treasure, trap or
 * input. Gold, exp and item ids build up in fields that SuspensionSave encrypts into PlayerPrefs
 * before most steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using CommonLib;

/// <summary>
/// メインのゲーム管理を担うクラス
/// </summary>
public class MainGameManager : Singleton<MainGameManager>
{
	// 中断データ保存用
	public const string SAVE_SUSPENSION_DATA = "SAVE_SUSPENSION_DATA";
	/// <summary>
	/// SuspensionSave writes isDungeonEnter here as 1 or 0, and DungeonQuit and a full clear in
	/// DoBattleEnd set it to 0; SetDungeonArea reads it to decide whether to call SuspensionLoad.
	/// </summary>
	public const string SAVE_IS_ENTER = "SAVE_IS_ENTER";
	/// <summary>
	/// Written by SuspensionSave from its _is_admission argument; SuspensionLoad treats 0 (or a
	/// missing key) as a mid-run resume and 1 as a save taken right at entry.
	/// </summary>
	public const string SAVE_IS_ADMISSION = "SAVE_IS_ADMISSION";
	/// <summary>
	/// SuspensionSave stores these three keys in plain PlayerPrefs next to the encrypted
	/// SAVE_SUSPENSION_DATA string, and only while the run is entered.
	/// </summary>
	public const string SAVE_AREA_ID = "SAVE_AREA_ID";
	public const string SAVE_DUNGEON_ID = "SAVE_DUNGEON_ID";
	public const string SAVE_DUNGEON_NAME = "SAVE_DUNGEON_NAME";

	/// <summary>
	/// Length of one step. CameraOffset multiplies it by current_floor, moves use it as the tween
	/// distance, and SuspensionLoad places a resumed camera at (step_num + 1) times this value on
	/// z.
	/// </summary>
	public const float CAMERA_MOVE_UNIT = 50f;

	// カメラ座標のオフセット値
	public const float CAMERA_DOOR_OFFSET = 5f;

	/// <summary>
	/// SetDungeonArea starts the camera root this far behind the origin, so the opening tween in
	/// CheckResumeCamera walks it 25 units forward to MAIN_CAMERA_DEF. TramGetMovedPos also adds it
	/// to the distance it is asked for.
	/// </summary>
	private const float CAMERA_OPENING_UNIT = 25f;

	[Header("即時クリア")] [Header("--- DEBUG ------------")]
	[SerializeField] public bool is_debug_clear = false;

	/// <summary>
	/// ゲーム進行状態
	/// </summary>
	private enum State {
		/// <summary>
		/// Set at entry and by Clear. CheckEvent treats Default as the first call of a run: it
		/// opens input and returns without advancing step_num.
		/// </summary>
		Default = 0,
		Wait_Opening,
		/// <summary>
		/// The player may move. IsInputState is also true in any state while is_drop_wait is set.
		/// </summary>
		Wait_Input,
		/// <summary>
		/// A camera move is under way. _NextStraight refuses to start unless the state is
		/// Wait_Input, so this blocks a second straight move until CheckEvent sets a new state.
		/// </summary>
		Wait_Move,
		/// <summary>
		/// DoUpdate calls DoBattleEnd once BattleManager.IsEnd is true and no drop is pending.
		/// </summary>
		Wait_Battle,
		Wait_Field_Obj,
		Wait_Drop,
		Wait_Clear,
		/// <summary>
		/// DoUpdate moves on to Wait_Clear as soon as is_drop_wait has been cleared, for example by
		/// OpenTreasure.
		/// </summary>
		Wait_Treasure,
		/// <summary>
		/// Only the tram branch of DoUpdate handles this state: it flies the trap object toward the
		/// camera every frame until the object hits.
		/// </summary>
		Wait_Trap
	}

	/// <summary>
	/// Quest outcome. SetDungeonArea resets it to Default, and outside code sets it through
	/// QuestResult.
	/// </summary>
	public enum Result {
		Default = 0,
		Success,
		Failure
	}

	/// <summary>
	/// Origin of the camera root for a run. The start, resume and tram positions are all built from
	/// its components.
	/// </summary>
	private static Vector3 MAIN_CAMERA_DEF = new Vector3(0, 0, 0);
	/// <summary>
	/// Seconds the straight-move and opening tweens last. CHECK_EVENT_WAIT (1.2) is longer, so the
	/// delayed snap to pos_camera_fix and CheckEvent run after the tween has finished.
	/// </summary>
	public static float CAMERA_MOVE_WAIT = 1f;
	public static float DOOR_ANM_WAIT = 1f;
	public static float CHECK_EVENT_WAIT = 1.2f;
	public static float CHECK_TRAM_WAIT = 0.5f;
	/// <summary>
	/// Seconds a turn tween lasts. CHECK_EVNET_TURN_WAIT (1.7) is 0.2 s longer, so the snap and
	/// CheckEvent after a turn come once the rotation is done.
	/// </summary>
	public static float CAMERA_TURN_MOVE_WAIT = 1.5f;
	public static float CHECK_EVNET_TURN_WAIT = 1.7f;
	/// <summary>
	/// Seconds a tram area stays in Wait_Input before DoUpdate advances one step on its own.
	/// SetTrap delays the arrow flash by the same amount, and the progress slider counts this many
	/// seconds per step.
	/// </summary>
	public const float TRAM_EVENT_INTERVAL = 2.5f;

	private const int OFFSET_DOOR = 1; // 扉が見えている分
	/// <summary>
	/// On the move that starts at floor minus 2, _NextStraight takes away CAMERA_DOOR_OFFSET, and
	/// on the final move it adds it back. The camera pauses short of the door, and the total
	/// distance stays whole units: 45 + 55 = 100.
	/// </summary>
	private const int OFFSET_DOOR_BEFORE = 2; // 扉が見えている分

	/// <summary>
	/// Index into dungeon_map.eventList of the event handled last. It is -1 until CheckEvent first
	/// advances it, and CheckEvent increments it before reading the new event.
	/// </summary>
	public int step_num = -1;

	#region Object
	[Header("----------------------")]
	public GameObject obj_root_map;
	/// <summary>
	/// Parent for spawned drops, effects and map objects. CheckEvent returns at once while this
	/// root has no children.
	/// </summary>
	public GameObject obj_root_dynamic;
	private Result result;
	#endregion

	// ドロップ用配列
	private float[] DROP_JW_RATE = new float[] {0.5f, 0.8f, 2.0f, 3.0f};
	/// <summary>
	/// Weights for which coin prefab SetDrop picks (indices 0 to 3). DROP_JW_RATE at the same index
	/// scales the enemy's jewel value; for example, jewel 100 at index 2 gives (int)(100 * 2.0) =
	/// 200 gold.
	/// </summary>
	private int[] DROP_JW_TYPE_TABLE = new int[] { 60, 20, 15, 5 };
	/// <summary>
	/// SetDrop replaces this with SkillManager.GetGoldRate and adds it to the base weights entry by
	/// entry. It must have at least four entries, because the loop indexes it by the base table's
	/// length.
	/// </summary>
	private int[] DROP_JW_TYPE_TABLE_OFFSET = new int[4];

	// 鉱石採掘用スキル
	private readonly int[] ORE_SMALL_RATE = { 80, 20, 0, 0 };
	/// <summary>
	/// Weights over four ore tiers, passed to SystemCalc.GetRandomIndex. In ORE areas, area_data.id
	/// 0 to 4 picks the SMALL, MIDDLE, HIGH, VERY_HIGH or MAX table, and crystal_big rolls NEUTRAL
	/// first. MAX {0,0,30,70}, for example, can only give tier 2 or 3.
	/// </summary>
	private readonly int[] ORE_MIDDLE_RATE = { 40, 60, 0, 0 };
	private readonly int[] ORE_NEUTRAL_RATE = { 20, 60, 15, 5 };
	private readonly int[] ORE_HIGH_RATE = { 0, 10, 75, 15 };
	private readonly int[] ORE_VERY_HIGH_RATE = { 0, 0, 80, 20 };
	private readonly int[] ORE_MAX_RATE = { 0, 0, 30, 70 };

	// 変数
	private int camera_rot;
	/// <summary>
	/// state is read from other classes through the static Is* properties. camera_rot, above it,
	/// holds the yaw in degrees; GetMovedPos, SetTrap and ShakeCamera match it against 0, 90, 180
	/// and 270 to pick an axis.
	/// </summary>
	private State state;


	// コンポーネント
	private Camera camera_main;
	/// <summary>
	/// SetUp fills these from Camera.main, the object named Root_MainCamera and the camera's
	/// components. SetUp must therefore run before SetDungeonArea or any camera access.
	/// </summary>
	private Grayscale camera_filter_grayscale;
	private GameObject obj_camera_root;
	private Animator animator_camera_main;
	/// <summary>
	/// Looked up by name in SetDungeonArea and SetDungeonAreaSuspension, and only while it is still
	/// null.
	/// </summary>
	private GameObject obj_light_dir;

	// ダンジョン作成クラス
	public DungeonMap dungeon_map;

	// エリアデータ
	private ExcelData_DungeonArea.DungeonAreaList area_list;
	/// <summary>
	/// The entry of area_list chosen by the area id. Most branches key on its type, its floor count
	/// and its model_type.
	/// </summary>
	private ExcelData_DungeonArea.DungeonAreaData area_data;

	/// <summary>
	/// Every static accessor below goes through the singleton instance, so each one needs that
	/// instance to exist, and most need SetUp or SetDungeonArea to have filled the field.
	/// </summary>
	public static GameObject RootMap{ get { return Singleton<MainGameManager>.instance.obj_root_map; } }
	public static GameObject RootDynamic{ get { return Singleton<MainGameManager>.instance.obj_root_dynamic; } }
	public static Camera MainCamera{ get { return Singleton<MainGameManager>.instance.camera_main; } }
	public static int CameraRot{ get { return Singleton<MainGameManager>.instance.camera_rot; } }
	/// <summary>
	/// Write-only switch for the grayscale image effect on the main camera.
	/// </summary>
	public static bool CameraFilterMono{
		set{ 
			Singleton<MainGameManager>.instance.camera_filter_grayscale.enabled = value;
		}
	}
	public static GameObject ObjRootCamera{ get { return Singleton<MainGameManager>.instance.obj_camera_root; } }

	// 情報
	private int current_floor;
	/// <summary>
	/// True from SetDungeonArea until the last floor's battle ends in DoBattleEnd. SuspensionSave
	/// writes it as SAVE_IS_ENTER and saves the run data only while it is true.
	/// </summary>
	private bool isDungeonEnter = false;
	private int current_exp;
	/// <summary>
	/// 現在GetしたJW量.
	/// </summary>
	/// <value>The current gold.</value>
	public static int CurrentGold{
		set{ Singleton<MainGameManager>.instance.current_gold = value; }
		get{ return Singleton<MainGameManager>.instance.current_gold;}
	}
	public static int CurrentExp{
		get{ return Singleton<MainGameManager>.instance.current_exp; }
		set{ Singleton<MainGameManager>.instance.current_exp = value; }
	}
	/// <summary>
	/// Gold earned this run. It is reset at entry, restored by SuspensionLoad, and increased by
	/// SetFieldEvent and SetDrop.
	/// </summary>
	private int current_gold;
	public int area_id;
	public int dungeon_id;
	/// <summary>
	/// Ids of items collected this run. Awake creates the list, SetDungeonArea clears it, and
	/// SuspensionSave and SuspensionLoad copy it element by element.
	/// </summary>
	private List<int> list_current_item;
	private string current_dungeon_name;
	private string current_area_name;
	/// <summary>
	/// True while a post-battle drop is showing or a treasure waits to be opened. It holds
	/// Wait_Battle back from DoBattleEnd and Wait_Treasure back from the clear.
	/// </summary>
	private bool is_drop_wait;
	/// <summary>
	/// SuspensionLoad sets this when the saved run was mid-way. CheckResumeCamera then tweens one
	/// step forward instead of playing the opening walk.
	/// </summary>
	private bool is_resume;
	private bool is_tutorial;

	// Dynamicオブジェクト
	public GameObject tram_obj;
	private int debugDropNo = 0;
	/// <summary>
	/// Target of the last camera tween. The delayed callback after each move snaps the camera root
	/// to it before calling CheckEvent, so any leftover tween offset is removed.
	/// </summary>
	private Vector3 pos_camera_fix;

	// デバック時用に使う
	public float checkEventTimeCnt = 0;
	private Layout_Quest.DungeonType type_dungeon;

	// 中断データ
	private SuspensionData suspensionData;

	/// <summary>
	/// Returns the instance's list itself rather than a copy, so callers read and change the run's
	/// live item list.
	/// </summary>
	public static List<int> ListCurrentItem{
		get{ return Singleton<MainGameManager>.instance.list_current_item; }
	}

	public static ExcelData_DungeonArea.DungeonAreaData AreaData{
		get{ return Singleton<MainGameManager>.instance.area_data; }
	}

	public static string CurrentDungeonName{
		get{ return Singleton<MainGameManager>.instance.current_dungeon_name; }
	}
	public static string CurrentAreaName{
		get{ return Singleton<MainGameManager>.instance.current_area_name; }
	}

	public static int DungeonStepNum{get{ return Singleton<MainGameManager>.instance.step_num; }}
	public static bool IsTutorialDungeon{ get{ return Singleton<MainGameManager>.instance.is_tutorial; } }

	public static Result QuestResult{
		set{ Singleton<MainGameManager>.instance.result = value; }
		get{ return Singleton<MainGameManager>.instance.result; }
	}
	public static bool IsBattleState{
		get{
			bool b = Singleton<MainGameManager>.instance.state == State.Wait_Battle;
			return b;
		}
	}
	public static bool IsDropWait{ get{ return Singleton<MainGameManager>.instance.is_drop_wait; } }
	/// <summary>
	/// True in Wait_Input, and also in any other state while a drop is pending.
	/// </summary>
	public static bool IsInputState{ get{ return Singleton<MainGameManager>.instance.state == State.Wait_Input || Singleton<MainGameManager>.instance.is_drop_wait; } }
	public static bool IsMoveWait{ get{ return Singleton<MainGameManager>.instance.state == State.Wait_Move; } }
	public static bool IsTrapRepels{ get{ return Singleton<MainGameManager>.instance.state == State.Wait_Trap; } }

	public static GameObject RootMainCamera{ get { return Singleton<MainGameManager>.instance.obj_camera_root; } }
	/// <summary>
	/// Distance covered so far; for example, floor 3 gives 3 * 50 = 150.
	/// </summary>
	public static float CameraOffset{
		get{ return Singleton<MainGameManager>.instance.current_floor * MainGameManager.CAMERA_MOVE_UNIT; }
	}
	/// <summary>
	/// Sum of the LocalPos values of the camera root and the main camera.
	/// </summary>
	public static Vector3 MainCameraPos{
		get{ 
			return Singleton<MainGameManager>.instance.obj_camera_root.LocalPos () + Singleton<MainGameManager>.instance.camera_main.gameObject.LocalPos();
		}
	}

	/// <summary>
	/// Prepares a run. It resets totals and state, restores a suspended run when SAVE_IS_ENTER is
	/// 1, builds the map with that flag, sets player and UI status, then applies the area's weapon
	/// restriction. A fresh entry into a normal area ends with a save.
	/// </summary>
	public void SetDungeonArea(Layout_Quest.DungeonType _type, ExcelData_DungeonArea.DungeonAreaList _data_list, int _dungeon_id, int _area_id)
	{
		dungeon_id = _dungeon_id;
		area_id = _area_id;
		isDungeonEnter = true;

		if ( obj_light_dir == null ) {
			obj_light_dir = GameObject.Find( "Light_Directional" );
		}
		this.type_dungeon = _type;

		// Starts 25 units behind the origin; the opening tween in CheckResumeCamera covers that
		// distance.
		obj_camera_root.transform.SetLocalPosition( MAIN_CAMERA_DEF.x, MAIN_CAMERA_DEF.y , MAIN_CAMERA_DEF.z - CAMERA_OPENING_UNIT );
		camera_rot = 0;
		obj_camera_root.transform.SetLocalRotationY( camera_rot );

		current_dungeon_name = _data_list.list_name;

		area_list = _data_list;
		// _area_id indexes list_dungeon_area_data directly, so it must be a valid index into that
		// list.
		area_data = _data_list.list_dungeon_area_data[_area_id];
		current_area_name = area_data.name;
		is_tutorial = area_data.type == ExcelData_DungeonArea.Type.TUTORIAL;
		checkEventTimeCnt = 0;

		// These resets come before SuspensionLoad, so a restored run overwrites them instead of
		// being wiped afterwards.
		current_floor = 0;
		current_exp = 0;
		current_gold = 0;
		step_num = -1;
		state = State.Default;
		list_current_item.Clear ();

		Singleton<Layout_GetInfo>.Instance.Reset ();
		Singleton<UiMainGame>.Instance.ResetData ();
		is_resume = false;
		// GetInt returns 0 for a missing key, so a device with no saved flag counts as not
		// entered.
		bool is_enter = PlayerPrefs.GetInt( SAVE_IS_ENTER ) == 1;
		if( is_enter )
		{
			SuspensionLoad();
		}
		// dungeon_map.Create receives is_enter. SuspensionLoad has already handed the saved event
		// and enemy lists to the map.
		dungeon_map.Create (area_data, is_enter );
		EnemyManager.SetArea( area_data );
		Singleton<SkillManager>.instance.SetSkillStatus ();
		Singleton<PlayerManager>.instance.SetStartStatusSet();
		Singleton<UiMainGame>.instance.layout_battle_player_status.SetLayoutHpMp ();
		Scene_Home.SetRoot( Scene_Home.Root.MainGame );


		// EVENT_4 areas open with the tram battle-end layout; all other areas use the default
		// layout.
		if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
			Singleton<UiMainGame>.instance.SetTarmBattleEndLayout ();
		} else {
			Singleton<UiMainGame>.Instance.SetDefaultLayout ();
		}
		BattleManager.Instance.ResetData ();
		Singleton<EnemyManager>.instance.SetRandomVal ();
		Singleton<Window_Log>.instance.OnClickCloseBtn();

		is_drop_wait = false;

		Window_Log.Add( string.Empty );
		result = Result.Default;



		// Turn counter passed to UpdateRootObjBlock; it restarts at 0 each run.
		bend_map_idx = 0;

		// Order of the weapon steps: cancel any seal left from before, select a slot allowed by
		// the restriction, refresh the slots, seal by the area type, then refresh the slot
		// display.
		PlayerManager.Instance.CancellationWeponSeal();
		CheckFixWeaponDungeon (area_data.type);
		Singleton<Window_WeaponSet>.Instance.RefreshBattleAfter();
		WeaponSeal ();
		Singleton<Window_WeaponSet>.Instance.RefreshWeaponSlot ();


		// A fresh entry into a normal area saves at once with _is_admission true. A later load
		// then finds SAVE_IS_ADMISSION 1 and keeps is_resume false.
		if( !is_enter &&
			area_data.type != ExcelData_DungeonArea.Type.TUTORIAL &&
			area_data.type != ExcelData_DungeonArea.Type.SEARCH &&
			area_data.type != ExcelData_DungeonArea.Type.EVENT_4 )
		{
			SuspensionSave(true);
		}
	}

	/// <summary>
	/// Maps the area type to one PlayerManager.WeponSeal call, by item type, element or rarity.
	/// Area types not listed seal nothing. SetDungeonArea and SetRetry call it.
	/// </summary>
	public void WeaponSeal(){
		if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_AX) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Type.AX);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Type.DAGGER);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Type.LARGE_SWORD);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Type.MAGIC);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Type.SPEAR);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_SWORD) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Type.SWORD);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Element.FIRE);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Element.WATER);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_WIND) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Element.WIND);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_DARK) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Element.DARK);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Element.LIGHT);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Rarity.NORMAL);
		} else if (AreaData.type == ExcelData_DungeonArea.Type.FIX_EQUIP_RARE) {
			// 指定ダンジョンに合わせて封印
			PlayerManager.Instance.WeponSeal (ExcelData_Item.Rarity.RARE);
		}
	}

	// 装備品封印ダンジョンだったら合わせた装備品をセットする
	public void CheckFixWeaponDungeon(ExcelData_DungeonArea.Type _type){
		// In each restriction family, it picks the target type and checks the three equipped items
		// in order, then selects the first matching slot. Areas without a restriction select slot
		// 1. PlayerManager.ArrayEquip must hold at least three entries.
		if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_SWORD || _type == ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD || _type == ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER || _type == ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR || _type == ExcelData_DungeonArea.Type.FIX_WEPON_AX || _type == ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC) {
			// 武器の種類縛り
			ExcelData_Item.Type typeNo = ExcelData_Item.Type.NORMAL;

			// 剣ダンジョン
			if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_SWORD) {
				typeNo = ExcelData_Item.Type.SWORD;
			}
			// 大剣ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD) {
				typeNo = ExcelData_Item.Type.LARGE_SWORD;
			}
			// ナイフダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER) {
				typeNo = ExcelData_Item.Type.DAGGER;
			}
			// 槍ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR) {
				typeNo = ExcelData_Item.Type.SPEAR;
			}
			// 斧ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_AX) {
				typeNo = ExcelData_Item.Type.AX;
			}
			// 杖ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC) {
				typeNo = ExcelData_Item.Type.MAGIC;
			}

			// スロット内で確認
			bool isFix1 = ItemManager.GetItemData (PlayerManager.ArrayEquip [0]).ItemData.type == typeNo;
			bool isFix2 = ItemManager.GetItemData (PlayerManager.ArrayEquip [1]).ItemData.type == typeNo;
			bool isFix3 = ItemManager.GetItemData (PlayerManager.ArrayEquip [2]).ItemData.type == typeNo;

			Debug.Log (isFix1 + " ＋ " + isFix2 + " ＋ " + isFix3);

			// Slot 3 is selected whenever neither slot 1 nor slot 2 matches, whether slot 3
			// matches or not.
			if (isFix1) {
				// 1番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_1();
			}
			else if (isFix2) {
				// 2番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_2();
			}
			else{
				// 3番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_3();
			}
		}
		else if (_type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE || _type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER || _type == ExcelData_DungeonArea.Type.FIX_WEAPON_WIND || _type == ExcelData_DungeonArea.Type.FIX_WEAPON_DARK || _type == ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT) {
			// 武器の属性縛り
			ExcelData_Item.Element typeNo = ExcelData_Item.Element.NORMAL;

			// 火属性ダンジョン
			if (_type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE) {
				typeNo = ExcelData_Item.Element.FIRE;
			}
			// 水属性ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER) {
				typeNo = ExcelData_Item.Element.WATER;
			}
			// 風属性ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEAPON_WIND) {
				typeNo = ExcelData_Item.Element.WIND;
			}
			// 闇属性ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEAPON_DARK) {
				typeNo = ExcelData_Item.Element.DARK;
			}
			// 光属性ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT) {
				typeNo = ExcelData_Item.Element.LIGHT;
			}

			// スロット内で確認
			bool isFix1 = ItemManager.GetItemData (PlayerManager.ArrayEquip [0]).ItemData.element == typeNo;
			bool isFix2 = ItemManager.GetItemData (PlayerManager.ArrayEquip [1]).ItemData.element == typeNo;
			bool isFix3 = ItemManager.GetItemData (PlayerManager.ArrayEquip [2]).ItemData.element == typeNo;

			Debug.Log (isFix1 + " ＋ " + isFix2 + " ＋ " + isFix3);

			if (isFix1) {
				// 1番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_1();
			}
			else if (isFix2) {
				// 2番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_2();
			}
			else{
				// 3番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_3();
			}
		}
		else if (_type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL || _type == ExcelData_DungeonArea.Type.FIX_EQUIP_RARE) {
			// 装備のレア度縛り
			ExcelData_Item.Rarity typeNo = ExcelData_Item.Rarity.NORMAL;

			// ノーマル装備ダンジョン
			if (_type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL) {
				typeNo = ExcelData_Item.Rarity.NORMAL;
			}
			// レア装備ダンジョン
			else if (_type == ExcelData_DungeonArea.Type.FIX_EQUIP_RARE) {
				typeNo = ExcelData_Item.Rarity.RARE;
			}

			// スロット内で確認
			bool isFix1 = (int)ItemManager.GetItemData (PlayerManager.ArrayEquip [0]).ItemData.rarity <= (int)typeNo;
			bool isFix2 = (int)ItemManager.GetItemData (PlayerManager.ArrayEquip [1]).ItemData.rarity <= (int)typeNo;
			bool isFix3 = (int)ItemManager.GetItemData (PlayerManager.ArrayEquip [2]).ItemData.rarity <= (int)typeNo;

			Debug.Log (isFix1 + " ＋ " + isFix2 + " ＋ " + isFix3);

			if (isFix1) {
				// 1番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_1();
			}
			else if (isFix2) {
				// 2番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_2();
			}
			else{
				// 3番目でセット
				Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_3();
			}
		}
		else{
			// 装備をデフォルトに戻す
			Singleton<Window_WeaponSet>.Instance.OnClick_Weapon_Slot_1();
		}
	}



	/// <summary>
	/// Only marks the run as entered, caches the light and stores the dungeon type. None of the
	/// resets, loading or map building in SetDungeonArea happen here.
	/// </summary>
	public void SetDungeonAreaSuspension( Layout_Quest.DungeonType _type, ExcelData_DungeonArea.DungeonAreaList _data_list, int _dungeon_id, int _area_id ){
		isDungeonEnter = true;
		if ( obj_light_dir == null ) {
			obj_light_dir = GameObject.Find( "Light_Directional" );
		}
		this.type_dungeon = _type;
	}

	/// <summary>
	/// 再開チェック時のカメラ位置
	/// </summary>
	public void CheckResumeCamera(){
		// Places the camera for the start of play. It resets the root's yaw, then either sets up
		// the tram view or tweens the root forward, from the opening offset or, on a resume, one
		// step past the saved position.
		obj_camera_root.transform.SetLocalRotationY(0);
		GameObject childCamera = null;
		if ( camera_main.transform.childCount > 0) {
			childCamera = camera_main.transform.GetChild(0).gameObject;
		}

		// Outside tram areas, any child under the main camera is destroyed.
		if (area_data.type != ExcelData_DungeonArea.Type.EVENT_4 && childCamera != null) {
			Destroy (childCamera.gameObject);
		}

		if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
			// GetChild(0) needs the main camera to have a child here. That child becomes tram_obj,
			// tilted -10 degrees on x and shaken in z on a 30 s ping-pong loop.
			tram_obj = camera_main.transform.GetChild (0).gameObject;
			tram_obj.transform.SetLocalRotation (-10, 0, 0);
			iTween.ShakeRotation (tram_obj, iTween.Hash ("z", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "islocal", true, "time", 30f));
			EffectManager.Add_UI( EffectManager.Type.Dungeon_Opening, Vector3.zero);
			camera_main.transform.SetLocalPosition(MAIN_CAMERA_DEF );
			// The tram root starts one step ahead of the origin, at z = 50.
			obj_camera_root.transform.SetLocalPosition( MAIN_CAMERA_DEF.x, MAIN_CAMERA_DEF.y , MAIN_CAMERA_DEF.z + CAMERA_MOVE_UNIT);
		} else {
			if (!is_resume) {
				EffectManager.Add_UI (EffectManager.Type.Dungeon_Opening, Vector3.zero);
				// Fresh start: tweens from the -25 offset set in SetDungeonArea to the origin over
				// CAMERA_MOVE_WAIT.
				TweenPosition tw_pos = TweenPosition.Begin (obj_camera_root, CAMERA_MOVE_WAIT, MAIN_CAMERA_DEF);
				tw_pos.ignoreTimeScale = false;
				animator_camera_main.Play ("WalkStraight");
			} else {
				// Resume: SuspensionLoad placed the root at (step_num + 1) * 50, and this adds one
				// step, or 45 if the next event is WARNING. For example, step_num 2 starts at z
				// 150 and aims at 200 (or 195).
				float move = CAMERA_MOVE_UNIT;
				switch (area_data.type) {
				case ExcelData_DungeonArea.Type.SEARCH:
				case ExcelData_DungeonArea.Type.EVENT_4:
					break;
				default: // FORWARD
					// Reads eventList[step_num + 1], so that index must exist.
					if (dungeon_map.eventList [step_num + 1] == DungeonMap.EventType.WARNING) {
						move -= CAMERA_DOOR_OFFSET;
					}
					break;
				}
				
				pos_camera_fix = GetMovedPos (move);
				TweenPosition tw_pos = TweenPosition.Begin (obj_camera_root, CAMERA_MOVE_WAIT, pos_camera_fix);
				tw_pos.ignoreTimeScale = false;
				animator_camera_main.Play ("MoveStraight");
			}
		}
	}

	/// <summary>
	/// Runs when the loading ad closes. It calls ScreenManager.FadeOut, picks the BGM by model
	/// type, places the camera, and after CHECK_EVENT_WAIT enables the back key, logs the start and
	/// calls CheckEvent.
	/// </summary>
	public void SetNativeLoadAd(){
		Singleton<Layout_LoadingAd>.Instance.Close (() => {
			ScreenManager.FadeOut( 0.3f , ScreenManager.FadeColor.Black );
			switch ( area_data.model_type )
			{
			case ExcelData_DungeonArea.ModelType.CAVE:
			case ExcelData_DungeonArea.ModelType.DESERT:
			case ExcelData_DungeonArea.ModelType.REMAINS:
			case ExcelData_DungeonArea.ModelType.TOWER:
			case ExcelData_DungeonArea.ModelType.DRAGON:
			case ExcelData_DungeonArea.ModelType.EXP:
				Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Quest_Suspense , true );
				break;
			default:
				Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Quest , true );
				break;
			}
			CheckResumeCamera();
			dungeon_map.TramDungeonReset();

			// 少し待機してイベント開始
			TaskManager.WaitAfterExec(CHECK_EVENT_WAIT, () => {
				InputManager.IsBackKeyAccept = true;
				Window_Log.Add( StringTable.QUEST_START );
				if( PlayerManager.FriendData != null ){
					Window_Log.Add( StringTable.QUEST_FRIEND_START.Replace( "<friend_name>" , PlayerManager.FriendData.Name ) );
				}
				Singleton<SkillManager>.instance.SkillDisplay( ExcelData_Skill.LogDisplayTiming.DungeonEntry );
				// After a fresh entry the state is Default, so this call only opens input. After a
				// resume SuspensionLoad left it at Wait_Move, so the call advances step_num to the
				// event after the saved one.
				CheckEvent();
			});
		});
	}

	/// <summary>
	/// Same sequence as SetNativeLoadAd, but it starts after a random 3 to 4 s wait on the tips
	/// screen. Here TRAM also picks the suspense track.
	/// </summary>
	public void SetTipsLoad(){
		float time = UnityEngine.Random.Range (3.0f, 4.0f);

		TaskManager.WaitAfterExec (time, () => {
			ScreenManager.SetLoadTips(false );
			ScreenManager.FadeOut( 0.3f , ScreenManager.FadeColor.Black );
			switch ( area_data.model_type )
			{
			case ExcelData_DungeonArea.ModelType.CAVE:
			case ExcelData_DungeonArea.ModelType.DESERT:
			case ExcelData_DungeonArea.ModelType.REMAINS:
			case ExcelData_DungeonArea.ModelType.TOWER:
			case ExcelData_DungeonArea.ModelType.DRAGON:
			case ExcelData_DungeonArea.ModelType.EXP:
			case ExcelData_DungeonArea.ModelType.TRAM:
				Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Quest_Suspense , true );
				break;
			default:
				Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Quest , true );
				break;
			}
			CheckResumeCamera();
			dungeon_map.TramDungeonReset();

			// 少し待機してイベント開始
			TaskManager.WaitAfterExec(CHECK_EVENT_WAIT, () => {
				InputManager.IsBackKeyAccept = true;
				Window_Log.Add( StringTable.QUEST_START );
				if( PlayerManager.FriendData != null ){
					Window_Log.Add( StringTable.QUEST_FRIEND_START.Replace( "<friend_name>" , PlayerManager.FriendData.Name ) );
				}
				Singleton<SkillManager>.instance.SkillDisplay( ExcelData_Skill.LogDisplayTiming.DungeonEntry );
				CheckEvent();
			});
		});	
	}

	/// <summary>
	/// Entry point for a forward move. The coroutine ignores the request unless the state is
	/// Wait_Input.
	/// </summary>
	public void NextStraight()
	{
		dungeon_map.CheckTapObject();
		StartCoroutine(_NextStraight());
	}
	private IEnumerator _NextStraight()
	{
		if( Singleton<MainGameManager>.instance.state != State.Wait_Input )
		{
			yield break;
		}

		state = State.Wait_Move;

		Singleton<Window_WeaponSet>.Instance.SetButtonCol( false );

		// On the last floor it plays the door, shows the boss, and waits DOOR_ANM_WAIT before the
		// camera moves.
		if ( current_floor == area_data.floor - 1 ) {
			Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.Wall );
			dungeon_map.PlayAnim( DungeonMap.AnimType.DOOR );

			Singleton<EnemyManager>.Instance.BossApear();

			yield return new WaitForSeconds( DOOR_ANM_WAIT );

			Singleton<EnemyManager>.Instance.SetRenderQueue( 3205 );
		}
		Singleton< AudioManager >.Instance.PlaySe( AudioManager.SE.Dash );

		// With floor 10, the move from floor 8 is 45 and the move from floor 9 is 55. The camera
		// stops short of the door, then ends at 10 * 50 = 500 from a start at the origin.
		float move = CAMERA_MOVE_UNIT;
		switch ( area_data.type )
		{
		// 　扉が見えなくなるのでオフセット
		case ExcelData_DungeonArea.Type.SEARCH:
		case ExcelData_DungeonArea.Type.EVENT_4:
			break;
		default: // FORWARD
			if ( current_floor == area_data.floor - OFFSET_DOOR_BEFORE ) {
				move -= CAMERA_DOOR_OFFSET;	// 　扉の方に半部件づめる
			}
			if ( current_floor == area_data.floor - 1 ) {
				move += CAMERA_DOOR_OFFSET;	// 　扉の方に半部件づめる
			}
			break;
		}


		pos_camera_fix = GetMovedPos(move);
		TweenPosition tw_pos = TweenPosition.Begin( obj_camera_root, CAMERA_MOVE_WAIT, pos_camera_fix );
		tw_pos.ignoreTimeScale = false;
		animator_camera_main.Play( "MoveStraight" );
		// current_floor rises after the tween starts, and the progress bar uses the new value; for
		// example, 3 of 10 floors shows 0.3.
		current_floor++;

		Singleton<UiMainGame>.Instance.SetFloorValue( (float)current_floor / (float)area_data.floor);

		// 移動完了後
		TaskManager.WaitAfterExec( CHECK_EVENT_WAIT , () => {
			obj_camera_root.transform.SetLocalPosition( pos_camera_fix );
			CheckEvent();
		});
	}
	/// <summary>
	/// Number of turns taken outside tram areas, passed to UpdateRootObjBlock to place the next map
	/// block.
	/// </summary>
	private int bend_map_idx = 0;

	/// <summary>
	/// Turns right at a bend or a T. At a T marked LEFT, going right rewrites the next two events
	/// to NONE then TREASURE_FALSE, which Wait_Treasure does not record as a quest clear. Either
	/// marked T sets isWarp.
	/// </summary>
	public void NextRight()
	{
		bool isWarp = false;
		// The T rewrite writes to step_num + 1 and step_num + 2, so both indices must exist.
		if (dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T_RIGHT) {
			isWarp = true;
		}
		if (dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T_LEFT) {
			dungeon_map.eventList [step_num + 1] = DungeonMap.EventType.NONE;
			dungeon_map.eventList [step_num + 2] = DungeonMap.EventType.TREASURE_FALSE;
			isWarp = true;
		}

		Singleton< Window_WeaponSet >.Instance.SetButtonCol( false );

		Singleton< AudioManager >.Instance.PlaySe( AudioManager.SE.Dash );

		// Tram areas only hand the direction to TramDungeonTurn and return. The floor increment
		// and the delayed CheckEvent below are skipped for them.
		if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
			TramDungeonTurn (1);
			return;
		} else {
			// Adds 90 and wraps, so 270 becomes 0.
			camera_rot = ( camera_rot + 90 ) % 360;

			pos_camera_fix = GetMovedPos( CAMERA_MOVE_UNIT );
			// camera_rot is already updated, so the root moves one full step along the new heading
			// while iTween rotates it to the new yaw over the same 1.5 s.
			TweenPosition tw_pos = TweenPosition.Begin( obj_camera_root, MainGameManager.CAMERA_TURN_MOVE_WAIT, pos_camera_fix );
			tw_pos.ignoreTimeScale = false;


			// 角度調整分
			iTween.RotateTo( obj_camera_root, iTween.Hash( "y", camera_rot , "time" , MainGameManager.CAMERA_TURN_MOVE_WAIT ));

			animator_camera_main.Play( "MoveStraight_Turn" );
			bend_map_idx++;
			dungeon_map.UpdateRootObjBlock (bend_map_idx, isWarp);
		}
		current_floor++;

		Singleton<UiMainGame>.Instance.SetFloorValue( (float)current_floor / (float)area_data.floor);
		// 移動完了後
		TaskManager.WaitAfterExec( CHECK_EVNET_TURN_WAIT , () => {
			obj_camera_root.transform.SetLocalPosition( pos_camera_fix );
			CheckEvent();
		});
	}

	public void NextLeft()
	{
		bool isWarp = false;
		if (dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T_LEFT) {
			isWarp = true;
		}
		if (dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T_RIGHT) {
			dungeon_map.eventList [step_num + 1] = DungeonMap.EventType.NONE;
			dungeon_map.eventList [step_num + 2] = DungeonMap.EventType.TREASURE_FALSE;
			isWarp = true;
		}

		Singleton< Window_WeaponSet >.Instance.SetButtonCol( false );

		Singleton< AudioManager >.Instance.PlaySe( AudioManager.SE.Dash );
		if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
			TramDungeonTurn (-1);
			return;
		} else {
			// C# % keeps the sign, so turning left from 0 gives -90. GetMovedPos passes the value
			// through SystemCalc.FixRotateDeg before matching it.
			camera_rot = (camera_rot - 90) % 360;

			pos_camera_fix = GetMovedPos (CAMERA_MOVE_UNIT);
			TweenPosition tw_pos = TweenPosition.Begin (obj_camera_root, MainGameManager.CAMERA_TURN_MOVE_WAIT, pos_camera_fix);
			tw_pos.ignoreTimeScale = false;

			// 角度調整分
			iTween.RotateTo (obj_camera_root, iTween.Hash ("y", camera_rot, "time", MainGameManager.CAMERA_TURN_MOVE_WAIT));


			animator_camera_main.Play ("MoveStraight_Turn");

			bend_map_idx++;
			dungeon_map.UpdateRootObjBlock (bend_map_idx,isWarp);
		}
		current_floor++;

		Singleton<UiMainGame>.Instance.SetFloorValue( (float)current_floor / (float)area_data.floor);
		// 移動完了後
		TaskManager.WaitAfterExec( CHECK_EVNET_TURN_WAIT , () => {
			obj_camera_root.transform.SetLocalPosition( pos_camera_fix );
			CheckEvent();
		});
	}
		
	/// <summary>
	/// Restarts the tram step timer, lets the map choose the bend in direction _dir (1 from
	/// NextRight, -1 from NextLeft), and blocks input with Wait_Move.
	/// </summary>
	public void TramDungeonTurn(int _dir) {
		checkEventTimeCnt = 0;
		dungeon_map.SelectBend (_dir);

		state = State.Wait_Move;
	}

	/// <summary>
	/// Offsets the root's local position along the facing: 0 adds to z, 90 adds to x, 180 subtracts
	/// from z and 270 subtracts from x. For example, root (0,0,100) facing 90 with 50 gives
	/// (50,0,100). Any other value returns the position unchanged.
	/// </summary>
	public Vector3 GetMovedPos( float _move ){
		Vector3 vec_pos = obj_camera_root.transform.localPosition;
		int camera_round = SystemCalc.FixRotateDeg( CameraRot );
		switch( camera_round )
		{
		case 0:		vec_pos = new Vector3( vec_pos.x , vec_pos.y , vec_pos.z + _move );
			break;
		case 90:	vec_pos = new Vector3( vec_pos.x + _move , vec_pos.y , vec_pos.z );
			break;
		case 180:	vec_pos = new Vector3( vec_pos.x , vec_pos.y , vec_pos.z - _move );
			break;
		case 270:	vec_pos = new Vector3( vec_pos.x - _move , vec_pos.y , vec_pos.z );
			break;
		}
		return vec_pos;
	}



	/// <summary>
	/// Starts from the camera's world position expressed in Scene_Home's space, lowered by 5, and
	/// pushes it _move + 25 along the camera's real yaw rather than camera_rot. For example, _move
	/// 1.2 gives 26.2 units ahead.
	/// </summary>
	public Vector3 TramGetMovedPos(float _move){
		Vector3 vec_pos = camera_main.transform.localPosition;

		// トラムダンジョン用に相対位置も返すようにする
		vec_pos = Singleton<Scene_Home>.instance.transform.InverseTransformPoint (camera_main.transform.position);
		vec_pos.y -= 5;

		_move += CAMERA_OPENING_UNIT;
		// camera_rotで判定しているがRotateを無視した結果しか帰ってこないので
		// transform.rotationで帰ってくるように修正
		int camera_round = SystemCalc.FixRotateDeg((int)camera_main.transform.eulerAngles.y);
		switch (camera_round) {
		case 0:
			vec_pos = new Vector3( vec_pos.x , vec_pos.y , vec_pos.z + _move );
			break;
		case 90:	
			vec_pos = new Vector3( vec_pos.x + _move , vec_pos.y , vec_pos.z );
			break;
		case 180:	
			vec_pos = new Vector3( vec_pos.x , vec_pos.y , vec_pos.z - _move );
			break;
		case 270:	
			vec_pos = new Vector3( vec_pos.x - _move , vec_pos.y , vec_pos.z );
			break;
		}

		return vec_pos;

	}
		
	/// <summary>
	/// Handles a tapped field object by its name. Coin objects add gold scaled from a random area
	/// enemy's jewel value, while crystals and pots roll an item id and add it to the run's items.
	/// Afterwards state holds at Wait_Field_Obj for 0.2 s, then returns to Wait_Input.
	/// </summary>
	public void SetFieldEvent( string _obj_name , Vector3 _panel_pos , Vector3 _obj_pos )
	{
		// 敵データ一時保存

		int rndnum= UnityEngine.Random.Range(0, area_data.list_enemy.Count-1);
		int id    = area_data.list_enemy[rndnum].id;
		int lv    = area_data.list_enemy[rndnum].lv;

		BattleEnemyData enemyData = new BattleEnemyData();
		enemyData.Set( DatabaseManager.Enemy.GetEnemyDataAtId( id ) );
		enemyData.CalcStatus( lv );
		switch( _obj_name )
		{
		case "coinGetEffect_Few":
			{
				// For example, jewel 30 gives (int)(30 * 0.5) = 15. Medium uses 0.8, Many uses 2.0
				// and coinBag uses 3.0.
				int price = (int)( enemyData.jewel * DROP_JW_RATE[0] );

				current_gold += price;
				Window_Log.Add( StringTable.DUNGEON_FIELD_JW.Replace( "<price>" , price.ToString() ) );
			}
			break;
		case "coinGetEffect_Many":
			{
				int price = (int)( enemyData.jewel * DROP_JW_RATE[2] );

				current_gold += price;
				Window_Log.Add( StringTable.DUNGEON_FIELD_JW.Replace( "<price>" , price.ToString() ) );
			}
			break;
		case "coinGetEffect_Medium":
			{
				int price = (int)( enemyData.jewel * DROP_JW_RATE[1] );

				current_gold += price;
				Window_Log.Add( StringTable.DUNGEON_FIELD_JW.Replace( "<price>" , price.ToString() ) );
			}
			break;
		case "coinBag":
			{
				int price = (int)( enemyData.jewel * DROP_JW_RATE[3] );

				current_gold += price;
				Window_Log.Add( StringTable.DUNGEON_FIELD_JW.Replace( "<price>" , price.ToString() ) );
			}
			break;
		case "crystal":
			{
				// Each tier adds 5 to the id on top of ElementIdx: 7000, 7005, 7010 or 7015 plus
				// the element index. For example, ElementIdx 2 rolled at tier 1 gives 7007.
				int rnd_id = 7000 + dungeon_map.ElementIdx;
				// Rainbow ore plays its own break effect and maps the ORE_SMALL_RATE roll straight
				// to ids 7020 to 7023.
				if ( area_data.type == ExcelData_DungeonArea.Type.REINBOW_ORE ) {
					GameObject childEffect = EffectManager.Add_3D (EffectManager.Type.CrystalBreak_Rainbow);
					childEffect.transform.position += _obj_pos;
					switch (SystemCalc.GetRandomIndex (ORE_SMALL_RATE)) {
					case 0:
						rnd_id = 7020;
						break;
					case 1:
						rnd_id = 7021;
						break;
					case 2:
						rnd_id = 7022;
						break;
					case 3:
						rnd_id = 7023;
						break;
					}
				} else {
					// The effect type is CrystalBreak_Red offset by ElementIdx, so the effect enum
					// must list one entry per element in the same order.
					GameObject childEffect = EffectManager.Add_3D (EffectManager.Type.CrystalBreak_Red + dungeon_map.ElementIdx);
					childEffect.transform.position += _obj_pos;
					switch (SystemCalc.GetRandomIndex (ORE_SMALL_RATE) ) {
					case 0:
						rnd_id = 7000 + dungeon_map.ElementIdx;
						break;
					case 1:
						rnd_id = 7005 + dungeon_map.ElementIdx;
						break;
					case 2:
						rnd_id = 7010 + dungeon_map.ElementIdx;
						break;
					case 3:
						rnd_id = 7015 + dungeon_map.ElementIdx;
						break;
					}
					// ORE areas roll again with the table chosen by area_data.id and overwrite the
					// id. An id outside 0 to 4 leaves rnd at 0, the lowest tier.
					if( area_data.type == ExcelData_DungeonArea.Type.ORE ) {
						// 内訳
						int rnd = 0;
						switch(area_data.id)
						{
						case 0:
							rnd = SystemCalc.GetRandomIndex(ORE_SMALL_RATE);
							break;
						case 1:
							rnd = SystemCalc.GetRandomIndex(ORE_MIDDLE_RATE);
							break;
						case 2:
							rnd = SystemCalc.GetRandomIndex(ORE_HIGH_RATE);
							break;
						case 3:
							rnd = SystemCalc.GetRandomIndex(ORE_VERY_HIGH_RATE);
							break;
						case 4:
							rnd = SystemCalc.GetRandomIndex(ORE_MAX_RATE);
							break;
						}

						switch( rnd ) {
						case 0:
							rnd_id = 7000 + dungeon_map.ElementIdx;
							break;
						case 1:
							rnd_id = 7005 + dungeon_map.ElementIdx;
							break;
						case 2:
							rnd_id = 7010 + dungeon_map.ElementIdx;
							break;
						case 3:
							rnd_id = 7015 + dungeon_map.ElementIdx;
							break;
						}
					}
				}

				GameObject effectObj = EffectManager.Add_UI( EffectManager.Type.Get_Item , Vector3.zero );
				effectObj.transform.SetLocalPosition( _panel_pos );
				effectObj.GetComponent<Effect_GetItem>().Set( rnd_id , new Vector3( _panel_pos.x , _panel_pos.y + 70.0f , _panel_pos.z ) );
				list_current_item.Add( rnd_id );

				Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.MonsterCapture );
				Window_Log.Add( StringTable.DUNGEON_FIELD_ITEM.Replace( "<item>" , DatabaseManager.Item.GetItemDataAtId( rnd_id ).name ) );

				// 実績カウント用　4/22 追加
				AchievementManager.AddAchievementData( AchievementManager.Type.BreakOre , 1 );
			}
			break;
		case "pot":
			{
				GameObject childEffect = EffectManager.Add_3D( EffectManager.Type.PotBreak );
				childEffect.transform.position += _obj_pos;

				int rnd_id = 0;
				// Weights 80/10/10: 80 percent gives the element item 7000 + ElementIdx, and the
				// rest gives 6000 or 6010.
				int[] rate_table = new int[]{ 80, 10, 10 };

				switch( SystemCalc.GetRandomIndex( rate_table ) )
				{
				case 0:
					rnd_id = 7000 + dungeon_map.ElementIdx;
					break;
				case 1:
					rnd_id = 6000;
					break;
				case 2:
					rnd_id = 6010;
					break;
				}

				GameObject effectObj = EffectManager.Add_UI( EffectManager.Type.Get_Item , Vector3.zero );
				effectObj.transform.SetLocalPosition( _panel_pos );
				effectObj.GetComponent<Effect_GetItem>().Set( rnd_id , new Vector3( _panel_pos.x , _panel_pos.y + 70.0f , _panel_pos.z ) );
				list_current_item.Add( rnd_id );

				Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.MonsterCapture );
				Window_Log.Add( StringTable.DUNGEON_FIELD_ITEM.Replace( "<item>" , DatabaseManager.Item.GetItemDataAtId( rnd_id ).name ) );
			}
			break;
		case "crystal_big":
			{
				GameObject childEffect = EffectManager.Add_3D( EffectManager.Type.CrystalBreak_Red + dungeon_map.ElementIdx );

				childEffect.transform.position += _obj_pos;

				// Big crystals roll the NEUTRAL table, then in ORE areas reroll exactly as small
				// crystals do.
				int rnd_id = 7000 + dungeon_map.ElementIdx;
				switch( SystemCalc.GetRandomIndex( ORE_NEUTRAL_RATE) )
				{
				case 0:
					rnd_id = 7000 + dungeon_map.ElementIdx;
					break;
				case 1:
					rnd_id = 7005 + dungeon_map.ElementIdx;
					break;
				case 2:
					rnd_id = 7010 + dungeon_map.ElementIdx;
					break;
				case 3:
					rnd_id = 7015 + dungeon_map.ElementIdx;
					break;
				}
				if( area_data.type == ExcelData_DungeonArea.Type.ORE ) {
					// 内訳
					int rnd = 0;
					switch(area_data.id)
					{
					case 0:
						rnd = SystemCalc.GetRandomIndex(ORE_SMALL_RATE);
						break;
					case 1:
						rnd = SystemCalc.GetRandomIndex(ORE_MIDDLE_RATE);
						break;
					case 2:
						rnd = SystemCalc.GetRandomIndex(ORE_HIGH_RATE);
						break;
					case 3:
						rnd = SystemCalc.GetRandomIndex(ORE_VERY_HIGH_RATE);
						break;
					case 4:
						rnd = SystemCalc.GetRandomIndex(ORE_MAX_RATE);
						break;
					}

					switch(rnd)
					{
					case 0:
						rnd_id = 7000 + dungeon_map.ElementIdx;
						break;
					case 1:
						rnd_id = 7005 + dungeon_map.ElementIdx;
						break;
					case 2:
						rnd_id = 7010 + dungeon_map.ElementIdx;
						break;
					case 3:
						rnd_id = 7015 + dungeon_map.ElementIdx;
						break;
					}
				}

				GameObject effectObj = EffectManager.Add_UI( EffectManager.Type.Get_Item , Vector3.zero );
				effectObj.transform.SetLocalPosition( _panel_pos );
				effectObj.GetComponent<Effect_GetItem>().Set( rnd_id , new Vector3( _panel_pos.x , _panel_pos.y + 70.0f , _panel_pos.z ) );
				list_current_item.Add( rnd_id );

				Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.MonsterCapture );
				Window_Log.Add( StringTable.DUNGEON_FIELD_ITEM.Replace( "<item>" ,DatabaseManager.Item.GetItemDataAtId( rnd_id ).name ) );

				// 実績カウント用　4/22 追加
				AchievementManager.AddAchievementData( AchievementManager.Type.BreakOre , 1 );
			}
			break;
		}

		// フィールドイベント中は動きを止める
		state = State.Wait_Field_Obj;
		Singleton<Layout_GetInfo>.Instance.RefreshData ();
		Singleton<UiMainGame>.Instance.SetDefaultLayout();
		// After 0.2 s, input reopens with the plain move layout.
		TaskManager.WaitAfterExec( 0.2f, () => {
			// 探索中は進行可能にする
			state = State.Wait_Input;
			Singleton< UiMainGame >.Instance.SetMoveLayout( DungeonMap.EventType.NONE );
		});

		Singleton<UiMainGame>.Instance.HideTapDisp ();
	}



	/// <summary>
	/// Warns the player, places the trap object 430 ahead of the camera along the facing (jittered
	/// by up to 5 sideways), and turns it back toward the camera. It then attaches the arrow effect
	/// and places a flash effect that plays after TRAM_EVENT_INTERVAL. DoUpdate's Wait_Trap branch
	/// then flies the object in.
	/// </summary>
	public void SetTrap(){
		Vector3 effect_pos = new Vector3(0,260,0);
		
		GameObject	effectObj	= EffectManager.Add_UI( EffectManager.Type.Damage_Font ,effect_pos);
		Effect_DamageFont effect_df = effectObj.GetComponent<Effect_DamageFont>();
		effect_df.SetWarning();

		float distance = 200;//矢が飛んできた後にプレイヤーが進む距離
		float range = 430;//予測線が伸びる長さ
		Vector3 rand_pos = Vector3.zero;
		float trap_rand_val = 5;//トラップ予測線の座標ブレ
		Vector3 cameraPos = camera_main.transform.position;
		Vector3 movePos = camera_main.transform.position;
		// Height is fixed at 3.5 before both target positions are built from this vector.
		movePos.y = 3.5f;

		int camera_round = SystemCalc.FixRotateDeg( CameraRot );
		switch( camera_round )
		{
		case 0:	// 進む
			cameraPos = new Vector3(movePos.x, movePos.y, movePos.z + distance);
			movePos = new Vector3(movePos.x, movePos.y, movePos.z + range);
			rand_pos = new Vector3( UnityEngine.Random.Range(-trap_rand_val,trap_rand_val),0,0);
			break;
		case 90:	// 右
			cameraPos = new Vector3(movePos.x + distance , movePos.y , movePos.z );
			movePos = new Vector3( movePos.x + range ,movePos.y, movePos.z );
			rand_pos = new Vector3( 0,0,UnityEngine.Random.Range(-trap_rand_val,trap_rand_val));
			break;
		case 180:	// 後ろ
			cameraPos = new Vector3( movePos.x , movePos.y , movePos.z - distance );
			movePos = new Vector3(movePos.x , movePos.y , movePos.z - range );
			rand_pos = new Vector3( UnityEngine.Random.Range(-trap_rand_val,trap_rand_val),0,0);
			break;
		case 270:	// 左
			cameraPos = new Vector3( movePos.x - distance , movePos.y , movePos.z );
			movePos = new Vector3( movePos.x - range , movePos.y , movePos.z ); 
			rand_pos = new Vector3( 0,0,UnityEngine.Random.Range(-trap_rand_val,trap_rand_val));
			break;
		}
		// Starts every particle system found directly under the trap object.
		foreach(Transform arrow_child_pa in dungeon_map.trap_obj.transform){//子オブジェクトの中でパーティクルを持っている場合動かす
			if(arrow_child_pa.gameObject.GetComponent<ParticleSystem>()!=null){
				arrow_child_pa.gameObject.GetComponent<ParticleSystem>().Play ();
			}
		}
		
		dungeon_map.trap_obj.transform.position = movePos + rand_pos;
		dungeon_map.trap_obj.transform.LookAt (camera_main.transform);
		Vector3 rotation = dungeon_map.trap_obj.transform.eulerAngles;
		// Pitch is cleared, keeping only yaw and roll, so the arrow travels level toward the
		// camera.
		rotation.x = 0;
		dungeon_map.trap_obj.transform.eulerAngles = rotation;

		GameObject prefab = (GameObject)Resources.Load ("Effect/ArrowEffect");
		GameObject flash_prefab = (GameObject)Resources.Load ("Effect/FlashArrow");
		GameObject flash_effect = (GameObject)Instantiate (flash_prefab, Vector3.zero, Quaternion.Euler(rotation));
		GameObject effect = (GameObject)Instantiate (prefab, Vector3.zero, Quaternion.Euler(rotation));

		effect.transform.SetParent(dungeon_map.trap_obj.transform);
		effect.transform.localPosition = Vector3.zero;
		ParticleSystem droneEffect = flash_effect.GetComponent<ParticleSystem>();

		flash_effect.transform.parent = RootDynamic.transform;
		flash_effect.transform.SetLocalPosition (cameraPos +rand_pos);
		TaskManager.WaitAfterExec (MainGameManager.TRAM_EVENT_INTERVAL, () => {
			Singleton<AudioManager>.instance.PlaySe( AudioManager.SE.ColosseumFight );
			droneEffect.Play();
		});
	}

	/// <summary>
	/// Clears the entered flag, so the next SetDungeonArea starts fresh instead of loading
	/// suspension data.
	/// </summary>
	public void DungeonQuit(){
		PlayerPrefs.SetInt (SAVE_IS_ENTER, 0);
	}

	/// <summary>
	/// Called after each move completes. The first call of a run only opens input. Later calls save
	/// progress, increment step_num, and set state and layout by the new event. Event types with no
	/// branch leave the state unchanged.
	/// </summary>
	public void CheckEvent()
	{
		// Does nothing until the map has spawned dynamic objects.
		if( obj_root_dynamic.transform.childCount <= 0 )
		{
			return;
		}
		dungeon_map.IsTapCheck = true;
		if( state == State.Default ) // ダンジョン開始直後
		{
			// スタート
			Singleton<UiMainGame>.Instance.SetMoveLayout( DungeonMap.EventType.NONE );
			state = State.Wait_Input;
			// 初回のナビゲータ
			if( is_tutorial ) {
				Singleton<DialogManager>.Instance.OpenNavigator( ()=>{
				} , ExcelData_Navigator.SceneType.TutorialIntro );
			}
			return;
		}
		// 次のステップに進む
		else if( dungeon_map.eventList[ Mathf.Clamp( step_num , 0, 999) ] != DungeonMap.EventType.BOSS && 
					dungeon_map.eventList[ Mathf.Clamp( step_num , 0, 999) ] != DungeonMap.EventType.WARNING && 
					dungeon_map.eventList[ Mathf.Clamp( step_num , 0, 999) ] != DungeonMap.EventType.BOSS_DMG_FIELD && 
					!is_tutorial &&
					area_data.type != ExcelData_DungeonArea.Type.SEARCH &&
					area_data.type != ExcelData_DungeonArea.Type.EVENT_4 )
		{
			// 次回再開の時始めに保存
			SuspensionSave();
		}
		// No bounds check follows: eventList must have an entry at the new step_num.
		step_num++;
		if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.BOSS || dungeon_map.eventList[ step_num ] == DungeonMap.EventType.BOSS_DMG_FIELD )
		{
			if( is_tutorial ) {
				Singleton<DialogManager>.Instance.OpenNavigator( ()=>{
				} , ExcelData_Navigator.SceneType.TutorialDeathblow );
			}
			if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
				Singleton<EnemyManager>.Instance.BossApear ();
			}
			// Boss steps start the battle turn directly, mark element compatibility on each weapon
			// slot, and switch to the boss BGM.
			state = State.Wait_Battle;
			Singleton<UiMainGame>.Instance.SetBattleLayout();
			BattleManager.Instance.StartTurn();
			foreach( WeaponSlot slot in Singleton< Window_WeaponSet >.Instance.array_weapon_slot ) {
				slot.SetElementCompati( true );
			}

			Singleton< AudioManager >.Instance.StopBgm( true );
			Singleton< AudioManager >.Instance.PlayBgm( AudioManager.BGM.Battle_Boss, true );
		}
		else if( dungeon_map.eventList [step_num] == DungeonMap.EventType.WARNING ) {
			// A warning step flags the encounter with true (normal enemies use false), readies the
			// boss, and reopens movement after 1 s.
			BattleManager.Instance.SetEncounter (true);
			EnemyManager.Instance.SetBossStandby ();
			Window_Log.Add( StringTable.DUNGEON_BOSS_CATION );
			StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f , () => {
				state = State.Wait_Input;
				Singleton<UiMainGame>.Instance.SetMoveLayout( DungeonMap.EventType.NONE );
			} ) );
			if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
				iTween.ShakeRotation (camera_main.gameObject, iTween.Hash ("z", 1f,"time",6f));
			}
		}
		else if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.ESCAPE )
		{
			// The escape step swaps the rails and starts the fog and skybox fade, and input stays
			// open.
			dungeon_map.ChangeRailsSet ();
			StartCoroutine (DungeonColorChange ());
			state = State.Wait_Input;
		}
		
		else if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.ENEMY )
		{
			if( is_tutorial ) {
				Singleton<DialogManager>.Instance.OpenNavigator( ()=>{
				} , ExcelData_Navigator.SceneType.TutorialBattle );
			}
			state = State.Wait_Battle;
			Singleton<SkillManager>.instance.SkillDisplay( ExcelData_Skill.LogDisplayTiming.EncountEnemy );

			Singleton<UiMainGame>.Instance.SetBattleLayout();
			BattleManager.Instance.SetEncounter( false );
			foreach( WeaponSlot slot in Singleton< Window_WeaponSet >.Instance.array_weapon_slot ) {
				slot.SetElementCompati( true );
			}

			Singleton< AudioManager >.Instance.StopBgm( true );
			Singleton< AudioManager >.Instance.PlayBgm( AudioManager.BGM.Battle_Normal, true );
		}

		else if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.NONE || dungeon_map.eventList[ step_num ] == DungeonMap.EventType.GET_ITEM || dungeon_map.eventList[ step_num ] == DungeonMap.EventType.GET_GOLD )
		{
			if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
				state = State.Wait_Input;
				Singleton< UiMainGame >.Instance.SetMoveLayout( DungeonMap.EventType.NONE );
				dungeon_map.SetCrystal ();
			} else {
				state = State.Wait_Input;
				Singleton<UiMainGame>.Instance.SetMoveLayout( DungeonMap.EventType.NONE );
			}
		}

		else if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.MAP_BEND )
		{
			// Passes MAP_BEND to the move layout so the turn choices appear.
			state = State.Wait_Input;
			Singleton< UiMainGame >.Instance.SetMoveLayout( DungeonMap.EventType.MAP_BEND );
		}
		else if (dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T || dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T_LEFT || dungeon_map.eventList [step_num] == DungeonMap.EventType.MAP_T_RIGHT) {
			state = State.Wait_Input;
			Singleton< UiMainGame >.Instance.SetMoveLayout( DungeonMap.EventType.MAP_T );
		}
		else if(dungeon_map.eventList[ step_num ] == DungeonMap.EventType.TREASURE_FALSE){

			// Both treasure kinds set is_drop_wait and wait in Wait_Treasure. DoUpdate moves to
			// clear once it is cleared, and records the quest only for TREASURE_TRUE.
			Window_Log.Add( StringTable.QUEST_LOG_TREASURE_FALSE );
			is_drop_wait = true;
			state = State.Wait_Treasure;
			Singleton<UiMainGame>.Instance.SetDropWaitLayout();
			Singleton<UiMainGame>.Instance.ShowTapDisp (1);
		}
		else if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.TREASURE_TRUE )
		{
			Window_Log.Add( StringTable.QUEST_LOG_TREASURE_TRUE );
			is_drop_wait = true;
			state = State.Wait_Treasure;
			Singleton<UiMainGame>.Instance.SetDropWaitLayout();
			Singleton<UiMainGame>.Instance.ShowTapDisp (1);
		}
		else if (dungeon_map.eventList [step_num] == DungeonMap.EventType.HIT_TRAP) {
			Window_Log.Add( StringTable.DUNGEON_TRAP );
			Singleton<UiMainGame>.instance.SetTrapWaitLayout();
			state = State.Wait_Trap;
			SetTrap ();
		}


	}


	// ボタンにアタッチ
	public void SetRetry()
	{
		// Recovers the player, then either reopens movement (if the retry came during Wait_Move)
		// or returns to the battle and ends the player's last action. It then reapplies the area's
		// weapon seal and refreshes the slot UI.
		PlayerManager.Instance.RetryRecovery();

		Window_Log.Add( PlayerManager.Name + StringTable.DUNGEON_DP_RETRY );

		if( state == State.Wait_Move )
		{
			Singleton<UiMainGame>.Instance.SetTramMoveLayout( DungeonMap.EventType.NONE );
			state = State.Wait_Input;
		}
		else
		{
			Singleton<UiMainGame>.Instance.SetBattleLayout();
			Singleton<BattleManager>.instance.ActionPlayerLastActionEnd();
		}
		Debug.Log("武器を封印");

		MainGameManager.instance.WeaponSeal();
		Window_WeaponSet.Instance.RefreshWeaponSlot();
		Window_WeaponSet.Instance.RefreshData();
	}

	public void Clear()
	{
		// Tears down the map, returns to Default so the next CheckEvent is treated as a first
		// call, and resets the battle, friend and weapon data.
		dungeon_map.Clear();
		state = State.Default;
		BattleManager.Instance.ResetData();

		Singleton<PlayerManager>.instance.FriendDataDelete();

		Singleton< Window_WeaponSet >.Instance.ResetData();
	}


	/// <summary>
	/// ドロップ情報確認、セット
	/// </summary>
	public void SetDrop()
	{
		// Called when an enemy is beaten. It reads the drop id for this step, grants exp at once
		// and sets is_drop_wait. After 0.2 s it spawns either the dropped item object or a coin
		// object with its gold. Coins clear is_drop_wait 1.25 s later; item drops do not clear it
		// here.
		int jw_type = 0;

		Debug.Log( "stepnum " + Singleton<MainGameManager>.instance.step_num );
		DungeonMap.DungeonEnemyInfo info = new DungeonMap.DungeonEnemyInfo();
		// A boss's info sits one entry before step_num, so step_num must be at least 1 in that
		// case.
		if( EnemyManager.Data.isBoss ) {
			info = Singleton<MainGameManager>.instance.dungeon_map.enemyInfoList[ Singleton<MainGameManager>.instance.step_num - 1 ];
		}
		else{
			info = Singleton<MainGameManager>.instance.dungeon_map.enemyInfoList[ Singleton<MainGameManager>.instance.step_num ];
		}
		int idx_drop = info.dropItemID;

		TaskManager.WaitAfterExec( 0.2f , () => {

			GameObject			prefab			= null;
			GameObject			obj				= null;
			// A drop id of 0 means no item, and the coin branch below runs instead.
			if( idx_drop != 0 ) {
				ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId( idx_drop );
				if( item_data.type == ExcelData_Item.Type.MONSTER ) {

					switch( Singleton< EnemyManager >.Instance.EnemyData.element ) {
					case ExcelData_Enemy.Element.FIRE:
						prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/monsterSphere_fire" );
						break;
					case ExcelData_Enemy.Element.WATER:
						prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/monsterSphere_water" );
						break;
					case ExcelData_Enemy.Element.WIND:
						prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/monsterSphere_wind" );
						break;
					case ExcelData_Enemy.Element.DARK:
						prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/monsterSphere_dark" );
						break;
					case ExcelData_Enemy.Element.LIGHT:
						prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/monsterSphere_light" );
						break;
					}
					obj = (GameObject)GameObject.Instantiate( prefab , Vector3.zero , Quaternion.identity );
					obj.name = "monsterSphere";
					MonsterSphere sphere = obj.GetComponent<MonsterSphere>();
					sphere.SetData( idx_drop );
					Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.MonsterCapture );

					GameObject childEffect = NGUITools.AddChild ( 
							Singleton<UiMainGame> .Instance.gameObject, (GameObject)Resources.Load( "Effect/Effect_Sphere_Get" ) );
					
					Effect_SphereGet effectScript = childEffect.GetComponent <Effect_SphereGet>();
					effectScript.Set (Singleton<EnemyManager>.Instance.EnemyData.element);
				}
				else {
					prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/treasureChest" );
					obj = (GameObject)GameObject.Instantiate( prefab , Vector3.zero , Quaternion.identity );
					obj.GetComponent<TreasureChest>().SetData( idx_drop );
					obj.name = "treasureChest";
				}
				list_current_item.Add( idx_drop );
				Singleton<UiMainGame>.Instance.SetDropWaitLayout();
			}
			else {
				// For example, a gold-rate offset of {0,0,5,5} turns the weights into
				// {60,20,20,10}.
				DROP_JW_TYPE_TABLE_OFFSET = Singleton<SkillManager>.instance.GetGoldRate ();

				int[] jw_type_table = new int[ DROP_JW_TYPE_TABLE.Length ];
				for (int i = 0; DROP_JW_TYPE_TABLE.Length > i; ++i) {
					jw_type_table[i] = DROP_JW_TYPE_TABLE[i] + DROP_JW_TYPE_TABLE_OFFSET[i];
				}

				jw_type = SystemCalc.GetRandomIndex( jw_type_table );

				switch( jw_type ) {
				case 0:
					prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/coinGetEffect_Few" );
					break;
				case 1:
					prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/coinGetEffect_Medium" );
					break;
				case 2:
					prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/coinGetEffect_Many" );
					break;
				case 3:
					prefab = (GameObject)Resources.Load( "Dungeon/FieldObject/coinBag" );
					break;
				}
				obj = (GameObject)GameObject.Instantiate( prefab , Vector3.zero , Quaternion.identity );

				// The coin bag plays its own animator flag and is destroyed 3 s after its sound.
				// Smaller coin objects run CoinAnimationScript after 0.5 s.
				if (jw_type == 3) {
					Animator an = obj.GetComponent<Animator> ();
					an.SetBool ("GetCoinBag", true);
					TaskManager.WaitAfterExec (0.3f, () => {
						Singleton< AudioManager >.Instance.PlaySe( AudioManager.SE.CoinTap );
						GameObject.Destroy( obj, 3f );
					});
				} else {
					TaskManager.WaitAfterExec (0.5f, () => {
						CoinAnimationScript coinscript = obj.GetComponent<CoinAnimationScript> ();
						coinscript.DoInit ();
						coinscript.animationStart ();

					});
				}
				// Gold is added right away but logged 0.6 s later; for example, jewel 50 at index
				// 1 adds (int)(50 * 0.8) = 40.
				int add_gold = (int)( EnemyManager.Data.jewel * DROP_JW_RATE[ jw_type ] );
				current_gold += add_gold;
				TaskManager.WaitAfterExec( 0.6f , () => {
					Window_Log.Add( StringTable.DUNGEON_FIELD_JW.Replace( "<price>" , add_gold.ToString() ) );
				} );
				TaskManager.WaitAfterExec( 1.25f , () => {
					is_drop_wait = false;
				} );
			}
			obj.transform.parent = RootDynamic.transform;
			obj.transform.SetLocalRotationY( camera_rot );
			obj.name += "[Drop]";
			// Tram drops appear 26.2 ahead of the camera and 3 higher. Other areas spawn 2 above
			// the camera root. Both then bounce down 2 over 0.3 s.
			if ( area_data.type == ExcelData_DungeonArea.Type.EVENT_4 ){
				Vector3 pos = TramGetMovedPos (1.2f);
				pos.y += 3;
				obj.transform.SetLocalPosition (pos);
			} else {
				obj.transform.SetLocalPosition (new Vector3 (RootMainCamera.LocalPos ().x, RootMainCamera.LocalPos ().y + 2f, RootMainCamera.LocalPos ().z));
			}
			TweenPosition twPos = TweenPosition.Begin( obj , 0.3f , new Vector3( obj.LocalPos().x , obj.LocalPos().y - 2f , obj.LocalPos().z ) );
			twPos.ignoreTimeScale = false;
			twPos.method = UITweener.Method.BounceIn;
		});
		// Exp is truncated after scaling; for example, exp 40 with a rate of 1.5 adds 60.
		current_exp += (int)( EnemyManager.Data.exp * Singleton<SkillManager>.instance.UpExpRate() );
		is_drop_wait = true;
	}

	// 宝箱がひらいたとき
	public void OpenTreasure()
	{
		is_drop_wait = false;
	}

	/// <summary>
	/// DoUpdate calls this once the battle has ended and no drop is pending. Reaching
	/// area_data.floor clears the run: the entered flag is dropped, the clear BGM plays, and 0.5 s
	/// later the results show and saved progress updates. Otherwise input reopens with the area's
	/// BGM.
	/// </summary>
	public void DoBattleEnd()
	{
		Singleton<Layout_GetInfo>.Instance.RefreshData();

		Singleton< AudioManager >.Instance.StopBgm( false );
		if( current_floor == area_data.floor )
		{
			state = State.Wait_Clear;
			isDungeonEnter = false;
			PlayerPrefs.SetInt( SAVE_IS_ENTER , 0 );
			Singleton<AudioManager>.Instance.StopBgm(true);
			Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Clear , false );

			if( is_tutorial ) {
				Singleton<SaveDataManager>.Instance.SetTutorialData( 0, 1 );
			}

			TaskManager.WaitAfterExec( 0.5f , () => {
				Singleton<UiMainGame>.Instance.SetClearLayout( current_exp , current_gold );
				// クエスト結果
				string change_word = string.Empty;
				// Strips the first DUNGEON_NAME_REPLACE followed by a digit 0 to 5 from the name
				// before it is used as the quest key.
				for( int i = 0; i <= 5; i++ ){
					change_word = StringTable.DUNGEON_NAME_REPLACE + i.ToString( "0" );
					if( current_dungeon_name.Contains( change_word ) ) {
						current_dungeon_name = current_dungeon_name.Replace( change_word , string.Empty );
						break;
					}
				}
				if( area_data.type == ExcelData_DungeonArea.Type.EVENT_4 ) {
					// The tally is stored as comma-separated ints and defaults to five zeros. The
					// area's last enemy id picks which slot gains one; for example, id 1090 turns
					// "0,0,0,0,0" into "0,1,0,0,0".
					string str = SaveDataManager.QuestEvent4PointCnt;
					if( str == string.Empty ){
						str = "0,0,0,0,0";
					}
					string[] strlist = str.Split(',');
					int[] intarray =  new int[ strlist.Length ];
					for( int i = 0; i < intarray.Length; i++ ){
						intarray[i] = int.Parse( strlist[i] );
					}

					ExcelData_DungeonArea.EnemyData enemy_data = area_data.list_enemy[ area_data.list_enemy.Count - 1 ];
					switch( enemy_data.id ) {
					case 1084:case 1085:case 1086:
						intarray[0] += 1;
						break;
					case 1087:case 1088:case 1089:
						intarray[2] += 1;
						break;
					case 1090:case 1091:case 1092:
						intarray[1] += 1;
						break;
					case 1093:case 1094:case 1095:
						intarray[3] += 1;
						break;
					case 1096:case 1097:case 1098:
						intarray[4] += 1;
						break;
					}

					str = string.Empty;
					for( int i = 0; i < intarray.Length; i++ ){
						str += intarray[i].ToString( "0" );
						str += i != intarray.Length -1? ",": string.Empty;
					}
					SaveDataManager.QuestEvent4PointCnt = str;
					Singleton<SaveDataManager>.instance.Save();
				}
				// Only when SetQuestData returns true and this area is the last in its list does
				// the review count start and the boss area possibly unlock.
				if( Singleton<SaveDataManager>.Instance.SetQuestData( current_dungeon_name , area_data.id ) && area_list.list_dungeon_area_data[ area_list.list_dungeon_area_data.Count - 1 ].id == AreaData.id) {

					// レビュータイミングカウントを開始
					if( SaveDataManager.ReviewDialogCnt < 0 )
						SaveDataManager.ReviewDialogCnt = 7;

					bool isTowerDungeon = DatabaseManager.DungeonArea.IsTowerDataAtName( current_dungeon_name );

					// 一度でもクリアしたことがにBOSSを解放する
					if( isTowerDungeon && DatabaseManager.DungeonArea.GetIdxAtListName( current_dungeon_name ) < 30 ) {
						Scene_Home.Instance.IsReleseBossArea = true;
					}
				}

				// レビュー
				if( SaveDataManager.ReviewDialogCnt >= 0 && SaveDataManager.ReviewDialogCnt < 8 ){
					// Counts 0 to 7 in a cycle, and each wrap to 0 requests the review dialog.
					// After the first request it fires on every eighth clear.
					SaveDataManager.ReviewDialogCnt = (SaveDataManager.ReviewDialogCnt +1)%8;
					if( SaveDataManager.ReviewDialogCnt == 0 ) {
						//	一定回数の闘いが終ったら起動
						Scene_Home.Instance.IsReviewDialog = true;
					}
				}
			});
		}
		else
		{
			Debug.Log( "まだクリアしていない時" );
			
			//		バトルからダンジョンへ戻った時にBGMが再生されないので追加
			Singleton<AudioManager>.Instance.StopBgm( false );
			state = State.Wait_Input;
			if (area_data.type == ExcelData_DungeonArea.Type.EVENT_4) {
				Debug.Log("バトル終了のレイアウト");
				Singleton<UiMainGame>.Instance.SetTarmBattleEndLayout();
			} else {
				Singleton<UiMainGame>.Instance.SetMoveLayout( DungeonMap.EventType.NONE );
			}
			switch ( area_data.model_type )
			{
			case ExcelData_DungeonArea.ModelType.CAVE:
			case ExcelData_DungeonArea.ModelType.DESERT:
			case ExcelData_DungeonArea.ModelType.REMAINS:
			case ExcelData_DungeonArea.ModelType.TOWER:
			case ExcelData_DungeonArea.ModelType.DRAGON:
			case ExcelData_DungeonArea.ModelType.EXP:
				Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Quest_Suspense , true );
				break;
			default:
				Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Quest , true );
				break;
			}
		}
	}

	public void DebugDropSet(int dropNo = 0)
	{
		debugDropNo = dropNo;
	}

	/// <summary>
	/// Does nothing without a trap object. Otherwise it reopens input, which stops the Wait_Trap
	/// chase in DoUpdate, and sends the trap object up and away over 3 s while it spins.
	/// </summary>
	public void RepelsArrow(){
		if (dungeon_map.trap_obj == null) {
			return;
		}
		state = State.Wait_Input;
		Vector3 pos = Singleton<MainGameManager>.instance.TramGetMovedPos (12);
		pos.y = 18;
		iTween.MoveTo (dungeon_map.trap_obj.gameObject, iTween.Hash ("islocal", true, "x", pos.x, "y", pos.y, "z", pos.z, "time", 3f));
		iTween.RotateAdd (dungeon_map.trap_obj.gameObject, iTween.Hash ("x", 500,"y",3000, "time", 3f,"islocal",true));
		Singleton<UiMainGame>.instance.SetTramMoveLayout (DungeonMap.EventType.NONE);
		Window_Log.Add (StringTable.DUNGEON_TRAP_REPELS.Replace( "<player>" , PlayerManager.Name ) );
	}

	/// <summary>
	/// Turns the camera itself by 90 degrees (_dir 1 is right, anything else is left). Adding 360
	/// before % keeps camera_rot in 0 to 359; for example, 0 - 90 + 360 = 270.
	/// </summary>
	public void TramStart(int _dir){
		state = State.Wait_Input;

		float rot = _dir == 1 ? 90 : -90;

		camera_rot = (int)((camera_rot + rot + 360f) % 360);

		Vector3 angle = camera_main.transform.eulerAngles;
		angle.y = camera_rot;
		camera_main.transform.eulerAngles = angle;
		// Levels tram_obj over 0.5 s, then restarts its roll shake after a 1 s delay.
		iTween.RotateTo (Singleton<MainGameManager>.Instance.tram_obj, iTween.Hash ("z", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuart));
		iTween.ShakeRotation (tram_obj, iTween.Hash ("z", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "islocal", true, "time", 30f, "delay", 1f));
	}

	/// <summary>
	/// Takes the element of the area's last enemy, minus one, to index the colour tables, so
	/// element values must start at 1. It waits 1.8 s, blends fog and skybox tint from inside to
	/// outside over 1 s, then sets the outside colours exactly.
	/// </summary>
	IEnumerator DungeonColorChange(){
		int enemy_id = area_data.list_enemy [area_data.list_enemy.Count - 1].id;
		ExcelData_Enemy.EnemyData base_enemy_data = DatabaseManager.Enemy.GetEnemyDataAtId (enemy_id);
		Color insideFog = ColorTable.Fog_Tram_Color_Inside [(int)base_enemy_data.element-1];
		Color outsideFog = ColorTable.Fog_Tram_Color_Outside [(int)base_enemy_data.element-1];
		Color insideSkyBox = ColorTable.SkyBox_Tram_Color_Inside [(int)base_enemy_data.element-1];
		Color outSideSkyBox = ColorTable.SkyBox_Tram_Color_Outside [(int)base_enemy_data.element-1];
		float timeCnt = 0;
		yield return new WaitForSeconds (1.8f);
		float CHANGE_TIME = 1.0f;
		while(timeCnt < CHANGE_TIME){
			float lerp = (float)timeCnt/(float)CHANGE_TIME;
			Color fogColor = Color.Lerp (insideFog,outsideFog,lerp);
			Color skyboxColor = Color.Lerp (insideSkyBox, outSideSkyBox,lerp);
			RenderSettings.skybox.SetColor ("_Tint", skyboxColor);
			RenderSettings.fogColor = fogColor;
			timeCnt += Time.deltaTime;
			yield return 0;
		}
		RenderSettings.skybox.SetColor ("_Tint", outSideSkyBox);
		RenderSettings.fogColor = outsideFog;
	}

	#region -------------------------------------- MonoBehaviour

	/// <summary>
	/// フレーム更新
	/// </summary>
	public override void DoUpdate()
	{
		// Tram areas with a dynamic root run their own loop, which also updates dungeon_map and
		// auto-advances on a timer. Every other area uses the simpler switch further down.
		if(area_data != null && area_data.type == ExcelData_DungeonArea.Type.EVENT_4 && MainGameManager.RootDynamic != null){
			dungeon_map.DoUpdate ();
			switch( state )
			{
			case State.Default:
				break;
			case State.Wait_Opening:
			case State.Wait_Input:
				checkEventTimeCnt += Time.deltaTime;

				// For example, 11 events give maxWaitTime 25; at step_num 3 with 1.0 s elapsed the
				// slider shows (2 * 2.5 + 1) / 25 = 0.24. A timer of exactly 0 counts as 1 s.
				float maxWaitTime = TRAM_EVENT_INTERVAL * (dungeon_map.eventList.Length - 1);
				float nextMoveTime = checkEventTimeCnt != 0 ? checkEventTimeCnt:1;
				float setTime = (step_num - 1) * TRAM_EVENT_INTERVAL + nextMoveTime;

				Singleton<UiMainGame>.instance.SetSliderValue ((float)setTime / (float)maxWaitTime);


				// After 2.5 s of waiting, the tram moves on its own: it blocks input, counts a
				// floor, resets the timer and schedules CheckEvent.
				if (checkEventTimeCnt > TRAM_EVENT_INTERVAL) {
					state = State.Wait_Move;

					current_floor++;

					checkEventTimeCnt = 0;
					Singleton<UiMainGame>.instance.SetTramMoveLayout (DungeonMap.EventType.NONE);
					float waitTime = MainGameManager.CHECK_EVENT_WAIT;

					// 次のイベント取得が無い場合の処理を一応加える。
					if (step_num >= 0 && step_num + 1 < dungeon_map.eventList.Length) {
						if (dungeon_map.eventList [step_num+1] == DungeonMap.EventType.WARNING) {
							// 警告の場合は画角左に寄っているのでその分待つ
							waitTime = 0.0f;
						}
					}

					// 少し待機してイベント開始
					TaskManager.WaitAfterExec (waitTime, () => {
						CheckEvent ();
					});
				}
				break;
			case State.Wait_Battle:

				Singleton<UiMainGame> .Instance.DoUpdate( );
				if( BattleManager.IsEnd && !is_drop_wait ) {
					DoBattleEnd();
				}
				break;
			case State.Wait_Move:
			case State.Wait_Field_Obj:
			case State.Wait_Drop:
				break;
			case State.Wait_Clear:
				Singleton<UiMainGame>.Instance.DoUpdate();
				break;

			case State.Wait_Treasure:
				if( !is_drop_wait ) {
					state = State.Wait_Clear;
					Singleton<AudioManager>.Instance.StopBgm( true );
					Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Clear , false );
					TaskManager.WaitAfterExec( 0.5f , () => {
						Singleton< UiMainGame>.Instance.SetClearLayout( current_exp , current_gold );
						if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.TREASURE_TRUE ){
							Singleton< SaveDataManager >.Instance.SetQuestData( current_dungeon_name , area_data.id );
						}
					});
				} 
				break;
			case State.Wait_Trap:
				// Moves the trap 100 units per second horizontally toward the camera. Within 1
				// unit on the x-z plane it counts as a hit: the object is parked and the player
				// takes the ceiling of 20 percent of equipped HP, so 53 HP costs 11.
				Vector3 dist = camera_main.transform.position - dungeon_map.trap_obj.transform.position;
				Vector3 dir = dist.normalized;
				dir.y = 0;
				dungeon_map.trap_obj.transform.position += dir * 100 * Time.deltaTime;
				Vector2 arrow_pos = new Vector2 (dungeon_map.trap_obj.transform.position.x, dungeon_map.trap_obj.transform.position.z);
				Vector2 camera_pos;
				camera_pos = new Vector2 (camera_main.transform.position.x, camera_main.transform.position.z);

				if( Vector2.Distance(arrow_pos,camera_pos)<1 ){//矢が当たったら
					dungeon_map.trap_obj.transform.SetLocalPositionZ (10);
					dungeon_map.trap_obj.transform.SetLocalPositionY (30);
					Singleton<PlayerManager>.instance.SetDamage( Mathf.CeilToInt( PlayerManager.EquipStatus.hp * 0.2f ) );
					Singleton<UiMainGame>.instance.SetTramMoveLayout (DungeonMap.EventType.NONE);
					Singleton<UiMainGame>.instance.layout_battle_player_status.DoUpdate( );
					// On death, the game-over layout shows after 1 s and Wait_Move blocks input.
					if( PlayerManager.IsDead ) {
						StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f , () => {
							Singleton<UiMainGame>.Instance.SetGameOverLayout ();
							state = State.Wait_Move;
						} ) );
					} else {
						state = State.Wait_Input;
					}
				}
				break;
			}
		}else{
			// Non-tram areas only forward UI updates and handle battle end and treasure; they have
			// no timed advance or trap flight.
			switch( state )
			{
			case State.Default:
				break;
			case State.Wait_Opening:
			case State.Wait_Input:
			case State.Wait_Move:
				Singleton<UiMainGame>.Instance.DoUpdate();
				break;
			case State.Wait_Battle:

				Singleton<UiMainGame> .Instance.DoUpdate( );
				if( BattleManager.IsEnd && !is_drop_wait ) {
					DoBattleEnd();
				}
				break;
			case State.Wait_Field_Obj:
			case State.Wait_Drop:
				break;
			case State.Wait_Clear:
				Singleton<UiMainGame>.Instance.DoUpdate();
				break;

			case State.Wait_Treasure:
				if( !is_drop_wait ) {
					state = State.Wait_Clear;
					Singleton<AudioManager>.Instance.StopBgm( true );
					Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Clear , false );
					TaskManager.WaitAfterExec( 0.5f , () => {
						Singleton< UiMainGame>.Instance.SetClearLayout( current_exp , current_gold );
						if( dungeon_map.eventList[ step_num ] == DungeonMap.EventType.TREASURE_TRUE ){
							Singleton< SaveDataManager >.Instance.SetQuestData( current_dungeon_name , area_data.id );
						}
					});
				} 
				break;
			}
		}
	}

	/// <summary>
	/// Run snapshot that FileConv turns into a string for SuspensionSave and back into an object
	/// for SuspensionLoad.
	/// </summary>
	[System.Serializable]
	public class SuspensionData {
		public int areaNo;
		public int stageNo;

		public int stepNum;
		public int currentMp;
		public int currentHp;
		public int currentFloor;
		public int currentGold;
		public int currentExp;
		public int[] currentItemId;
		public float[] gageList;
		public FriendData currentFriendData;
		public DungeonMap.EventType[] eventList;
		public DungeonMap.DungeonEnemyInfo[] enemyList;
		public BattleManager.StatusAilment statusAilment;

	}

	// プレイデータを暗号化して保存
	public void SuspensionSave( bool _is_admission = false ) {
		// Always writes SAVE_IS_ENTER and SAVE_IS_ADMISSION, and writes the rest only while the
		// run is entered. The map's event and enemy arrays are assigned as they are; the three
		// weapon gauges and the item list are copied into new arrays. PlayerPrefs.Save flushes
		// everything at the end.
		if( suspensionData == null ) {
			suspensionData = new SuspensionData();
		}

		PlayerPrefs.SetInt( SAVE_IS_ENTER , isDungeonEnter == true ? 1: 0 );
		PlayerPrefs.SetInt( SAVE_IS_ADMISSION , _is_admission == true ? 1: 0 );
		if( !isDungeonEnter ) {
			return;
		}

		PlayerPrefs.SetInt( SAVE_AREA_ID , area_id );
		PlayerPrefs.SetInt( SAVE_DUNGEON_ID , dungeon_id );
		PlayerPrefs.SetString( SAVE_DUNGEON_NAME , current_dungeon_name );

		Debug.Log( "保存" );

		suspensionData.eventList = dungeon_map.eventList;
		suspensionData.enemyList = dungeon_map.enemyInfoList;

		// Reads three weapon gauge values, so array_weapon_sp must hold at least three entries.
		suspensionData.gageList = new float[3];
		suspensionData.gageList[0] = Singleton<PlayerManager>.instance.array_weapon_sp[0];
		suspensionData.gageList[1] = Singleton<PlayerManager>.instance.array_weapon_sp[1];
		suspensionData.gageList[2] = Singleton<PlayerManager>.instance.array_weapon_sp[2];

		suspensionData.currentItemId = new int[list_current_item.Count];
		for( int i = 0; i < suspensionData.currentItemId.Length; i++ ) {
			suspensionData.currentItemId[i] = list_current_item[i];
		}

		suspensionData.currentFriendData = PlayerManager.FriendData;
		suspensionData.statusAilment = Singleton<PlayerManager>.instance.status_ailment;

		suspensionData.currentHp = PlayerManager.HpCurrent;
		suspensionData.currentMp = PlayerManager.MpCurrent;

		suspensionData.stepNum = step_num;
		suspensionData.currentGold = current_gold;
		suspensionData.currentExp = current_exp;
		suspensionData.currentFloor = current_floor;
		Debug.Log( "フロア数" + suspensionData.currentFloor );

		string sourceData = FileConv.ToString<SuspensionData>( suspensionData );

		// The serialized text is encrypted with SaveDataManager's key and IV bytes, and the
		// resulting string is what PlayerPrefs stores.
		string str = Crypto.EncryptRJ( Encoding.UTF8.GetBytes( SaveDataManager.c_key ) , Encoding.UTF8.GetBytes( SaveDataManager.c_iv )  , sourceData );
		PlayerPrefs.SetString( SAVE_SUSPENSION_DATA , str );
        PlayerPrefs.Save();
	}

	/// <summary>
	/// 保存したデータを読み込み表示する
	/// </summary>
	public void SuspensionLoad() {
		Debug.Log( "中断ロード" );
		// With no saved string it returns, leaving the fresh values set by SetDungeonArea.
		string str = PlayerPrefs.GetString( SAVE_SUSPENSION_DATA , string.Empty );
		if( str == string.Empty ) {
			return;
		}

		// Trailing null characters left by decryption are trimmed before the text is parsed.
		string source = Crypto.DecryptRJ( Encoding.UTF8.GetBytes( SaveDataManager.c_key ) , Encoding.UTF8.GetBytes( SaveDataManager.c_iv )  , str ).Trim('\0');
		suspensionData = FileConv.ToObject<SuspensionData>( source );

		// SAVE_IS_ADMISSION 0, or a missing key, means a mid-run save. A value of 1 means the save
		// was taken at entry, so is_resume stays false and CheckResumeCamera plays the normal
		// opening.
		is_resume = PlayerPrefs.GetInt( SAVE_IS_ADMISSION , 0 ) == 0;

		Singleton<PlayerManager>.instance.SetWeponSp( suspensionData.gageList );
		Singleton<PlayerManager>.instance.SetHpCurrent( suspensionData.currentHp );
		Singleton<PlayerManager>.instance.SetMpCurrent( suspensionData.currentMp );

		step_num = suspensionData.stepNum;
		current_exp = suspensionData.currentExp;
		current_gold = suspensionData.currentGold;
		current_floor = suspensionData.currentFloor;
		dungeon_map.SetEventList( suspensionData.eventList );
		dungeon_map.SetEnemyList( suspensionData.enemyList );

		list_current_item.Clear();
		for( int i = 0; i < suspensionData.currentItemId.Length; i++ ) {
			list_current_item.Add( suspensionData.currentItemId[i] );
		}

		Singleton<PlayerManager>.instance.status_ailment = suspensionData.statusAilment;


		if( is_resume ) {
			// For example, step_num 2 puts the root at z = 150. Wait_Move makes the next
			// CheckEvent advance instead of acting as a first call.
			obj_camera_root.transform.SetLocalPosition( new Vector3( MAIN_CAMERA_DEF.x, MAIN_CAMERA_DEF.y , (step_num +1) * CAMERA_MOVE_UNIT) );
			state = State.Wait_Move;
		}

		PlayerManager.FriendData = suspensionData.currentFriendData;
		Singleton<UiMainGame>.Instance.ResumeSetFriend();

		// Needs area_data, which SetDungeonArea assigns before calling this method.
		Singleton< UiMainGame >.instance.SetSliderValue( (float)current_floor / (float)area_data.floor );
		Singleton<Layout_GetInfo>.Instance.RefreshData ();
		// Tap checks stay off until CheckEvent turns them back on.
		dungeon_map.IsTapCheck = false;
	}

	/// <summary>
	/// カメラを揺らす
	/// </summary>
	public void ShakeCamera(float _time) {
		// After 0.3 s, it jitters the root by up to 0.15 on the two axes across the view, _time *
		// 40 times with 0.01 s waits, then restores the start position. For example, 0.5 gives 20
		// jitters.
		StartCoroutine ( _ShakeCamera(_time) );
	}
	private IEnumerator _ShakeCamera(float _time){

		int SHAKE_CNT = (int)( _time * 40 );

		yield return new WaitForSeconds(0.3f);
		Vector3 pos_def = obj_camera_root.transform.localPosition;
		for( int i = 0; i < SHAKE_CNT; i++ ) {
			// Only the exact values 0, 90, 180 and 270 move the root; any other camera_rot leaves
			// it still for that iteration.
			switch ( camera_rot ) {
			case 0:
				obj_camera_root.transform.SetLocalPosition ( pos_def.x + UnityEngine.Random.Range(-0.15f,0.15f), pos_def.y + UnityEngine.Random.Range(-0.15f,0.15f), pos_def.z );
				break;
			case 90:
				obj_camera_root.transform.SetLocalPosition ( pos_def.x, pos_def.y + UnityEngine.Random.Range(-0.15f,0.15f), pos_def.z + UnityEngine.Random.Range(-0.15f,0.15f) );
				break;
			case 180:
				obj_camera_root.transform.SetLocalPosition ( pos_def.x + UnityEngine.Random.Range(-0.15f,0.15f), pos_def.y + UnityEngine.Random.Range(-0.15f,0.15f), pos_def.z );
				break;
			case 270:
				obj_camera_root.transform.SetLocalPosition ( pos_def.x, pos_def.y + UnityEngine.Random.Range(-0.15f,0.15f), pos_def.z + UnityEngine.Random.Range(-0.15f,0.15f) );
				break;
			}
			yield return new WaitForSeconds (0.01f);
		}
		obj_camera_root.transform.localPosition = pos_def;

	}
	#endregion -------------------------------------- MonoBehaviour

	#region -------------------------------------- Overwrite
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake(){
		base.Awake();
		// The item list is created here because SetDungeonArea clears it and other classes read it
		// through ListCurrentItem.
		list_current_item = new List<int>();
	}

	public void SetUp(){
		// Needs a main camera that has Animator and Grayscale components, and an object named
		// Root_MainCamera in the scene.
		camera_main = Camera.main;
		obj_camera_root = GameObject.Find( "Root_MainCamera" );
		animator_camera_main = camera_main.gameObject.GetComponent<Animator>();
		camera_filter_grayscale = camera_main.gameObject.GetComponent<Grayscale>();
	}

	/// <summary>
	/// 端末のバックキーイベントを処理する
	/// </summary>
	/// <returns>バックキーを消費するならtrue</returns>
	public override bool DoBack()
	{
		// Offers the back key first to the main game UI, then to the weapon window, and only while
		// the title scene is inactive and the home root is MainGame.
		if( !Scene_Title.Instance.gameObject.activeSelf && Scene_Home.Instance.CurrentRoot == Scene_Home.Root.MainGame )
		{
			if( Singleton<UiMainGame>.Instance.DoBack() )
			{
				return true;
			}
			if( Singleton<Window_WeaponSet>.Instance.DoBack() )
			{
				return true;
			}
		}

		// バックキーを消費しない
		return false;
	}
	#endregion -------------------------------------- Overwrite
}
