/*
 * Drives a home-screen panel with four tabs: normal missions, daily missions, a present box and a
 * cheer/code-entry page. Open shows the panel and requests the present list from the server. Its
 * callback stores the list in present_data, counts what is unclaimed and chooses the first tab to
 * show. Each list tab destroys the scroll view's rows, rebuilds them from mission or present data,
 * and resizes a backing sprite and collider to fit the rows. OnClickCollectivelyReceive claims
 * every claimable present, event reward and achieved mission at once, sending a server call first
 * when orbs are involved. OnClickCheer either redeems a fixed code from the input field or sends a
 * cheer to the named user.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLib;

/// <summary>
/// Reached from other code through CommonLib.Singleton&lt;Layout_LegionBranch&gt;; tab and button
/// handlers are public so UI events can call them.
/// </summary>
public class Layout_LegionBranch : CommonLib.Singleton<Layout_LegionBranch>
{
	/// <summary>
	/// prefab_mission is cloned for both normal and daily rows (through Mission_Row);
	/// prefab_present is cloned for server presents and event rewards alike (through Present_Row).
	/// </summary>
	public GameObject prefab_mission = null;
	public GameObject prefab_present = null;
	/// <summary>
	/// SetTab shows exactly one of these two roots: the list root for Mission, Daily and Present,
	/// the cheer root for Cheer.
	/// </summary>
	public GameObject obj_layout_list = null;
	public GameObject obj_layout_cheer = null;
	/// <summary>
	/// Both tab arrays are indexed by the RootType ordinal, so element 0 is the Mission tab, 1
	/// Daily, 2 Present and 3 Cheer; their order must match the enum.
	/// </summary>
	public UISprite[] array_sp_tab = null;
	public UILabel[] array_label_tab = null;

	/// <summary>
	/// Every generated row is parented directly under this scroll view; the one child named
	/// "_dummy" survives each list rebuild.
	/// </summary>
	public UIScrollView scroll_view = null;
	/// <summary>
	/// sp_dummy and col_dummy are resized after every list rebuild so their height covers all rows,
	/// giving the scroll view a drag area at least DUMMY_SIZE_HEIGHT tall.
	/// </summary>
	public UISprite sp_dummy = null;
	public BoxCollider col_dummy = null;

	/// <summary>
	/// Its text is the target user name for a cheer and is also compared against the fixed redeem
	/// codes in OnClickCheer.
	/// </summary>
	public UIInput input_name = null;
	public UISprite sp_store_icon;

	/// <summary>
	/// Row n sits at y = LIST_START_Y - n * LIST_OFFSET, so rows 0, 1 and 2 land at 358, 125 and
	/// -108.
	/// </summary>
	private readonly float LIST_START_Y = 358.0f;
	private readonly float LIST_OFFSET = 233.0f;

	/// <summary>
	/// Minimum size of the dummy backing area; it grows only when the rows need more than 1010
	/// units of height.
	/// </summary>
	private readonly float DUMMY_SIZE_WIDTH = 980.0f;
	private readonly float DUMMY_SIZE_HEIGHT = 1010.0f;

	/// <summary>
	/// Played once at the start of Open.
	/// </summary>
	[SerializeField]
	private MotionTweenManager motionTweenManager;

    //================================================================================
    /*
	 * Type
	 */
	//--------------------------------------------------------------------------------
	public enum RootType
	{
		/// <summary>
		/// The ordinals (Mission 0, Daily 1, Present 2, Cheer 3) double as indexes into
		/// array_sp_tab and array_label_tab.
		/// </summary>
		Mission,
		Daily,
		Present,
		Cheer,
	}

    //================================================================================
	/*!
	 * @brief	初期化
	 */
	//--------------------------------------------------------------------------------
    public void Open()
    {
		// Entry point for showing the panel; the present list arrives asynchronously, so the first
		// tab is chosen inside the connect callback and not here.
		motionTweenManager.StartMotion();
		// Every edit to the name field is passed through InputCheck.DelWord and written back, so
		// the field only ever holds the filtered text.
		EventDelegate.Set(this.input_name.onChange, delegate() {
			this.input_name.value = InputCheck.DelWord(this.input_name.value);
		});

		// The Present tab is highlighted at once while the list is still loading; the callback
		// below may switch to another tab.
		root_type = RootType.Present;
		SetTab(root_type);

		// Clears rows left over from a previous visit, keeping only the child named "_dummy".
		foreach (Transform child in scroll_view.transform)
		{
			if (string.Compare(child.name,"_dummy") == 0)
			{
				continue;
			}

			Destroy(child.gameObject);
		}

		// The back button is routed to the home screen for as long as this panel is open.
		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton(true, delegate
		{
			CommonLib.Singleton<Scene_Home>.Instance.OnClickHome();
		});

		// This callback is the only place present_data is assigned, so the present tab and
		// collective receive rely on it having run with success.
		CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
		{
			// On failure only a log line is written; no tab is rebuilt and present_data keeps its
			// previous value.
			if(_data.success == false) { Debug.Log("失敗"); return; }
			present_data = _data.presentData;
			// Presents are keyed by their date; a present counts as unclaimed while PresentReceive
			// has no record of that date.
			int cnt = 0;
			for(int i = 0; i < present_data.present.Count; i++)
			{
				if (SaveDataManager.PresentReceive.IsCheckReceived(present_data.present[i].date) == false)
				{
					cnt++;
				}
			}
			// Pending event rewards are added, so the stored notification count covers both
			// sources; for example 2 unclaimed presents plus 1 event reward stores 3.
			cnt = cnt + EventRewardManager.RewardDataCnt;
			SaveDataManager.temp_present_notify_cnt = cnt;
			// The server's current time is handed to the save data's login-date check.
			CommonLib.Singleton<SaveDataManager>.Instance.CheckLoginDateTime(_data.time.nowDateTime);
			// Tab choice order: presents if any are unclaimed, else daily missions with an
			// achieved reward, else normal missions with an achieved reward, else the cheer page.
			if (cnt <= 0)
			{
				if(GetMissionAchieveCnt_Daily() > 0)
				{
					OnClickDailyMissionTab();
				}
				else if(GetMissionAchieveCnt_Normal() > 0)
				{
					OnClickNormalMissionTab();
				}
				else
				{
					OnClickCheerTab();
				}
			}
			else
			{
				OnClickPresenetTab();
			}
			// Tutorial slot 9 is set to 1 inside the navigator's callback, so the navigator keeps
			// appearing on later opens until it has been closed once.
			if(CommonLib.Singleton<SaveDataManager>.Instance.GetTutorialData(9) <= 0) {
				CommonLib.Singleton<DialogManager>.Instance.OpenNavigator(delegate{
					CommonLib.Singleton<SaveDataManager>.Instance.SetTutorialData(9,1);
				},ExcelData_Navigator.SceneType.TutorialLegionBranch);
			}
		}).CallPresentGetList();
		// The store icon sprite is set by name each time the panel opens.
		sp_store_icon.spriteName = "googleplay";
	}

    //================================================================================
	/*!
	 * @brief	通常ミッション進捗
	 */
	//--------------------------------------------------------------------------------
	public int GetCurrentNumNormalMission(ExcelData_Mission.MissionData _data)
	{
		// Returns progress toward one normal mission from lifetime totals, capped at the mission's
		// target; achieve types not listed in the switch report 0.
		int achieve_num = _data.achieve_num;
		int now_value = 0;
		switch(_data.achieve_type)
		{
		case ExcelData_Mission.AchieveType.LOGIN:				now_value = AchievementManager.TotalData.play_dates; break;
		case ExcelData_Mission.AchieveType.DAMAGE:				now_value = AchievementManager.TotalData.maximum_damage; break;
		case ExcelData_Mission.AchieveType.RETRY:				now_value = AchievementManager.TotalData.retry; break;
		case ExcelData_Mission.AchieveType.LEVEL:				now_value = PlayerManager.BaseStatus.level; break;
		// Dungeon missions are pass/fail: progress is 1 only when the current dungeon index
		// exceeds achieve_num + 1, and the target becomes 1. With achieve_num 3, index 5 gives 1
		// and index 4 gives 0.
		case ExcelData_Mission.AchieveType.DUNGEON_CLEAR:
			now_value = CommonLib.Singleton<SaveDataManager>.Instance.GetCurrentDungeonIdx(true) <= (_data.achieve_num+1)
			　? 0　:　1;
			achieve_num = 1;
			break;
		case ExcelData_Mission.AchieveType.QUEST_CLEAR:			now_value = AchievementManager.TotalData.quest_clear; break;
		case ExcelData_Mission.AchieveType.ENEMY_DEFEAT:		now_value = AchievementManager.TotalData.enemy_defeat; break;
		case ExcelData_Mission.AchieveType.FRIEND_NUM:			now_value = AchievementManager.TotalData.friend_num; break;
		case ExcelData_Mission.AchieveType.COLOSSEUM_TOTAL_NUM:	now_value = AchievementManager.TotalData.colosseum_win + AchievementManager.TotalData.colosseum_lose; break;
		case ExcelData_Mission.AchieveType.MONSTER_SHPERE_TOTAL_NUM: now_value = AchievementManager.TotalData.monster_sphere; break;
		case ExcelData_Mission.AchieveType.DAILY_CLEAR:			now_value = AchievementManager.TotalData.daily_clear; break;
		case ExcelData_Mission.AchieveType.NICKNAME_NUM:		now_value = AchievementManager.GetNicknameCnt(); break;
		case ExcelData_Mission.AchieveType.COLOSSEUM_WIN_NUM:	now_value = AchievementManager.TotalData.colosseum_win; break;
		case ExcelData_Mission.AchieveType.MUNIMUNI_NUM:		now_value = AchievementManager.TotalData.munimuni; break;
		case ExcelData_Mission.AchieveType.BREAK_ORE:			now_value = AchievementManager.TotalData.break_ore; break;
		case ExcelData_Mission.AchieveType.STRENGTH:			now_value = AchievementManager.TotalData.strength; break;
		case ExcelData_Mission.AchieveType.GREETING:			now_value = AchievementManager.TotalData.greeting; break;
		case ExcelData_Mission.AchieveType.CHEER:				now_value = AchievementManager.TotalData.cheer; break;
		}

		// Caps progress at the target, so 7 defeats against a target of 5 returns 5; callers
		// comparing with >= still see the mission as achieved.
		now_value = (now_value <= achieve_num) ? now_value : achieve_num;

		return now_value;
	}

    //================================================================================
	/*!
	 * @brief	デイリーミッション進捗
	 */
	//--------------------------------------------------------------------------------
	public int GetCurrentNumDailyMission(ExcelData_Mission.MissionData _data)
	{
		// Daily counterpart of GetCurrentNumNormalMission, reading from the daily counters in
		// AchievementManager.DailyData.
		int achieve_num = _data.achieve_num;
		int now_value = 0;
		switch(_data.achieve_type)
		{
		case ExcelData_Mission.AchieveType.LOGIN:				now_value = AchievementManager.DailyData.play_dates; break;
		case ExcelData_Mission.AchieveType.DAMAGE:				now_value = AchievementManager.DailyData.maximum_damage; break;
		case ExcelData_Mission.AchieveType.RETRY:				now_value = AchievementManager.DailyData.retry; break;
		// Level, dungeon clear and nickname count have no daily counter here, so a daily mission
		// of these types always reports 0 progress.
		case ExcelData_Mission.AchieveType.LEVEL:				now_value = 0; break;
		case ExcelData_Mission.AchieveType.DUNGEON_CLEAR:		now_value = 0; break;
		case ExcelData_Mission.AchieveType.QUEST_CLEAR:			now_value = AchievementManager.DailyData.quest_clear; break;
		case ExcelData_Mission.AchieveType.ENEMY_DEFEAT:		now_value = AchievementManager.DailyData.enemy_defeat; break;
		case ExcelData_Mission.AchieveType.FRIEND_NUM:			now_value = AchievementManager.DailyData.friend_num; break;
		case ExcelData_Mission.AchieveType.COLOSSEUM_TOTAL_NUM:	now_value = AchievementManager.DailyData.colosseum_win + AchievementManager.DailyData.colosseum_lose; break;
		case ExcelData_Mission.AchieveType.MONSTER_SHPERE_TOTAL_NUM: now_value = AchievementManager.DailyData.monster_sphere; break;
		case ExcelData_Mission.AchieveType.DAILY_CLEAR:			now_value = AchievementManager.DailyData.daily_clear; break;
		case ExcelData_Mission.AchieveType.NICKNAME_NUM:		now_value = 0; break;
		case ExcelData_Mission.AchieveType.COLOSSEUM_WIN_NUM:	now_value = AchievementManager.DailyData.colosseum_win; break;
		case ExcelData_Mission.AchieveType.MUNIMUNI_NUM:		now_value = AchievementManager.DailyData.munimuni; break;
		case ExcelData_Mission.AchieveType.BREAK_ORE:			now_value = AchievementManager.DailyData.break_ore; break;
		case ExcelData_Mission.AchieveType.STRENGTH:			now_value = AchievementManager.DailyData.strength; break;
		case ExcelData_Mission.AchieveType.GREETING:			now_value = AchievementManager.DailyData.greeting; break;
		case ExcelData_Mission.AchieveType.CHEER:				now_value = AchievementManager.DailyData.cheer; break;
		}

		// Same cap as the normal version: the result never exceeds achieve_num.
		now_value = (now_value <= achieve_num) ? now_value : achieve_num;

		return now_value;
	}

    //================================================================================
	/*!
	 * @brief	ミッション達成数
	 */
	//--------------------------------------------------------------------------------
	public int GetMissionAchieveCnt()
	{
		// Counts achieved but unclaimed normal and daily missions; the result equals
		// GetMissionAchieveCnt_Normal() plus GetMissionAchieveCnt_Daily().
		int cnt = 0;
		// mission
		ExcelData_Mission.MissionList cell = DatabaseManager.Misson.cell_list[0];
		// Normal missions are read from the first entry of the mission database's cell_list.
		ExcelData_Mission.MissionData data = null;
		for(int i = 0; i < cell.list_mission_data.Count; i++)
		{
			data = cell.list_mission_data[i];
			// A mission already marked clear has been claimed and is not counted again.
			if(SaveDataManager.MissionData.IsNormalMissionClear(data.id) != false) { continue; }
			// A req_id of -1 means no prerequisite; otherwise the mission stays locked until the
			// prerequisite mission is marked clear.
			if(data.req_id != -1 && SaveDataManager.MissionData.IsNormalMissionClear(data.req_id) == false) { continue; }
			int achieve_num = data.achieve_num;
			// Matches the target of 1 that GetCurrentNumNormalMission uses for dungeon missions,
			// so a passed dungeon check counts as achieved.
			if(data.achieve_type == ExcelData_Mission.AchieveType.DUNGEON_CLEAR) { achieve_num = 1; }
			// 進捗
			bool clear = GetCurrentNumNormalMission(data) >= achieve_num;
			if(clear == false) { continue; }
			cnt++;
		}
		// dairy
		for(int i = 0,max = SaveDataManager.MissionData.list_daily_mission.Count; i < max; i++)
		{
			// Daily missions come as ids from the save data; claimed ids are skipped before the
			// database lookup.
			if(SaveDataManager.MissionData.IsDailyMissionClear(SaveDataManager.MissionData.list_daily_mission[i]) != false) { continue; }
			data = DatabaseManager.Misson.GetDataAtId(SaveDataManager.MissionData.list_daily_mission[i]);
			// 進捗
			bool clear = GetCurrentNumDailyMission(data) >= data.achieve_num;
			if(clear == false) { continue; }
			cnt++;
		}
		return cnt;
	}

    //================================================================================
	/*!
	 * @brief	ミッション達成数
	 */
	//--------------------------------------------------------------------------------
	public int GetMissionAchieveCnt_Normal()
	{
		// Same filtering as the normal half of GetMissionAchieveCnt; Open uses it to decide
		// whether to land on the normal mission tab.
		int cnt = 0;
		// mission
		ExcelData_Mission.MissionList cell = DatabaseManager.Misson.cell_list[0];
		ExcelData_Mission.MissionData data = null;
		for(int i = 0; i < cell.list_mission_data.Count; i++)
		{
			data = cell.list_mission_data[i];
			if(SaveDataManager.MissionData.IsNormalMissionClear(data.id) != false) { continue; }
			if(data.req_id != -1 && SaveDataManager.MissionData.IsNormalMissionClear(data.req_id) == false) { continue; }
			int achieve_num = data.achieve_num;
			if(data.achieve_type == ExcelData_Mission.AchieveType.DUNGEON_CLEAR) { achieve_num = 1; }
			// 進捗
			bool clear = GetCurrentNumNormalMission(data) >= achieve_num;
			if(clear == false) { continue; }
			cnt++;
		}
		return cnt;
	}

    //================================================================================
	/*!
	 * @brief	ミッション達成数
	 */
	//--------------------------------------------------------------------------------
	public int GetMissionAchieveCnt_Daily()
	{
		// Same as the daily half of GetMissionAchieveCnt; Open checks it before the normal count,
		// so daily missions take priority when choosing a tab.
		int cnt = 0;
		ExcelData_Mission.MissionData data = null;
		// dairy
		for(int i = 0,max = SaveDataManager.MissionData.list_daily_mission.Count; i < max; i++)
		{
			if(SaveDataManager.MissionData.IsDailyMissionClear(SaveDataManager.MissionData.list_daily_mission[i]) != false) { continue; }
			data = DatabaseManager.Misson.GetDataAtId(SaveDataManager.MissionData.list_daily_mission[i]);
			// 進捗
			bool clear = GetCurrentNumDailyMission(data) >= data.achieve_num;
			if(clear == false) { continue; }
			cnt++;
		}
		return cnt;
	}

    //================================================================================
	/*!
	 * @brief	通常ミッションタブ
	 */
	//--------------------------------------------------------------------------------
	public void OnClickNormalMissionTab()
	{
		// Rebuilds the normal mission list in two passes over the same filtered missions so
		// achieved ones appear above unfinished ones.
		root_type = RootType.Mission;
		SetTab(root_type);

		// リスト初期化
		foreach (Transform child in scroll_view.transform)
		{
			if (string.Compare(child.name, "_dummy") == 0)
			{
				continue;
			}

			Destroy(child.gameObject);
		}
		// count is shared by both passes, so the second pass keeps placing rows below the last row
		// of the first.
		int count = 0;
		ExcelData_Mission.MissionList cell = DatabaseManager.Misson.cell_list[0];
		ExcelData_Mission.MissionData data = null;
		// First pass: unclaimed, unlocked missions whose progress has reached the target.
		for(int i = 0; i < cell.list_mission_data.Count; i++)
		{
			data = cell.list_mission_data[i];
			// クリア済みだったら飛ばす
			if(SaveDataManager.MissionData.IsNormalMissionClear(data.id) != false) { continue; }
			// 達成条件が存在し、達成条件クリアしてなかったら飛ばす
			if(data.req_id != -1 && SaveDataManager.MissionData.IsNormalMissionClear(data.req_id) == false) { continue; }
			int achieve_num = data.achieve_num;
			if(data.achieve_type == ExcelData_Mission.AchieveType.DUNGEON_CLEAR) { achieve_num = 1; }
			// 進捗
			int cur_num = GetCurrentNumNormalMission(data);
			if(cur_num < achieve_num) { continue; }
			// Each row is created under the scroll view, positioned by its index, then given the
			// mission id and the current tab type.
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_mission);
			Mission_Row row = clone.GetComponent<Mission_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - count * LIST_OFFSET, 0.0f);
			row.SetData(data.id,root_type);
			count++;
			// count is incremented before the call, so the first row waits one LIST_INTERVAL_TIME
			// and each later row one more.
			clone.GetComponent<MotionTween>().StartMotion(count * MotionTween.LIST_INTERVAL_TIME);
		}
		// Second pass: the same filters, but only missions still short of their target.
		for(int i = 0; i < cell.list_mission_data.Count; i++)
		{
			data = cell.list_mission_data[i];
			// クリア済みだったら飛ばす
			if(SaveDataManager.MissionData.IsNormalMissionClear(data.id) != false) { continue; }
			// 達成条件が存在し、達成条件クリアしてなかったら飛ばす
			if(data.req_id != -1 && SaveDataManager.MissionData.IsNormalMissionClear(data.req_id) == false) { continue; }
			int achieve_num = data.achieve_num;
			if(data.achieve_type == ExcelData_Mission.AchieveType.DUNGEON_CLEAR) { achieve_num = 1; }
			// 進捗
			int cur_num = GetCurrentNumNormalMission(data);
			if(cur_num >= achieve_num) { continue; }
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_mission);
			Mission_Row row = clone.GetComponent<Mission_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - count * LIST_OFFSET, 0.0f);
			row.SetData(data.id,root_type);
			count++;
			clone.GetComponent<MotionTween>().StartMotion(count * MotionTween.LIST_INTERVAL_TIME);

		}
		// あまり
		float clip_sz_y = DUMMY_SIZE_HEIGHT <= (Mathf.Abs(LIST_OFFSET) * count) ?
		DUMMY_SIZE_HEIGHT + ((Mathf.Abs(LIST_OFFSET) * count) - DUMMY_SIZE_HEIGHT) : DUMMY_SIZE_HEIGHT;
		// The height computed above is the larger of DUMMY_SIZE_HEIGHT and count * LIST_OFFSET: 3
		// rows need 699, so it stays 1010; 6 rows give 1398.
		sp_dummy.SetRect(0.0f,0.0f,DUMMY_SIZE_WIDTH, clip_sz_y);
		sp_dummy.transform.SetLocalPositionX(-50.0f);
		// Moves the grown sprite down by half its extra height so its top edge stays fixed; for
		// 1398 that is -(1398 - 1010) / 2 = -194.
		sp_dummy.transform.SetLocalPositionY(-((clip_sz_y - DUMMY_SIZE_HEIGHT) / 2));
		col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH , clip_sz_y);
		// Resets the scroll view's position now that the rows and drag area have changed.
		scroll_view.ResetPosition();
	}

    //================================================================================
	/*!
	 * @brief	デイリーミッションタブクリック
	 */
	//--------------------------------------------------------------------------------
	public void OnClickDailyMissionTab()
	{
		// Rebuilds the daily list in three passes over the saved daily mission ids: achieved but
		// unclaimed, then unfinished, then already claimed.
		root_type = RootType.Daily;
		SetTab(root_type);

		// リスト初期化
		foreach (Transform child in scroll_view.transform)
		{
			if (string.Compare(child.name, "_dummy") == 0)
			{
				continue;
			}

			Destroy(child.gameObject);
		}
		// count is the total number of daily ids; each id passes exactly one of the three filters
		// below, so it also equals the number of rows added.
		int count = SaveDataManager.MissionData.list_daily_mission.Count;
		int add_num = 0;
		ExcelData_Mission.MissionData data = null;
		// Pass one: unclaimed daily missions that have reached their target.
		for(int i = 0; i < count; i++)
		{
			data = DatabaseManager.Misson.GetDataAtId(SaveDataManager.MissionData.list_daily_mission[i]);
			// クリア済みだったら飛ばす
			if(SaveDataManager.MissionData.IsDailyMissionClear(SaveDataManager.MissionData.list_daily_mission[i]) != false) { continue; }
			// 進捗
			int cur_num = GetCurrentNumDailyMission(data);
			if(cur_num < data.achieve_num) { continue; }
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_mission);
			Mission_Row row = clone.GetComponent<Mission_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - add_num * LIST_OFFSET, 0.0f);
			row.SetData(SaveDataManager.MissionData.list_daily_mission[i],root_type);
			add_num++;
			Debug.Log("a_plus:");
			clone.GetComponent<MotionTween>().StartMotion(add_num * MotionTween.LIST_INTERVAL_TIME);
		}
		// Pass two: unclaimed daily missions still below their target.
		for(int i = 0; i < count; i++)
		{
			data = DatabaseManager.Misson.GetDataAtId(SaveDataManager.MissionData.list_daily_mission[i]);
			// クリア済みだったら飛ばす
			if(SaveDataManager.MissionData.IsDailyMissionClear(SaveDataManager.MissionData.list_daily_mission[i]) != false) { continue; }
			// 進捗
			int cur_num = GetCurrentNumDailyMission(data);
			if(cur_num >= data.achieve_num) { continue; }
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_mission);
			Mission_Row row = clone.GetComponent<Mission_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - add_num * LIST_OFFSET, 0.0f);
			row.SetData(SaveDataManager.MissionData.list_daily_mission[i],root_type);
			add_num++;
			clone.GetComponent<MotionTween>().StartMotion(add_num * MotionTween.LIST_INTERVAL_TIME);
		}
		// Pass three: daily missions already claimed, placed at the bottom of the list.
		for(int i = 0; i < count; i++)
		{
			data = DatabaseManager.Misson.GetDataAtId(SaveDataManager.MissionData.list_daily_mission[i]);
			// クリアしたか
			if(SaveDataManager.MissionData.IsDailyMissionClear(SaveDataManager.MissionData.list_daily_mission[i]) == false) { continue; }
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_mission);
			Mission_Row row = clone.GetComponent<Mission_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - add_num * LIST_OFFSET, 0.0f);
			row.SetData(SaveDataManager.MissionData.list_daily_mission[i],root_type);
			add_num++;
			clone.GetComponent<MotionTween>().StartMotion(add_num * MotionTween.LIST_INTERVAL_TIME);
		}
		// あまり
		float clip_sz_y = DUMMY_SIZE_HEIGHT <= (Mathf.Abs(LIST_OFFSET) * count) ?
		DUMMY_SIZE_HEIGHT + ((Mathf.Abs(LIST_OFFSET) * count) - DUMMY_SIZE_HEIGHT) : DUMMY_SIZE_HEIGHT;
		// Sized from count, the total number of daily ids, which matches the rows placed above.
		sp_dummy.SetRect(0.0f,0.0f,DUMMY_SIZE_WIDTH, clip_sz_y);
		sp_dummy.transform.SetLocalPositionX(-50.0f);
		sp_dummy.transform.SetLocalPositionY(-((clip_sz_y - DUMMY_SIZE_HEIGHT) / 2));
		col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH , clip_sz_y);
		scroll_view.ResetPosition();
	}

    //================================================================================
	/*!
	 * @brief	プレゼントタブクリック
	 */
	//--------------------------------------------------------------------------------
	public void OnClickPresenetTab()
	{
		// Rebuilds the present list: unclaimed server presents first, then every pending event
		// reward.
		root_type = RootType.Present;
		SetTab(root_type);

		// リスト初期化
		foreach (Transform child in scroll_view.transform)
		{
			if (string.Compare(child.name, "_dummy") == 0)
			{
				continue;
			}

			Destroy(child.gameObject);
		}
		// count positions rows across both loops, so event rewards continue below the presents.
		int count = 0;
		// Reads present_data, which is set only by Open's connect callback; presents whose date is
		// already recorded as received are skipped.
		for(int i = 0; i < present_data.present.Count; i++)
		{
			if(SaveDataManager.PresentReceive.IsCheckReceived(present_data.present[i].date) != false) { continue; }
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_present);
			Present_Row row = clone.GetComponent<Present_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - count * LIST_OFFSET, 0.0f);
			// Each row receives the present's message, item code, quantity and date; the date also
			// identifies the present when it is claimed.
			row.SetData(present_data.present[i].message,present_data.present[i].code,present_data.present[i].number,present_data.present[i].date);
			count++;
			// The animation delay uses the loop index i rather than count, so the first row starts
			// with no delay.
			clone.GetComponent<MotionTween>().StartMotion(i * MotionTween.LIST_INTERVAL_TIME);
		}
		// Event rewards are listed without any received check; they stay pending until collective
		// receive removes them.
		for(int i = 0; i < EventRewardManager.GetRewardDataList().Count; i++)
		{
			GameObject clone = NGUITools.AddChild(scroll_view.gameObject, prefab_present);
			Present_Row row = clone.GetComponent<Present_Row>();
			clone.transform.SetLocalPosition(0.0f, LIST_START_Y - count * LIST_OFFSET, 0.0f);
			EventRewardManager.tag_RewardData data = EventRewardManager.GetRewardDataList()[i];
			row.SetData(data.title,data.item_id,data.num,data.time);
			count++;
			// i starts again from 0 in this loop, so the event reward rows restart the animation
			// stagger from zero.
			clone.GetComponent<MotionTween>().StartMotion(i * MotionTween.LIST_INTERVAL_TIME);
		}
		// あまり
		float clip_sz_y = DUMMY_SIZE_HEIGHT <= (Mathf.Abs(LIST_OFFSET) * count) ?
		DUMMY_SIZE_HEIGHT + ((Mathf.Abs(LIST_OFFSET) * count) - DUMMY_SIZE_HEIGHT) : DUMMY_SIZE_HEIGHT;
		// Same height rule as the mission tabs, using the combined row count of presents and event
		// rewards.
		sp_dummy.SetRect(0.0f,0.0f,DUMMY_SIZE_WIDTH, clip_sz_y);
		sp_dummy.transform.SetLocalPositionX(-50.0f);
		sp_dummy.transform.SetLocalPositionY(-((clip_sz_y - DUMMY_SIZE_HEIGHT) / 2));
		col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH , clip_sz_y);
		scroll_view.ResetPosition();
	}

    //================================================================================
	/*!
	 * @brief	チアータブ
	 */
	//--------------------------------------------------------------------------------
	public void OnClickCheerTab()
	{
		// The cheer page has no generated rows; switching only toggles layouts and tab highlights
		// through SetTab.
		root_type = RootType.Cheer;
		SetTab(root_type);
	}

    //================================================================================
	/*!
	 * @brief	応援クリック
	 */
	//--------------------------------------------------------------------------------
	public void OnClickCheer()
	{
		// 今日応援した回数取得
		if(CommonLib.Singleton<NiftyNetwork>.instance.GetCheerNum() >= 3) {
			// Cheering is refused without a server call once GetCheerNum reports 3 or more.
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.CHEER_MAX_OVER
				,delegate{}
				,null
				,null
				);
			return;
		}
		// シリアルチェック
		if(SystemCalc.CheckMatch(this.input_name.label.text, "gLxAG8") != false && CommonLib.Singleton<SaveDataManager>.Instance.IsCheckInpuptSerial("gLxAG8") == false) {
			// Each code branch runs only when the input matches the code and that code has not
			// been recorded as entered; the matched branch returns without sending a cheer.
			CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);
			// CallSetOrb sends the already increased total (current Orb + 900) to the server; the
			// local balance changes only in the success callback.
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
			{
				if(_data.success == false) 
				{
					// A failed call sends the player back to the title scene with nothing granted
					// and the code not recorded.
					CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
					return;
				}
				// After success this code grants 900 orbs and releases the nickname tied to
				// AchieveType.BETA_PLAY.
				SaveDataManager.Orb += 900;
				ExcelData_Nickname.NicknameData nicknameData = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.BETA_PLAY);
				CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nicknameData.OrignName);
				AchievementManager.CalcNickname();
				// Both the first and second codes are recorded, so entering this one also blocks
				// later use of the second.
				CommonLib.Singleton<SaveDataManager>.Instance.AddInputSerial("gLxAG8");
				CommonLib.Singleton<SaveDataManager>.Instance.AddInputSerial("u6KKUE");
				CommonLib.Singleton<SaveDataManager>.Instance.Save();
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.REWARD_BETA_PLAY_MESSAGE.Replace("<nickname>", nicknameData.Name)
				,delegate{}
				,null
				,null
				);
			}).CallSetOrb((SaveDataManager.Orb + 900));
			return;
		}
		if(SystemCalc.CheckMatch(this.input_name.label.text, "u6KKUE") != false && CommonLib.Singleton<SaveDataManager>.Instance.IsCheckInpuptSerial("u6KKUE") == false) {
			// The second code's branch follows the same server-first pattern, sending Orb + 2000
			// before granting anything locally.
			CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
			{
				if(_data.success == false)
				{
					CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
					return;
				}
				ExcelData_Nickname.NicknameData nicknameData1 = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.BETA_PLAY);
				CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nicknameData1.OrignName);
				ExcelData_Nickname.NicknameData nicknameData2 = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.BETA_CLEAR);
				CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nicknameData2.OrignName);
				// After success it releases two nicknames, BETA_PLAY and BETA_CLEAR, and adds 2000
				// orbs; it then records both codes just as the first branch does.
				SaveDataManager.Orb += 2000;
				AchievementManager.CalcNickname();
				CommonLib.Singleton<SaveDataManager>.Instance.AddInputSerial("gLxAG8");
				CommonLib.Singleton<SaveDataManager>.Instance.AddInputSerial("u6KKUE");
				CommonLib.Singleton<SaveDataManager>.Instance.Save();
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.REWARD_BETA_CLEAR_MESSAGE.Replace("<nickname1>", nicknameData1.Name).Replace("<nickname2>", nicknameData2.Name)
				,delegate{}
				,null
				,null
				);
			}).CallSetOrb((SaveDataManager.Orb + 2000));
			return;
		}
		// The third code grants 1000 orbs and records only itself.
		if(SystemCalc.CheckMatch(this.input_name.label.text, "WgCU4P") != false && CommonLib.Singleton<SaveDataManager>.Instance.IsCheckInpuptSerial("WgCU4P") == false) {
			CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
			{
				if(_data.success == false)
				{
					CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
					return;
				}
				SaveDataManager.Orb += 1000;
				AchievementManager.CalcNickname();
				CommonLib.Singleton<SaveDataManager>.Instance.AddInputSerial("WgCU4P");
				CommonLib.Singleton<SaveDataManager>.Instance.Save();
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.REWARD_RESERVATION_MESSAGE
				,delegate{}
				,null
				,null
				);
			}).CallSetOrb((SaveDataManager.Orb + 1000));
			return;
		}
		// The fourth code grants 500 orbs plus two separate additions of item id 8001, recording
		// only itself.
		if(SystemCalc.CheckMatch(this.input_name.label.text, "DropEraser") != false && CommonLib.Singleton<SaveDataManager>.Instance.IsCheckInpuptSerial("DropEraser") == false) {
			CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
			{
				if(_data.success == false)
				{
					CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
					return;
				}
				SaveDataManager.Orb += 500;
				ItemManager.Add(8001);
				ItemManager.Add(8001);
				CommonLib.Singleton<SaveDataManager>.Instance.AddInputSerial("DropEraser");
				CommonLib.Singleton<SaveDataManager>.Instance.Save();
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.REWARD_COLLABO_DROP_ERASER
				,delegate{}
				,null
				,null
				);
			}).CallSetOrb((SaveDataManager.Orb + 500));
			return;
		}

		// No code matched, so the input is sent as the target user name for a cheer.
		CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
		{
			// A failed call reruns Open, which rebuilds the panel and may switch away from the
			// cheer tab.
			if(_data.success == false) { Open(); return; }
			// The server's error flags are checked in order (own name, already cheered, not
			// found); the first one set shows its message and stops.
			if(_data.cheer.errorMyUserName != false) 
			{
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.CHEER_ERROR_MY_USER_ID
				,delegate{}
				,null
				,null
				);
				return; }
			if(_data.cheer.errorAlready != false)
			{
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.CHEER_ERROR_ALREADY
				,delegate{}
				,null
				,null
				);
				return;
			}
			if(_data.cheer.errorNotFound != false)
			{
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close
				,StringTable.CHEER_ERROR_NOTFOUND
				,delegate{}
				,null
				,null
				);
				return;
			}
			// A successful cheer adds 100 Fp and one Cheer achievement point.
			SaveDataManager.Fp += 100;
			// The message substitutes the typed name for <name> and the literal 100 for <price>,
			// matching the Fp just granted.
			string name = StringTable.CHEER_SUCCESS.Replace("<name>", this.input_name.value);
			name = name.Replace("<price>", (string.Empty + 100));
			AchievementManager.AddAchievementData(AchievementManager.Type.Cheer,1);
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
			DialogCommonMessage.Type.Simple_Close
			,name
			,delegate{}
			,null
			,null
			);
		}).CallCheer(this.input_name.value);
	}

    //================================================================================
	/*!
	 * @brief	レビューを書いて報酬ボタン押したら
	 */
	//--------------------------------------------------------------------------------
	public void OnClickReviewButton()
	{
		// Opens the Android store page held in StringTable.MARKET_URL_ANDROID.
		Application.OpenURL(StringTable.MARKET_URL_ANDROID);
	}

    //================================================================================
	/*!
	 * @brief	LINEボタン押されたら
	 */
	//--------------------------------------------------------------------------------
	public void OnClickLineButton()
	{
		// Builds a share message from a fixed title line, the player's name and
		// StringTable.SHARE_URL_ANDROID, joined with the platform newline.
		string text = string.Empty;
		text = "【お手軽RPG】クラスターバトル" + System.Environment.NewLine + "【" +  PlayerManager.Name + "】でプレイ中!" + System.Environment.NewLine + "一緒に冒険に出かけよう!!" + System.Environment.NewLine + System.Environment.NewLine + "アプリURL : " + StringTable.SHARE_URL_ANDROID;
		// The text is URL-escaped as UTF-8 and appended as the query string of LINE's text message
		// address.
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(text, System.Text.Encoding.UTF8));
	}

    //================================================================================
	/*!
	 * @brief	Twitterボタン押されたら
	 */
	//--------------------------------------------------------------------------------
	public void OnClickTwitterButton()
	{
		string text = string.Empty;
                text = "【お手軽RPG】クラスターバトル" + System.Environment.NewLine + "【" +  PlayerManager.Name + "】でプレイ中!" + System.Environment.NewLine + "一緒に冒険に出かけよう!!" + System.Environment.NewLine + System.Environment.NewLine + "アプリURL : " + StringTable.SHARE_URL_ANDROID;
		// Posts the same text that the LINE button builds; both extra arguments are empty strings.
		Twitter.Post(text,string.Empty,string.Empty);
	}

    //================================================================================
	/*!
	 * @brief	一括受け取り
	 */
	//--------------------------------------------------------------------------------
	public void OnClickCollectivelyReceive()
	{
		// 受け取った数取得
		int num = 0;
		// Totals orb, gold and item ids from every claimable source, then checks inventory slots
		// before granting anything.
		int orb = 0;
		int gold = 0;
		List<int> list_item = new List<int>();
		List<int> list_noraml_mission_id = new List<int>();
		List<int> list_daily_mission_id = new List<int>();
		// Only presents whose date is not yet recorded as received are totalled.
		for(int i = 0; i < present_data.present.Count; i++)
		{
			if(SaveDataManager.PresentReceive.IsCheckReceived(present_data.present[i].date) != false) { continue; }
			switch(present_data.present[i].code)
			{
			// Code 20000 adds to orb, 20001 adds to gold, and any other code is treated as an item
			// id added once per unit; 3 of an item gives three entries.
			case 20000: orb += present_data.present[i].number; break;
			case 20001: gold += present_data.present[i].number; break;
			default:
			for(int j = 0; j < present_data.present[i].number; j++)
			{
				list_item.Add(present_data.present[i].code);
			}
			break;
			}
			num++;
		}
		// num is incremented in the loop header, so each event reward counts once toward num.
		for(int i = 0; i < EventRewardManager.GetRewardDataList().Count; i++, num++)
		{
			EventRewardManager.tag_RewardData data = EventRewardManager.GetRewardDataList()[i];
			switch(data.item_id)
			{
			case 20000: orb += data.num; break;
			case 20001: gold += data.num; break;
			default:
			for(int j = 0; j < data.num; j++)
			{
				list_item.Add(data.item_id);
			}
			break;
			}
		}
		// mission
		ExcelData_Mission.MissionList cell = DatabaseManager.Misson.cell_list[0];
		ExcelData_Mission.MissionData data_n = null;
		// Normal missions are claimed with the same filters the normal mission tab uses.
		for(int i = 0; i < cell.list_mission_data.Count; i++)
		{
			data_n = cell.list_mission_data[i];
			// クリア済みだったら飛ばす
			if(SaveDataManager.MissionData.IsNormalMissionClear(data_n.id) != false) { continue; }
			// 達成条件が存在し、達成条件クリアしてなかったら飛ばす
			if(data_n.req_id != -1 && SaveDataManager.MissionData.IsNormalMissionClear(data_n.req_id) == false) { continue; }
			int achieve_num = data_n.achieve_num;
			if(data_n.achieve_type == ExcelData_Mission.AchieveType.DUNGEON_CLEAR) { achieve_num = 1; }
			// 進捗
			int cur_num = GetCurrentNumNormalMission(data_n);
			if(cur_num < achieve_num) { continue; }
			switch(data_n.item_id)
			{
			case 20000: orb += data_n.item_num; break;
			case 20001: gold += data_n.item_num; break;
			default:
			for(int j = 0; j < data_n.item_num; j++)
			{
				list_item.Add(data_n.item_id);
			}
			break;
			}
			list_noraml_mission_id.Add(data_n.id);
			// Marking the mission clear inside the loop lets missions that require it pass the
			// req_id check on later iterations.
			SaveDataManager.MissionData.AddNormalMission(data_n.id);
			// Sets i back to 0 after each claim; the loop increment then resumes the scan from
			// index 1, so earlier missions unlocked by this claim are checked again.
			i = 0;
			num++;
		}
		// dairy
		for(int i = 0,max = SaveDataManager.MissionData.list_daily_mission.Count; i < max; i++)
		{
			// Daily missions that are unclaimed and have reached their target are claimed here.
			if(SaveDataManager.MissionData.IsDailyMissionClear(SaveDataManager.MissionData.list_daily_mission[i]) != false) { continue; }
			data_n = DatabaseManager.Misson.GetDataAtId(SaveDataManager.MissionData.list_daily_mission[i]);
			// 進捗
			int cur_num = GetCurrentNumDailyMission(data_n);
			if(cur_num < data_n.achieve_num) { continue; }
			switch(data_n.item_id)
			{
			case 20000: orb += data_n.item_num; break;
			case 20001: gold += data_n.item_num; break;
			default:
			for(int j = 0; j < data_n.item_num; j++)
			{
				list_item.Add(data_n.item_id);
			}
			break;
			}
			list_daily_mission_id.Add(data_n.id);
			// Daily missions are marked claimed right away too; the branches below undo or restore
			// these marks as needed.
			SaveDataManager.MissionData.AddDailyMission(data_n.id);
			num++;
		}
		// num counts claimed presents, event rewards and missions; when it is 0 only a caution
		// message is shown.
		if(num > 0)
		{
			// アイテム枠に入るか
			int item_cnt = 0;
			int consume_cnt = 0;
			// Items whose category is CONSUME count toward consume slots; every other category
			// counts toward equip slots.
			for(int i = 0; i < list_item.Count; i++)
			{
				if(DatabaseManager.Item.GetItemDataAtId(list_item[i]).category == ExcelData_Item.Category.CONSUME)
				{
					consume_cnt++;
				}
				else
				{
					item_cnt++;
				}
			}
			// Blocks the whole claim when equip items are pending and the current equip slot count
			// already exceeds its maximum.
			if(item_cnt > 0 && SaveDataManager.ItemEquipSlotCurrent > SaveDataManager.ItemEquipSlotMax)
			{
				// Reverses the clear marks made above, so the missions stay claimable; presents
				// and event rewards are still untouched at this point.
				for(int i = 0; i < list_noraml_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.SubNormalMission(list_noraml_mission_id[i]);
				}
				for(int i = 0; i < list_daily_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.SubDailyMission(list_daily_mission_id[i]);
				}
				// The slot dialog's two extra callbacks open the shop and the item screen.
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Slot_Select
				,StringTable.SHOTAGE_ITEM_EQUIP_SLOT
				,delegate{}
				,delegate()
				{
					CommonLib.Singleton<Scene_Home>.Instance.OnClickShop();
				},delegate()
				{
					CommonLib.Singleton<Scene_Home>.Instance.OnClickItem();
				}
				);
				return;
			}
			// Same block for consumable items, using the consume slot counts.
			if(consume_cnt > 0 && SaveDataManager.ItemConsumeSlotCurrent > SaveDataManager.ItemConsumeSlotMax)
			{
				for(int i = 0; i < list_noraml_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.SubNormalMission(list_noraml_mission_id[i]);
				}
				for(int i = 0; i < list_daily_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.SubDailyMission(list_daily_mission_id[i]);
				}
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Slot_Select
				,StringTable.SHOTAGE_ITEM_CONSUME_SLOT
				,delegate{}
				,delegate()
				{
					CommonLib.Singleton<Scene_Home>.Instance.OnClickShop();
				},delegate()
				{
					CommonLib.Singleton<Scene_Home>.Instance.OnClickItem();
				}
				);
				return;
			}
			// Collects one display line per reward for the summary dialog.
			List<string> list_str = new List<string>();
			// Whenever orbs are included, the grant goes through a server call; gold-only and
			// item-only claims are applied locally in the else branch.
			if(orb > 0)
			{
				// Mission marks are removed before the network call and added back only in the
				// success callback, so a failed call leaves them claimable.
				for(int i = 0; i < list_noraml_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.SubNormalMission(list_noraml_mission_id[i]);
				}
				for(int i = 0; i < list_daily_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.SubDailyMission(list_daily_mission_id[i]);
				}
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);
				// CallSetOrb sends the new orb total; everything below runs only once the server
				// answers.
				CommonLib.Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
				{
					// On failure the title scene loads with nothing granted.
					if(_data.success == false) 
					{
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}
					if(orb > 0)
					{
						SaveDataManager.Orb += orb;
						list_str.Add(StringTable.LAYOUT_LEGION_BRANCH_COLLECT_ORB.Replace("<cnt>", orb.ToString()));
					}
					if(gold > 0)
					{
						SaveDataManager.Gold += gold;
						list_str.Add(StringTable.LAYOUT_LEGION_BRANCH_COLLECT_GOLD.Replace("<cnt>", gold.ToString()));
					}

					for(int i = 0; i < list_item.Count; i++)
					{
						ItemManager.Add(list_item[i]);
						list_str.Add(DatabaseManager.Item.GetItemDataAtId(list_item[i]).name);
					}
					// Restores the mission clear marks that were removed before the call.
					for(int i = 0; i < list_noraml_mission_id.Count; i++)
					{
						SaveDataManager.MissionData.AddNormalMission(list_noraml_mission_id[i]);
					}
					for(int i = 0; i < list_daily_mission_id.Count; i++)
					{
						SaveDataManager.MissionData.AddDailyMission(list_daily_mission_id[i]);
					}
					// Records every unclaimed present date as received, matching the presents
					// totalled above.
					for(int i = 0; i < present_data.present.Count; i++)
					{
						if(SaveDataManager.PresentReceive.IsCheckReceived(present_data.present[i].date) != false) { continue; }
						SaveDataManager.PresentReceive.Add(present_data.present[i].date);
					}
					// All event reward times are copied into an array before any is removed, so
					// the removals run over a fixed set of keys.
					string[] al_time = new string[EventRewardManager.GetRewardDataList().Count];
					for(int i = 0; i < EventRewardManager.GetRewardDataList().Count; i++)
					{
						al_time[i] = EventRewardManager.GetRewardDataList()[i].time;

					}
					for(int i = 0; i < al_time.Length; i++)
					{
						EventRewardManager.RemoveRewardData(al_time[i]);
					}
					// Everything pending has been claimed, so the notification count is set to 0.
					SaveDataManager.temp_present_notify_cnt = 0;
					// Refreshes the current list tab; the cheer tab has no list and is left as it
					// is.
					switch(root_type)
					{
					case RootType.Mission: OnClickNormalMissionTab(); break;
					case RootType.Daily: OnClickDailyMissionTab(); break;
					case RootType.Present: OnClickPresenetTab(); break;
					}
					CommonLib.Singleton<SaveDataManager>.Instance.Save();

					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);

					// The summary dialog opens only after COMMON_DIALOG_SPPED has elapsed, once
					// the connecting dialog has closed.
					TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED,delegate()
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCollectivelyReceive(delegate{},list_str);
					});

				}).CallSetOrb((SaveDataManager.Orb + orb));

			}
			else
			{
				// Without orbs there is no server call: gold and items are granted immediately and
				// mission marks are set again.
				if(gold > 0)
				{
					SaveDataManager.Gold += gold;
					list_str.Add(StringTable.LAYOUT_LEGION_BRANCH_COLLECT_GOLD.Replace("<cnt>", gold.ToString()));
				}
				for(int i = 0; i < list_item.Count; i++)
				{
					ItemManager.Add(list_item[i]);
					list_str.Add(DatabaseManager.Item.GetItemDataAtId(list_item[i]).name);
				}
				for(int i = 0; i < list_noraml_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.AddNormalMission(list_noraml_mission_id[i]);
				}
				for(int i = 0; i < list_daily_mission_id.Count; i++)
				{
					SaveDataManager.MissionData.AddDailyMission(list_daily_mission_id[i]);
				}
				for(int i = 0; i < present_data.present.Count; i++)
				{
					if(SaveDataManager.PresentReceive.IsCheckReceived(present_data.present[i].date) != false) { continue; }
					SaveDataManager.PresentReceive.Add(present_data.present[i].date);
				}
				string[] al_time = new string[EventRewardManager.GetRewardDataList().Count];
				for(int i = 0; i < EventRewardManager.GetRewardDataList().Count; i++)
				{
					al_time[i] = EventRewardManager.GetRewardDataList()[i].time;
				}
				for(int i = 0; i < al_time.Length; i++)
				{
					EventRewardManager.RemoveRewardData(al_time[i]);
				}
				SaveDataManager.temp_present_notify_cnt = 0;
				// Here the save happens before the tab refresh, and the summary dialog opens
				// without a delay.
				CommonLib.Singleton<SaveDataManager>.Instance.Save();
				switch(root_type)
				{
				case RootType.Mission: OnClickNormalMissionTab(); break;
				case RootType.Daily: OnClickDailyMissionTab(); break;
				case RootType.Present: OnClickPresenetTab(); break;
				}
				CommonLib.Singleton<DialogManager>.Instance.OpenCollectivelyReceive(delegate{},list_str);
			}
			
		}
		else
		{
			// Shown when nothing is claimable.
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
			DialogCommonMessage.Type.Simple_Close
			,StringTable.LAYOUT_LEGION_BRANCH_COLLECT_CATION
			,delegate{}
			,null
			,null
			);
		}
	}

    //================================================================================
	/*!
	 * @brief	タブをセット
	 */
	//--------------------------------------------------------------------------------
	private void SetTab(RootType _type)
	{
		// Stores the tab type, recolours the tab sprites and labels by comparing each index with
		// the enum ordinal, and switches the visible layout.
		root_type = _type;
		for(int i = 0; i < array_sp_tab.Length; i++)
		{
			// The selected tab uses "tab_02" and white text; every other tab uses "tab_01" and
			// ColorTable.TabDisable.
			array_sp_tab[i].spriteName = i == (int)root_type ? "tab_02" : "tab_01";
		}
		for(int i = 0; i < array_label_tab.Length; i++)
		{
			array_label_tab[i].color = i == (int)root_type ? Color.white : ColorTable.TabDisable;
		}
		// The three list tabs share one list layout and differ only in the rows they build; Cheer
		// shows its own layout.
		switch(_type)
		{
		case RootType.Mission:
		case RootType.Daily:
		case RootType.Present:
            obj_layout_list.SetActive(true);
			obj_layout_cheer.SetActive(false);
			break;
		case RootType.Cheer:
            obj_layout_list.SetActive(false);
			obj_layout_cheer.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Current tab; collective receive reads it to know which list to rebuild after claiming.
	/// </summary>
	private RootType root_type = RootType.Mission;

	/// <summary>
	/// Server present list from Open's callback; it stays null until the first successful fetch.
	/// </summary>
	private NiftyNetwork.ReturnData.PresentData present_data;
}
