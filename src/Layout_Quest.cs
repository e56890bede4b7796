/*
 * Runs the quest selection screen as a chain of lists: dungeons (normal or event), then the areas
 * of the chosen dungeon, then party candidates fetched from the server, then a confirmation panel,
 * and finally the quest launch. Open builds the dungeon rows and OnClickDungeon the area rows.
 * OnClickArea gates entry and calls CallFindParty, whose reply lands in CallBackData to build
 * friend rows. OnClickFriend shows the confirmation, and OnClickQuestStart calls CallTogether
 * before StartQuest hands off to MainGameManager. These steps share type_dungeon, excel_data,
 * select_dungeon_id, select_area_id, select_area_list, current_date and row_select, so each one
 * relies on the one before it having set them. The class also keeps a daily drop boost and daily
 * random open times in PlayerPrefs, which IsEntryCheck and IsMondataRateUp read.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLib;


/// <summary>
/// Reached as a singleton; the static Select_Dungeon_Id and Select_Area_Id properties read the
/// current selection through that instance.
/// </summary>
public class Layout_Quest : Singleton<Layout_Quest>
{
    // リスト配置
    private const float LIST_START_X = 0f;
    /// <summary>
    /// Dungeon and area rows are placed at LIST_START_Y plus a row index times LIST_OFFSET_Y; for
    /// example index 2 lands at 460 + 2 * -206 = 48.
    /// </summary>
    private const float LIST_START_Y = 460f;
    private const float LIST_OFFSET_Y = -206f;
    /// <summary>
    /// Spacing for the event-style rows in the event list, which are counted separately by item_gap
    /// in Open.
    /// </summary>
    private const float LIST_EVENT_OFFSET_Y = -350f;
    /// <summary>
    /// Friend row i is placed at 430 + i * -240, so the third row (i = 2) sits at -50.
    /// </summary>
    private const float LIST_START_FRIEND_Y = 430f;
    private const float LIST_OFFSET_FRIEND_Y = -240f;
    // ダミーのサイズ
    private const float DUMMY_SIZE_WIDTH = 950f;
    /// <summary>
    /// Minimum height of the scroll background sprite and its collider; when rows take more room,
    /// the height grows to the rows' total.
    /// </summary>
    private const float DUMMY_SIZE_HEIGHT = 1120f;
    /// <summary>
    /// Minimum background height for the event scroll view, used in place of DUMMY_SIZE_HEIGHT
    /// there.
    /// </summary>
    private const float DUMMY_SIZE_EVENT_HEIGHT = 800f;

    // debug
    [Header("--- DEBUG ------------")]
    [SerializeField, Header("全ダンジョン進入可能")]
    public bool is_debug_entry;
    [Header("----------------------")]

    // prefab
    public GameObject prefab_dungeon_row;            // prefab ダンジョン用リスト (通常)
    public GameObject prefab_event_dungeon_row;      // prefab ダンジョン用リスト (イベント)
    public GameObject prefab_area_row;               // prefab エリア用リスト
    public GameObject prefab_friend_row;             // prefab フレンド用リスト

    // UIScrollView
    public UIScrollView scroll_view;
    // UIPanel
    public GameObject Root_list;
    // 01_Root_list_normal/Label_caption
    public UILabel label_caption;
    // 01_Root_list_normal/sp_dummy
    public UISprite sp_dummy;
    // 01_Root_list_normal/sp_dummy
    public BoxCollider col_dummy;

    // 01_Root_list_event/01_Root_switch_normal
    public GameObject root_switch_normal;
    // 01_Root_list_event/02_Root_switch_event
    public GameObject root_switch_event;

    // 01_Root_list_event
    public GameObject obj_event_root;
    // 01_Root_list_event/ScrollView_event
    public UIScrollView scroll_view_event;
    // 01_Root_list_event/sp_dummy_event
    public UISprite sp_dummy_event;
    // Panel_02_01_Root_list/ScrollView/sp_dummy
    public BoxCollider col_dummy_event;
    // 01_Root_list_event
    public BannerScrollQuest banner_scroll;

    // layout
    public Layout_QuestConfirm layout_confirm;                // ダンジョン確認画面


    //--------------------------------------- ローカル変数（呼出参照用）---------------------------------------

    // ダンジョンタイプ
    DungeonType type_dungeon;
    // レイアウトタイプ
    LayoutType type_layout;

    // 選択中ダンジョンインデックス
    int select_dungeon_id;
    /// <summary>
    /// Set by OnClickDungeon; for event dungeons StartQuest may overwrite it with the result of
    /// CheckIsRandomDungeon just before the game starts.
    /// </summary>
    public static int Select_Dungeon_Id
    {
        get
        {
            return Singleton<Layout_Quest>.instance.select_dungeon_id;
        }
    }

    // 選択中エリアインデックス
    int select_area_id;
    /// <summary>
    /// Set by OnClickArea to the index of the tapped area inside the selected dungeon's area list.
    /// </summary>
    public static int Select_Area_Id
    {
        get
        {
            return Singleton<Layout_Quest>.instance.select_area_id;
        }
    }

    

    // 協力プレイ抽出結果
    List<NiftyNetwork.ReturnData.UserData> party_data;

    // DungeonArea Excel
    ExcelData_DungeonArea excel_data;

    // 現在のデータ
    System.DateTime current_date_time;
    /// <summary>
    /// These are refreshed in the event branch of Open and on every IsEntryCheck call. OnClickArea
    /// and OnClickQuestStart compare current_date with the clock to catch a date change after the
    /// list was built.
    /// </summary>
    int current_week;
    int current_hour;
    string current_date;

    // 確認画面で選択中のフレンド
    Quest_Friend_Row row_select;

    // モーション格納用
    List<MotionTween> ListData;
    /// <summary>
    /// StartMotion is called on this manager before each list is rebuilt, and then each row's
    /// MotionTween is started with its own delay.
    /// </summary>
    [SerializeField]
    MotionTweenManager motionTweenManager;

    // 選択中のリスト
    Quest_Dungeon_Row select_dungeon_row;
    Quest_Area_Row select_area_row;
    Quest_Friend_Row select_friend_row;
    /// <summary>
    /// Filled by OnClickArea and re-read by StartQuest after a random dungeon may replace the id;
    /// CallBackData reads it to decide whether party play is allowed.
    /// </summary>
    ExcelData_DungeonArea.DungeonAreaList select_area_list;

    // ロード画面切替
    int load_idx;
    /// <summary>
    /// load_idx cycles 0, 1, 2; StartQuest takes the native-ad loading path only when it is 0.
    /// </summary>
    private readonly int LOAD_SWITCH_CNT = 3;


    //--------------------------------------- ダンジョンドロップ補正 ---------------------------------------
    private const string SAVE_MONDUNGEON_OPEN = "SAVE_MONDUNGEON_OPEN";
    /// <summary>
    /// PlayerPrefs keys. SAVE_MONDUNGEON_OPEN holds "date,time,time,..." with one random open time
    /// per span, and SAVE_MON_DROP_UP holds "date,dungeonId,areaId" for the day's drop boost.
    /// </summary>
    private const string SAVE_MON_DROP_UP = "SAVE_MON_DROP_UP";


    /// <summary>
    /// Returns true while the clock is inside a 30-minute window that starts at one of the day's
    /// saved open times. A missing entry or one from another day is regenerated first, so the
    /// random times stay fixed for a whole day.
    /// </summary>
    public bool IsModamaDungeonOpen(ExcelData_DungeonArea.DungeonAreaData _area_data)
    {
        string old_time = PlayerPrefs.GetString(SAVE_MONDUNGEON_OPEN, string.Empty);
        var today_date = Singleton<NiftyNetwork>.Instance.GetClock();
        var today_date_0h = new System.DateTime(today_date.Year, today_date.Month, today_date.Day, 0, 0, 0);
        var today_date_30m = System.TimeSpan.FromMinutes(30);

        // With no saved entry, fresh times are generated and saved before parsing.
        if (old_time == string.Empty)
        {
            Debug.Log("保存してある時間と違う");
            old_time = MondamaDungeonTimeChange(_area_data);
        }

        string[] oldtime_array = old_time.Split(',');

        // Field 0 is the short date string written by MondamaDungeonTimeChange; a different date
        // means new random times for today.
        string now = today_date.ToShortDateString();
        if (now != oldtime_array[0])
        {
            Debug.Log("保存してある時間と違う");
            old_time = MondamaDungeonTimeChange(_area_data);
            oldtime_array = old_time.Split(',');
        }

        // 指定時間のたびに開く
        for (int i = 1; i <= _area_data.span_time.Length; i++)
        {
            // Index starts at 1 because field 0 is the date. DateTime.Parse fills in the date for
            // a time-only string, so each entry becomes a moment that can be compared with the
            // clock.
            var open_time = System.DateTime.Parse(oldtime_array[i]);
            for(int j=0;j< _area_data.span_time.Length; j++)
            {
                // Open strictly after the saved time and strictly before 30 minutes later; a saved
                // 14:10 opens the dungeon from just after 14:10 until just before 14:40.
                if (open_time < today_date && (open_time + today_date_30m) > today_date)
                {
                    return true;
                }
            }
        }
        return false;
    }
    //モン魂ダンジョンが開く時間の更新
    string MondamaDungeonTimeChange(ExcelData_DungeonArea.DungeonAreaData _area_data)
    {
        // The 30-minute span is taken off each slot's end so a window picked inside the slot also
        // closes inside it; for a 12:00–13:00 slot the start is drawn between 12:00 and 12:30.
        System.TimeSpan span = new System.TimeSpan(0, 30, 0);

        var today_date = Singleton<NiftyNetwork>.Instance.GetClock();
        var today_date_0h = new System.DateTime(today_date.Year, today_date.Month, today_date.Day, 0, 0, 0);

        string _today_date = today_date.ToShortDateString();
        for (var i = 0; i < _area_data.span_time.Length; i++)
        {
            _today_date += ",";
            // Picks a random moment between today's midnight plus start_span_time[i] and midnight
            // plus end_span_time[i] minus 30 minutes, using the start and end arrays at the same
            // index.
            var open_date = SystemCalc.RandomDate(today_date_0h + _area_data.start_span_time[i], today_date_0h + _area_data.end_span_time[i] - span);
            _today_date += open_date.ToShortTimeString();
            // Writing inside the loop means the last write holds every appended time; the returned
            // string matches what was saved, so callers can split it without reading PlayerPrefs
            // again.
            PlayerPrefs.SetString(SAVE_MONDUNGEON_OPEN, _today_date);
        }
        return _today_date;
    }


    /// <summary>
    /// Holds the day's drop boost: whether it is active and which dungeon and area it applies to,
    /// both as indices into the normal dungeon table.
    /// </summary>
    public class MonRateUp
    {
        public bool isMondamaUp;
        public int dungeonId;
        public int areaId;
        public string shortDateString = string.Empty;

        public MonRateUp()
        {
            isMondamaUp = false;
            dungeonId = 0;
            areaId = 0;
            shortDateString = string.Empty;
        }

        public bool IsMondamaRateup()
        {
            return isMondamaUp;
        }

        public int GetAreaId()
        {
            return areaId;
        }

        /// <summary>
        /// Looks the name up in DatabaseManager.DungeonArea, the normal table, so dungeonId is read
        /// as a normal dungeon index here.
        /// </summary>
        public string GetDungeonName()
        {
            return DatabaseManager.DungeonArea.GetList(dungeonId).list_name;
        }
    }

    /// <summary>
    /// Written by MondamaRateChange each time the normal list opens and read by IsMondataRateUp.
    /// </summary>
    public MonRateUp monrateUp = new MonRateUp();

    //モン魂ドロップの補正
    public void MondamaRateChange()
    {
        // Decides today's boosted dungeon and area, reusing the saved choice when it was made on
        // the same date.
        Debug.Log("どこまでクリアしたか" + SaveDataManager.instance.GetCurrentDungeonIdx());
        //１面以上クリアしているかどうか
        if (SaveDataManager.instance.GetCurrentDungeonIdx() <= 1)
        {
            // With a current dungeon index of 1 or less the boost stays off and the saved choice
            // is left untouched.
            monrateUp.isMondamaUp = false;
            return;
        }

        monrateUp.isMondamaUp = true;

        // Saved format is "shortDate,dungeonId,areaId"; a matching date restores the pick without
        // rolling again.
        string old_time = PlayerPrefs.GetString(SAVE_MON_DROP_UP, string.Empty);
        var today_date = Singleton<NiftyNetwork>.Instance.GetClock();
        if (old_time != string.Empty)
        {
            string[] oldtime_array = old_time.Split(',');
            string now = today_date.ToShortDateString();
            // Reusing the same-day pick keeps the boosted target stable when the screen is opened
            // several times in one day.
            if (now == oldtime_array[0])
            {
                var dpId = int.Parse(oldtime_array[1]);
                var areaId = int.Parse(oldtime_array[2]);
                monrateUp.dungeonId = dpId;
                monrateUp.areaId = areaId;
                monrateUp.shortDateString = now;
                return;
            }
        }

        ExcelData_DungeonArea dungeon_area = DatabaseManager.DungeonArea;

        // Unity's integer Random.Range excludes the max, so a current dungeon index of 5 picks 0
        // to 4, the same dungeons Open lists.
        monrateUp.dungeonId = UnityEngine.Random.Range(0, Singleton<SaveDataManager>.Instance.GetCurrentDungeonIdx());
        var list = dungeon_area.cell_list[monrateUp.dungeonId];

        // The area is drawn from 0 to one below that dungeon's current area index; Unity returns
        // the min when both bounds are equal, so an index of 0 gives area 0.
        monrateUp.areaId = UnityEngine.Random.Range(0, Singleton<SaveDataManager>.Instance.GetCurrentAreaIdx(list.list_name));
        monrateUp.shortDateString = today_date.ToShortDateString();

        // Stored in the same comma layout that the same-day branch above splits and parses.
        string _today_date = monrateUp.shortDateString + "," + monrateUp.dungeonId.ToString() + "," + monrateUp.areaId.ToString();
        PlayerPrefs.SetString(SAVE_MON_DROP_UP, _today_date);

        UnityEngine.Debug.Log("モン魂落ちる確率変更");
    }

    /// <summary>
    /// Returns the drop multiplier for an area. In event mode an area of type MONDAMA gets 2.
    /// Otherwise it is 2 only when today's boost is on and both ids match monrateUp, and 1 in every
    /// other case.
    /// </summary>
    public float IsMondataRateUp(int _areaId, int _dungeonId)
    {
        float defaultMagnification = 1;
        float modamaMagnification = 2;
        float modamaEventMagnification = 2;

        // イベントダンジョンの場合、、、
        if (type_dungeon == DungeonType.Event)
        {
            // モン魂ダンジョン確率【２倍】の場合、固定で２倍
            ExcelData_DungeonArea.DungeonAreaData area_data = DatabaseManager.DungeonAreaEvent.GetItemDataAtIdx(_dungeonId, _areaId);
            // The lookup is in the event table, and a null result falls through to the normal
            // boost test.
            if(area_data != null && area_data.type == ExcelData_DungeonArea.Type.MONDAMA)
            {
                return modamaEventMagnification;
            }
        }

        if (!monrateUp.IsMondamaRateup())
        {
            return defaultMagnification;
        }


        if(monrateUp.areaId == _areaId && monrateUp.dungeonId == _dungeonId)
        {
            return modamaMagnification;

        }
        return defaultMagnification;

    }


    //--------------------------------------- 通常ダンジョン・イベントダンジョン 切替処理 ---------------------------------------

    public void OnClickDungeonTypeSwitch()
    {
        // Flips between the two list kinds and rebuilds the whole screen through Open.
        switch (type_dungeon)
        {
            case DungeonType.Normal:    type_dungeon = DungeonType.Event;   break;
            case DungeonType.Event:     type_dungeon = DungeonType.Normal;  break;
        }
        Open();
    }

    //--------------------------------------- ダンジョン選択画面の表示 ---------------------------------------

    // ダンジョン選択画面を開く
    public void Open()
    {
        // Turns the equip button back on, since CallBackData turns it off for areas with
        // fixed-equipment rules.
        Singleton<Window_PlayerStatus>.instance.SetEquipButtonEnable(true);

        // DoBack reads type_layout; DungeonSelect is the top level, where the back key is not
        // consumed.
        type_layout = LayoutType.DungeonSelect;
        // 確認画面コンポーネント非表示
        layout_confirm.gameObject.SetActive(false);
        // Banner refresh happens on every Open, including after a dialog sends the player back
        // here.
        banner_scroll.DoUpdateBanner();

        // ダンジョン種別タイトル
        switch (type_dungeon)
        {
            // The normal mode shows the switch that leads to events and hides the event list root;
            // the event case does the reverse and shrinks the longer caption to 70% width.
            case DungeonType.Normal:
                Singleton<Scene_Home>.Instance.tex_common_back.color = Color.white;
                label_caption.text = StringTable.LAYOUT_QUEST_CAPTION_DUNGEON;
                label_caption.transform.SetLocalScaleX(1f);
                root_switch_normal.SetActive(false);
                root_switch_event.SetActive(true);
                Root_list.SetActive(true);
                obj_event_root.SetActive(false);
                break;
            case DungeonType.Event:
                Singleton<Scene_Home>.Instance.tex_common_back.color = ColorTable.CommonBack_EventDungeon;
                label_caption.text = StringTable.LAYOUT_QUEST_CAPTION_EVENT;
                label_caption.transform.SetLocalScaleX(0.7f);
                root_switch_normal.SetActive(true);
                root_switch_event.SetActive(false);
                Root_list.SetActive(false);
                obj_event_root.SetActive(true);
                break;
        }

        // スクロールビューの子のGameObjectを破棄
        foreach (Transform child in scroll_view.transform)
        {
            // Only children named exactly "_dummy" survive; every other row is destroyed so the
            // list can be rebuilt from scratch.
            if (string.Compare(child.name, "_dummy") == 0)
            {// "_dummy"は破棄しない
                continue;
            }
            Destroy(child.gameObject);
        }
        // スクロールビューの子のGameObjectを破棄
        foreach (Transform child in scroll_view_event.transform)
        {
            if (string.Compare(child.name, "_dummy") == 0)
            {// "_dummy"は破棄しない
                continue;
            }
            Destroy(child.gameObject);
        }

        // cnt counts rows that use the normal spacing; item_gap is advanced only by the
        // event-style rows in the first event loop.
        int cnt = 0;    // リストに表示したアイテムの数
        int item_gap = 0;

        // ダンジョン種別リスト表示処理
        switch (type_dungeon)
        {
            case DungeonType.Normal:
                {
                    // モン魂の率を決める
                    MondamaRateChange();

                    // Excelデータ取得
                    excel_data = DatabaseManager.DungeonArea;

                    // ListData is replaced per build, so it only holds the tweens of rows created
                    // in this pass.
                    this.ListData = new List<MotionTween>();
                    //モーション開始
                    motionTweenManager.StartMotion();

                    // ダンジョンリストにスクロールバー作成
                    int count = CommonLib.Singleton<SaveDataManager>.Instance.GetCurrentDungeonIdx() - 1;
                    // j starts at the highest shown index and counts down, so the newest unlocked
                    // dungeon sits at the top. With a current index of 3, sheet 0 lands at 48,
                    // sheet 1 at 254 and sheet 2 at 460.
                    int sheet_cnt = excel_data.SheetCnt;
                    int j = count;
                    for (int i = 0; i < sheet_cnt; ++i)
                    {
                        // Only sheets below the current dungeon index are listed; later ones are
                        // skipped.
                        if (i >= SaveDataManager.instance.GetCurrentDungeonIdx())
                            continue;

                        var obj = NGUITools.AddChild(scroll_view.gameObject, prefab_dungeon_row);
                        var row = obj.GetComponent<Quest_Dungeon_Row>();

                        obj.transform.SetLocalPosition(0f, LIST_START_Y + j * LIST_OFFSET_Y, 0f);
                        row.SetData(i, excel_data.cell_list[i],false);
                        row.act_click = OnClickDungeon;
                        cnt++;
                        j--;
                        this.ListData.Add(obj.GetComponent<MotionTween>());
                        // ListData[i] lines up with sheet i because rows are added for sheets 0,
                        // 1, 2 … without gaps; the delay shrinks as i grows.
                        this.ListData[i].StartMotion((count - 1 - i) * MotionTween.LIST_INTERVAL_TIME);
                    }

                    // ダミーのサイズを設定
                    float dummy_size = DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * cnt ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * cnt - DUMMY_SIZE_HEIGHT);
                    // Height is max(1120, 206 * cnt); with 8 rows it is 1648. The sprite is moved
                    // down by (1648 - 1120) / 2 = 264 so its top edge stays where the 1120
                    // version's was.
                    sp_dummy.SetRect(0f, 0f, DUMMY_SIZE_WIDTH, dummy_size);
                    sp_dummy.transform.SetLocalPositionX(-50f);
                    sp_dummy.transform.SetLocalPositionY(-((dummy_size - DUMMY_SIZE_HEIGHT) / 2f));
                    // コライダーのサイズを設定
                    col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, dummy_size);

                    // スクロールバーの位置をリセット
                    scroll_view.ResetPosition();

                    // 確認画面コンポーネント非表示
                    layout_confirm.gameObject.SetActive(false);
                    // リスト表示
                    Root_list.SetActive(true);
                }
                break;
            case DungeonType.Event:
                {
                    // From here on excel_data points to the event table, so later indices such as
                    // select_dungeon_id refer to it.
                    excel_data = DatabaseManager.DungeonAreaEvent;

                    this.ListData = new List<MotionTween>();
                    //モーション開始
                    motionTweenManager.StartMotion();

                    // 現在時刻
                    current_date_time = Singleton<NiftyNetwork>.Instance.GetClock();
                    // （日曜日 → 0 木曜日 → 4）
                    current_week = (int)current_date_time.DayOfWeek;
                    // Stored so OnClickArea and OnClickQuestStart can tell whether the date
                    // changed after this list was built.
                    current_hour = current_date_time.Hour;
                    current_date = current_date_time.ToShortDateString();


                    // ダンジョンリストにスクロールバー作成
                    int j = 0;  // リスト表示インデックス

                    // ドラゴンキューブダンジョン
                    for (int i = 0; i < excel_data.SheetCnt; ++i)
                    {
                        // ① 配列の先頭データを取得
                        ExcelData_DungeonArea.DungeonAreaData _dungeon_area_data_0 = excel_data.GetItemDataAtIdx(i, 0);
                        // A row is skipped unless it is a dragon, second-kind dragon or tram
                        // dungeon whose own event is running.
                        if ((!excel_data.IsEventLimitDungeonDragon(i, 0)
                            || !CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON))
                            && (!excel_data.IsEventLimitDungeonDragon2(i, 0)
                                || !CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON_2))
                            && (!excel_data.IsEventLimitDungeonTram(i, 0)
                                || !CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.TRAM)))
                        { // イベント（2種類目）以外は continue

                            // The event-flag tests are evaluated for each sheet's first area only.
                            continue;
                        }
                        // ② 入場チェックを行う
                        if (!IsEntryCheck(excel_data.cell_list[i].list_name, _dungeon_area_data_0))
                        { // 入場条件に当てはまらない場合は continue

                            continue;
                        }
                        // Event-style rows use their own prefab; since cnt is still 0 in this
                        // loop, row k is placed at 460 - 350 * k.
                        var obj = NGUITools.AddChild(scroll_view_event.gameObject, prefab_event_dungeon_row);

                        // ダンジョンリストの位置に配置
                        obj.transform.SetLocalPosition(0f, LIST_START_Y + item_gap * LIST_EVENT_OFFSET_Y + cnt * LIST_EVENT_OFFSET_Y, 0f);

                        var row = obj.GetComponent<Quest_Dungeon_Row>();

                        row.SetData(i, excel_data.cell_list[i],true);
                        row.act_click = OnClickDungeon;

                        // item_gap keeps the event rows' total height so the rows from the later
                        // loops start below them. With 2 event rows, the next row (cnt 0) sits at
                        // 460 - 700 = -240, and the one after it at -446.
                        item_gap++;

                        this.ListData.Add(obj.GetComponent<MotionTween>());
                        // j runs across all three loops, so the staggered start delays continue
                        // down the whole list.
                        this.ListData[j].StartMotion(j * MotionTween.LIST_INTERVAL_TIME);

                        ++j;
                    }

                    // 30章天空クエのダンジョン
                    for (int i = 0; i < excel_data.SheetCnt; ++i)
                    {
                        // 先頭データを取得
                        ExcelData_DungeonArea.DungeonAreaData _dungeon_area_data_0 = excel_data.GetItemDataAtIdx(i, 0);
                        // Second pass: only sheets flagged IsSecondDisplayDungeon, shown with the
                        // normal row prefab and normal spacing under the event rows.
                        if (!excel_data.IsSecondDisplayDungeon(i, 0))
                        {// 表示イベントデータでない場合は continue

                            continue;
                        }
                        // 入場チェックを行う
                        if (!IsEntryCheck(excel_data.cell_list[i].list_name, _dungeon_area_data_0))
                        { // 入場条件に当てはまらない場合は continue

                            continue;
                        }

                        var obj = NGUITools.AddChild(scroll_view_event.gameObject, prefab_dungeon_row);

                        // ダンジョンリストの位置に配置
                        obj.transform.SetLocalPosition(0f, LIST_START_Y + item_gap * LIST_EVENT_OFFSET_Y + cnt * LIST_OFFSET_Y, 0f);

                        var row = obj.GetComponent<Quest_Dungeon_Row>();

                        row.SetData(i, excel_data.cell_list[i],true);
                        row.act_click = OnClickDungeon;

                        // cnt advances with each row placed in the second and third loops.
                        cnt++;

                        this.ListData.Add(obj.GetComponent<MotionTween>());
                        this.ListData[j].StartMotion(j * MotionTween.LIST_INTERVAL_TIME);

                        ++j;
                    }

                    // 他ダンジョン（イベントデータ以外を全て出力する）
                    for (int i = 0; i < excel_data.SheetCnt; ++i)
                    {
                        // 先頭データを取得
                        ExcelData_DungeonArea.DungeonAreaData _dungeon_area_data_0 = excel_data.GetItemDataAtIdx(i, 0);
                        // Third pass skips any sheet carrying one of the three event flags,
                        // running or not, and later any IsSecondDisplayDungeon sheet, so sheets
                        // handled by the earlier passes are not repeated here.
                        if (excel_data.IsEventLimitDungeonDragon(i, 0)
                            || excel_data.IsEventLimitDungeonDragon2(i, 0)
                            || excel_data.IsEventLimitDungeonTram(i, 0))
                        { // イベントデータの場合は continue

                            continue;
                        }
                        // 入場チェックを行う
                        if (!IsEntryCheck(excel_data.cell_list[i].list_name, _dungeon_area_data_0))
                        { // 入場条件に当てはまらない場合は continue

                            continue;
                        }
                        if (excel_data.IsSecondDisplayDungeon(i, 0))
                        {// 表示イベントデータの場合は continue

                            continue;
                        }
                        var obj = NGUITools.AddChild(scroll_view_event.gameObject, prefab_dungeon_row);

                        // ダンジョンリストの位置に配置
                        obj.transform.SetLocalPosition(0f, LIST_START_Y + item_gap * LIST_EVENT_OFFSET_Y + cnt * LIST_OFFSET_Y, 0f);

                        var row = obj.GetComponent<Quest_Dungeon_Row>();

                        row.SetData(i, excel_data.cell_list[i],true);
                        row.act_click = OnClickDungeon;

                        cnt++;

                        this.ListData.Add(obj.GetComponent<MotionTween>());
                        this.ListData[j].StartMotion(j * MotionTween.LIST_INTERVAL_TIME);

                        ++j;
                    }

                    // ダミーのサイズを設定
                    float dummy_size = DUMMY_SIZE_EVENT_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * cnt ? DUMMY_SIZE_EVENT_HEIGHT : DUMMY_SIZE_EVENT_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * cnt - DUMMY_SIZE_EVENT_HEIGHT);
                    // Height is max(800, 206 * cnt), where cnt counts only the rows from the
                    // second and third loops.
                    sp_dummy_event.SetRect(0f, 0f, DUMMY_SIZE_WIDTH, dummy_size);
                    sp_dummy_event.transform.SetLocalPositionX(-50f);
                    sp_dummy_event.transform.SetLocalPositionY(-((dummy_size - DUMMY_SIZE_EVENT_HEIGHT) / 2f));
                    // コライダーのサイズを設定
                    col_dummy_event.size = new Vector3(DUMMY_SIZE_WIDTH, dummy_size);

                    // スクロールバーの位置をリセット
                    scroll_view_event.ResetPosition();
                }
                break;
        }

        // 戻るボタン設定
        Singleton<Scene_Home>.Instance.SetBackButton(
            true,
            () =>
            {
                // Back from the dungeon list leaves the quest screen for Home.
                Singleton<Scene_Home>.Instance.OnClickHome();
            }
        );

        // The tutorial navigator shows while the QUEST tutorial value is 0 or less; the flag is
        // set to 1 only in its close callback.
        if (Singleton<SaveDataManager>.Instance.GetTutorialData(SaveDataManager.TUTORIAL_TYPE.QUEST) <= 0)
        {
            Singleton<DialogManager>.Instance.OpenNavigator(() =>
            {
                Singleton<SaveDataManager>.Instance.SetTutorialData(SaveDataManager.TUTORIAL_TYPE.QUEST, 1);
            }, ExcelData_Navigator.SceneType.TutorialQuest);
        }

    }

    //--------------------------------------- ダンジョン選択時の処理（エリア選択へ） ---------------------------------------

    // ダンジョン選択時の処理
    public void OnClickDungeon(int _id, Quest_Dungeon_Row _row)
    {
        // Builds the area list for dungeon _id of the current excel_data table; also used by
        // CallBackData's back button with a null row.
        type_layout = LayoutType.AreaSelect;
        switch (type_dungeon)
        {
            case DungeonType.Normal: break;

            // イベント時であっても確認画面は開かないので、下記を表示しているとバグる
            case DungeonType.Event:
                // Area rows are always built in scroll_view, so event mode switches back to the
                // normal list root to show them.
                Root_list.SetActive(true);
                obj_event_root.SetActive(false);
                break;
        }
        // A null row comes from the back button and keeps the dungeon data already shown on the
        // confirm panel.
        if (_row != null) { layout_confirm.SetDungeonData(_row); }

        motionTweenManager.StartMotion();

        select_dungeon_id = _id;
        label_caption.text = StringTable.LAYOUT_QUEST_CAPTION_AREA;
        label_caption.transform.SetLocalScaleX(1f);

        // スクロールビューの子のGameObjectを破棄
        foreach (Transform child in scroll_view.transform)
        {
            if (string.Compare(child.name, "_dummy") == 0)
            {// "_dummy"は破棄しない

                continue;
            }
            Destroy(child.gameObject);
        }
        // スクロールビューの子のGameObjectを破棄
        foreach (Transform child in scroll_view_event.transform)
        {
            if (string.Compare(child.name, "_dummy") == 0)
            {// "_dummy"は破棄しない

                continue;
            }
            Destroy(child.gameObject);
        }

        int cnt = 0;    // リストに表示したアイテムの数

        // ダンジョンリストにスクロールバー作成
        ExcelData_DungeonArea.DungeonAreaList list = excel_data.cell_list[_id];

        // カウント
        int count = 0;
        {
            // count is the current area index for this dungeon; rows 0 to count are shown, which
            // is one more than the number of areas below that index.
            count = Singleton<SaveDataManager>.Instance.GetCurrentAreaIdx(list.list_name);

            // For a BOSS dungeon, count is capped at (current dungeon index - 1) / 6 - 1 with
            // integer division; an index of 13 gives 12 / 6 - 1 = 1, so at most areas 0 and 1 are
            // listed.
            if (list.list_dungeon_area_data[0].type == ExcelData_DungeonArea.Type.BOSS)
            {
                //ボス・魔神・四天王はセーブデータから割り出す
                int boss = (Singleton<SaveDataManager>.Instance.GetCurrentDungeonIdx() - 1) / 6 - 1;
                if (boss < count)
                {
                    count = boss;
                }
            }

            int j = count;
            // When count reaches the list size, j is lowered by one so that the last existing area
            // takes the top slot. With 5 areas and count 5, j starts at 4 and rows fill 4 down to
            // 0.
            if (j >= list.list_dungeon_area_data.Count)
                j--;
            this.ListData = new List<MotionTween>();
            for (int i = 0; i <= count && i < list.list_dungeon_area_data.Count; ++i)
            {
                var obj = NGUITools.AddChild(scroll_view.gameObject, prefab_area_row);
                var row = obj.GetComponent<Quest_Area_Row>();

                obj.transform.SetLocalPosition(0f, LIST_START_Y + j * LIST_OFFSET_Y, 0f);
                // The third argument is true for areas below the current area index, and the
                // fourth marks event mode.
                row.SetData(list, i, i < Singleton<SaveDataManager>.Instance.GetCurrentAreaIdx(list.list_name),(type_dungeon == DungeonType.Event));
                row.act_click = OnClickArea;
                cnt++;
                j--;

                this.ListData.Add(obj.GetComponent<MotionTween>());
                // The delay is (count - i) times the interval, so area 0 at the bottom starts
                // last.
                this.ListData[i].StartMotion((count - i) * MotionTween.LIST_INTERVAL_TIME);
            }

            // 戻るボタン設定
            Singleton<Scene_Home>.Instance.SetBackButton(
                true,
                () =>
                {
                    // ダンジョン選択へ戻る
                    Open();
                }
            );

            // ダミーのサイズを設定
            float dummy_size = DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * cnt ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * cnt - DUMMY_SIZE_HEIGHT);
            // Same background sizing as the dungeon list: max(1120, 206 * cnt), moved down by half
            // of the extra height.
            sp_dummy.SetRect(0f, 0f, DUMMY_SIZE_WIDTH, dummy_size);
            sp_dummy.transform.SetLocalPositionX(-50f);
            sp_dummy.transform.SetLocalPositionY(-((dummy_size - DUMMY_SIZE_HEIGHT) / 2f));
            col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, dummy_size);

            // スクロールバーの位置をリセット
            scroll_view.ResetPosition();
        }
    }

    //--------------------------------------- エリア選択時の処理（フレンド選択へ） ---------------------------------------

    // エリア選択時の処理
    public void OnClickArea(int _id, Quest_Area_Row _row)
    {
        // Gates entry to the tapped area and then requests the party list. Each failed gate opens
        // a dialog and returns before the server call.
        type_layout = LayoutType.FriendSelect;

        // Uses excel_data, which is whichever table Open last loaded, so select_dungeon_id must
        // index that same table.
        select_area_list = excel_data.cell_list[select_dungeon_id];

        select_area_id = _id;

        // A null row comes from OnClickFriend's back button; the confirm panel then keeps its
        // earlier area data.
        if (_row != null)
        {
            layout_confirm.SetAreaData(_row, select_area_list.list_dungeon_area_data[select_area_id]);
        }

        // 日付が変わってしまっている場合入場できない（イベントのみ）
        if (type_dungeon == DungeonType.Event)
        {// イベント
            // current_date was taken when the event list was built or by the latest IsEntryCheck;
            // a different date now closes the flow and rebuilds the list.
            if (!SystemCalc.CheckMatch(current_date, Singleton<NiftyNetwork>.Instance.GetClock().ToShortDateString()))
            {
                Singleton<DialogManager>.Instance.OpenCommonMessage(
                    DialogCommonMessage.Type.Simple_Close
                    , StringTable.LAYOUT_QUEST_WEEK_CHANGE
                    , () =>
                    {
                        Open();
                    }
                    , null
                    , null
                );
                return;
            }

            // 入場チェック
            if (!IsEntryCheck(excel_data.cell_list[select_dungeon_id].list_name, excel_data.cell_list[select_dungeon_id].list_dungeon_area_data[select_area_id]))
            {// 入場条件に当てはまらない場合は入場できない
                // Entry rules are checked again for the exact area, since time windows may have
                // closed while the player was choosing.
                Singleton<DialogManager>.Instance.OpenCommonMessage(
                    DialogCommonMessage.Type.Simple_Close
                    , StringTable.LAYOUT_QUEST_ENTRY_FAILURE
                    , () =>
                    {
                        Open();
                    }
                    , null
                    , null
                );
                return;
            }

        }



        // スタミナによるダンジョンチェック
        if (SaveDataManager.Stamina < select_area_list.list_dungeon_area_data[select_area_id].stamina)
        {
			// The saved stamina is below the area's cost. If CalcCurrentStamina is also below it,
			// a plain message is shown; otherwise a dialog offers to spend 100 Orb.
			if (Singleton<PlayerManager>.Instance.CalcCurrentStamina() < select_area_list.list_dungeon_area_data[select_area_id].stamina) {
				Singleton<DialogManager>.instance.OpenCommonMessage (
					DialogCommonMessage.Type.Simple_Close,
					StringTable.SHORTAGE_MAX_STAMINA,
					() => {
					},
					null,
					null
				);
				return;
			}
            // スタミナ不足ウィンドウ表示
			Singleton<DialogManager>.instance.ChainSet(true);
            // The three callbacks are for close, buy and cancel; cancel clears the dialog chain
            // and closes the fade.
            Singleton<DialogManager>.Instance.OpenCommonMessage(
                DialogCommonMessage.Type.Stamina_Select
                , StringTable.SHORTAGE_STAMINA.Replace("<price>", 100.ToString())
                , () =>
                {
                }
                , () =>
                {
					// With fewer than 100 Orb a currency shortage dialog opens, with a route to
					// the shop.
					if (SaveDataManager.Orb < 100) {
						Singleton<DialogManager>.instance.ChainSet (false);
						Singleton<DialogManager>.Instance.OpenCommonMessage (
							DialogCommonMessage.Type.Shortage_Currency
							, StringTable.SHORTAGE_DP
							, () => {
							}
							, () => Singleton<Scene_Home>.Instance.OnClickShop()
							, null
						);
					} else {
						// The server is told the new Orb total first; a failed reply sends the
						// player to the title scene and changes nothing locally.
						Singleton<DialogManager>.Instance.StartConnect(
							new NiftyNetwork.CallBackData ((NiftyNetwork.ReturnData _data) => {
								if (!_data.success) {
									Singleton<Layout_Etc>.Instance.LoadTitleScene();
									return;
								}
                                // On success, local Orb drops by 100, the server is told the
                                // healed amount (CalcCurrentStamina minus saved stamina), and
                                // saved stamina is set to CalcCurrentStamina.
                                SaveDataManager.Orb = SaveDataManager.Orb - 100;
                                Singleton<NiftyNetwork>.Instance.StaminaHealed(Singleton<PlayerManager>.Instance.CalcCurrentStamina() - SaveDataManager.Stamina, true);
                                SaveDataManager.Stamina = Singleton<PlayerManager>.Instance.CalcCurrentStamina();
                                CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
                                CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
                                    DialogCommonMessage.Type.Simple_Close
                                    , StringTable.RECOVERY_STAMINA
                                    , () =>
                                    {
                                    }
                                    , null
                                    , null
                                );
                            }))
                            .CallSetOrb (SaveDataManager.Orb - 100);
					}
                }
                , () =>
                {
                    Singleton<DialogManager>.instance.ChainSet(false);
                    CommonLib.Singleton<DialogManager>.Instance.CloseFade();
                }
            );
            // Returns in every stamina branch, so after a refill the player must tap the area
            // again to continue.
            return;
        }

        // アイテム装備所持数チェック
        if (SaveDataManager.ItemEquipSlotCurrent > SaveDataManager.ItemEquipSlotMax)
        {
            // Entry is blocked only when held items exceed the slot maximum; equal counts pass.
            // The dialog offers the shop or the item screen.
            Singleton<DialogManager>.Instance.OpenCommonMessage(
                DialogCommonMessage.Type.Slot_Select
                , StringTable.SHOTAGE_ITEM_EQUIP_SLOT
                , () =>
                {
                }
                , () =>
                {
                    Singleton<Scene_Home>.Instance.OnClickShop();
                }
                , () =>
                {
                    Singleton<Scene_Home>.Instance.OnClickItem();
                }
            );
            return;
        }
        // アイテムスロット所持数チェック
        if (SaveDataManager.ItemConsumeSlotCurrent > SaveDataManager.ItemConsumeSlotMax)
        {
            // Same rule for consumable slots, checked only after the equipment slots pass.
            Singleton<DialogManager>.Instance.OpenCommonMessage(
                DialogCommonMessage.Type.Slot_Select
                , StringTable.SHOTAGE_ITEM_CONSUME_SLOT
                , () =>
                {
                }
                , () =>
                {
                    Singleton<Scene_Home>.Instance.OnClickShop();
                }
                , () =>
                {
                    Singleton<Scene_Home>.Instance.OnClickItem();
                }
            );
            return;
        }

        // 指定武器属性チェック
        {
            // Areas with a fixed-weapon type need a matching item in equip slots 0, 1 or 2; any
            // one match is enough.
            var type = select_area_list.list_dungeon_area_data[select_area_id].type;
            switch (type)
            {
                case ExcelData_DungeonArea.Type.FIX_WEPON_SWORD:        // ロングソード
                case ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD:   // バスターソード
                case ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER:       // じゃまけん
                case ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR:        // ランスロット
                case ExcelData_DungeonArea.Type.FIX_WEPON_AX:           // メッタぎり
                case ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC:        // アルティマロッド
                    {
                        // ダンジョン進入可能武器
                        ExcelData_Item.Type item_type = ExcelData_Item.Type.NORMAL;
                        switch (type)
                        {
                            // Maps each fixed-weapon area type to the item type it requires.
                            case ExcelData_DungeonArea.Type.FIX_WEPON_SWORD:        item_type = ExcelData_Item.Type.SWORD;          break;// ロングソード
                            case ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD:   item_type = ExcelData_Item.Type.LARGE_SWORD;    break;// バスターソード
                            case ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER:       item_type = ExcelData_Item.Type.DAGGER;         break;// じゃまけん 
                            case ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR:        item_type = ExcelData_Item.Type.SPEAR;          break;// ランスロット 
                            case ExcelData_DungeonArea.Type.FIX_WEPON_AX:           item_type = ExcelData_Item.Type.AX;             break;// メッタぎり
                            case ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC:        item_type = ExcelData_Item.Type.MAGIC;          break;// アルティマロッド
                        }
                        Debug.Log("指定武器:" + item_type);

                        // キーダンジョン入店可能武器を装備にしているかどうか
                        var _item1_equip = ItemManager.GetItemData(PlayerManager.ArrayEquip[0]).ItemData.type == item_type;
                        // Only the first three equip slots are checked here.
                        var _item2_equip = ItemManager.GetItemData(PlayerManager.ArrayEquip[1]).ItemData.type == item_type;
                        var _item3_equip = ItemManager.GetItemData(PlayerManager.ArrayEquip[2]).ItemData.type == item_type;
                        Debug.Log(_item1_equip + " ＋ " + _item2_equip + " ＋ " + _item3_equip);
                        if (!_item1_equip && !_item2_equip && !_item3_equip)
                        {// いずれにも該当しなかった場合
                            Singleton<DialogManager>.instance.OpenCommonMessage(
                                DialogCommonMessage.Type.Simple_Close
                                , StringTable.SPECIFICATION_NOT_WEPON
                                , () =>
                                {
                                },
                                null,
                                null
                            );
                            return;
                        }
                    }
                    break;

                case ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE:// あーぐほら
                case ExcelData_DungeonArea.Type.FIX_WEAPON_WATER:// すいーやーびす
                case ExcelData_DungeonArea.Type.FIX_WEAPON_WIND:// ぴーすろーど
                case ExcelData_DungeonArea.Type.FIX_WEAPON_DARK:// Shuxxz"jue"
                case ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT:// ヒカリノツルギ
                    {
                        // ダンジョン進入可能武器
                        ExcelData_Item.Element element_type = ExcelData_Item.Element.NORMAL;
                        switch (type)
                        {
                            // Maps each fixed-element area type to the element its weapon needs.
                            case ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE:    element_type = ExcelData_Item.Element.FIRE;     break;// あーぐほら
                            case ExcelData_DungeonArea.Type.FIX_WEAPON_WATER:   element_type = ExcelData_Item.Element.WATER;    break;// すいーやーびす
                            case ExcelData_DungeonArea.Type.FIX_WEAPON_WIND:    element_type = ExcelData_Item.Element.WIND;     break;// ぴーすろーど
                            case ExcelData_DungeonArea.Type.FIX_WEAPON_DARK:    element_type = ExcelData_Item.Element.DARK;     break;// Shuxxz"jue"
                            case ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT:   element_type = ExcelData_Item.Element.LIGHT;    break;// ヒカリノツルギ
                        }
                        Debug.Log("指定武器属性:" + element_type);

                        // キーダンジョン入店可能武器を装備にしているかどうか
                        var _item1_equip = ItemManager.GetItemData(PlayerManager.ArrayEquip[0]).ItemData.element == element_type;
                        // As with weapon types, a single matching element among slots 0 to 2
                        // allows entry.
                        var _item2_equip = ItemManager.GetItemData(PlayerManager.ArrayEquip[1]).ItemData.element == element_type;
                        var _item3_equip = ItemManager.GetItemData(PlayerManager.ArrayEquip[2]).ItemData.element == element_type;
                        Debug.Log(_item1_equip + " ＋ " + _item2_equip + " ＋ " + _item3_equip);
                        if (!_item1_equip && !_item2_equip && !_item3_equip)
                        {// いずれにも該当しなかった場合
                            Singleton<DialogManager>.instance.OpenCommonMessage(
                                DialogCommonMessage.Type.Simple_Close
                                , StringTable.SPECIFICATION_NOT_WEPON_ELEMENT
                                , () =>
                                {
                                },
                                null,
                                null
                            );
                            return;
                        }
                    }
                    break;

                case ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL:
                case ExcelData_DungeonArea.Type.FIX_EQUIP_RARE:
                    {
                        // ダンジョン進入可能武器
                        int _rarity = (type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL ? 0 : 1);
                        if (type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE){_rarity = 0;} else if (type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER){_rarity = 1;}
                        // _rarity is 0 for FIX_EQUIP_NORMAL and 1 for FIX_EQUIP_RARE. At least one
                        // of slots 0 to 2 must hold an item at or below that rarity, and every one
                        // of slots 3 to 7 must too.
                        Debug.Log("指定レア度:" + _rarity);

                        // キーダンジョン入店可能武器を装備にしているかどうか
                        var _item1_equip = ((int)ItemManager.GetItemData(PlayerManager.ArrayEquip[0]).ItemData.rarity) <= _rarity;
                        var _item2_equip = ((int)ItemManager.GetItemData(PlayerManager.ArrayEquip[1]).ItemData.rarity) <= _rarity;
                        var _item3_equip = ((int)ItemManager.GetItemData(PlayerManager.ArrayEquip[2]).ItemData.rarity) <= _rarity;
                        Debug.Log(_item1_equip + " ＋ " + _item2_equip + " ＋ " + _item3_equip);
                        // キーダンジョンはendで設定した装備以上のレアリティの場合装備できない
                        bool _item4_equip = false;
                        for (int i = 3; i < 8; i++)
                        {
                            // The loop stops at the first slot above the rarity limit, so
                            // _item4_equip ends true only when such a slot exists.
                            _item4_equip = ((int)ItemManager.GetItemData(PlayerManager.ArrayEquip[i]).ItemData.rarity) > _rarity;
                            if(_item4_equip)
                            {
                                break;
                            }
                        }

                        var _equip = !_item1_equip && !_item2_equip && !_item3_equip;
                        // Blocks entry when no main slot meets the limit or any of slots 3 to 7
                        // exceeds it.
                        if (_equip || _item4_equip)
                        {// いずれにも該当しなかった場合
                            Singleton<DialogManager>.instance.OpenCommonMessage(
                                DialogCommonMessage.Type.Simple_Close
                                , StringTable.SPECIFICATION_NOT_EPUIP_RARE
                                , () =>
                                {
                                },
                                null,
                                null
                            );
                            return;
                        }
                    }
                    break;
            }
        }

        // party_data is cleared before the request; the flow continues in CallBackData when the
        // server replies to CallFindParty with the player's level.
        party_data = new List<NiftyNetwork.ReturnData.UserData>();
        Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData(CallBackData)).CallFindParty(PlayerManager.BaseStatus.level);
    }

    //--------------------------------------- フレンド選択時の処理（クエスト開始確認表示） ---------------------------------------

    // フレンド選択時の処理
    public void OnClickFriend(Quest_Friend_Row _row, NiftyNetwork.ReturnData.UserData _data)
    {
        // Switches from the friend list to the confirmation panel for the chosen row.
        type_layout = LayoutType.StartConfirm;
        // Kept so OnClickQuestStart can send this row's user id and pass the row to StartQuest.
        row_select = _row;

        // スクロールビューの子のGameObjectを破棄
        foreach (Transform child in scroll_view.transform)
        {
            if (string.Compare(child.name, "_dummy") == 0)
            {// "_dummy"は破棄しない

                continue;
            }
            Destroy(child.gameObject);
        }
        // スクロールバーの位置をリセット
        scroll_view.ResetPosition();

        // An empty UserName marks the solo row built at the end of CallBackData; the confirm panel
        // is then set up with no friend data.
        if (string.IsNullOrEmpty(_row.UserName))
        {
            layout_confirm.SetFriendData();
        }
        else
        {
            layout_confirm.SetFriendData(_data);
        }

        // 戻るボタン設定
        Singleton<Scene_Home>.Instance.SetBackButton(
            true,
            () =>
            {
                // Back re-runs OnClickArea with a null row, which repeats every entry gate and
                // asks the server for the party again.
                Root_list.SetActive(true);
                layout_confirm.gameObject.SetActive(false);
                this.OnClickArea(select_area_id, null);
            }
        );


        Root_list.SetActive(false);
        layout_confirm.gameObject.SetActive(true);
        label_caption.text = StringTable.LAYOUT_QUEST_CAPTION_CONFIRM;
    }

    //--------------------------------------- クエスト開始時の処理 ---------------------------------------

    private void StartQuest(Quest_Friend_Row _row)
    {
        // Launches the chosen area: it may resolve a random dungeon, spends stamina, records the
        // entry date, then fades and hands the ids to MainGameManager.
        Singleton<AudioManager>.Instance.StopBgm();


        select_friend_row = _row;

        // ランダムダンジョンの場合のダンジョン決定
        if (type_dungeon == DungeonType.Event)
        {// イベント
            // Event dungeons 24 and 26 may be swapped for another id; select_area_list is re-read
            // so stamina and launch use the dungeon actually played.
            select_dungeon_id = CheckIsRandomDungeon(select_dungeon_id, select_area_id);
        }
        select_area_list = excel_data.cell_list[select_dungeon_id];


        // スタミナ消費
        SaveDataManager.Stamina -= select_area_list.list_dungeon_area_data[select_area_id].stamina;
        // After paying, the server is told through StaminaDown when stamina has dropped below the
        // CalcCurrentStamina value.
        if (SaveDataManager.Stamina < Singleton<PlayerManager>.Instance.CalcCurrentStamina()) {
			Singleton<NiftyNetwork>.Instance.StaminaDown ();
		}

        // Stores today's date under the dungeon's list name; IsEntryCheck later reads it through
        // IsDateQuest to apply entry limits.
        SaveDataManager.instance.UpdateDateQuest(select_area_list.list_name, Singleton<NiftyNetwork>.Instance.GetClock().ToShortDateString());

        // 広告フラグ初期化
        SaveDataManager.IsQuestRetryAds = true;

        // 戻るボタンを押せなくする
        InputManager.IsBackKeyAccept = false;
        // フェードアウト
        ScreenManager.FadeIn(0.3f, ScreenManager.FadeColor.Black);
        // The launch runs only after the fade to black finishes.
        ScreenManager.WaitFadeAfterExec(() =>
        {
            // With IsNoAds set, load_idx is forced to 1 so the ad branch is skipped.
            if (SaveDataManager.IsNoAds) load_idx = 1;
            if (load_idx == 0)
            {
                AdManager.Instance.ShowNativeAd(true);
                CommonLib.Singleton<Layout_LoadingAd>.Instance.SetType(Layout_LoadingAd.Type.Quest);
                // 協力プレイ使用時、フレンド情報を初期化
                if (!string.IsNullOrEmpty(_row.UserName))
                {
                    Debug.Log("フレンド上書き");
                    // A chosen partner is passed to PlayerManager and gives FP: 10 when the
                    // partner is not a friend, 30 when it is.
                    Singleton<PlayerManager>.Instance.SetFriend(_row);
                    // FP手に入れる
                    SaveDataManager.Fp = SaveDataManager.Fp + (!_row.IsFriend ? 10 : 30);
                }
                // メインゲーム起動 ＋ ロードシーン起動
                Singleton<MainGameManager>.instance.SetDungeonArea(
                    type_dungeon
                    , select_area_list
                    , select_dungeon_id
                    , select_area_id
                );
                // This branch uses the native-ad loading screen; the else branch uses the tips
                // loading screen after fading back in.
                Singleton<MainGameManager>.instance.SetNativeLoadAd();
            }
            else
            {
                ScreenManager.SetLoadTips(true);
                ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);
                // 協力プレイ使用時、フレンド情報を初期化
                if (!string.IsNullOrEmpty(select_friend_row.UserName))
                {
                    Debug.Log("フレンド上書き");
                    Singleton<PlayerManager>.Instance.SetFriend(select_friend_row);
                    // FP手に入れる
                    SaveDataManager.Fp = SaveDataManager.Fp + (!select_friend_row.IsFriend ? 10 : 30);
                }
                // メインゲーム起動 ＋ ロードシーン起動
                Singleton<MainGameManager>.instance.SetDungeonArea(
                    type_dungeon
                    , select_area_list
                    , select_dungeon_id
                    , select_area_id
                );
                Singleton<MainGameManager>.instance.SetTipsLoad();
            }
            // Advances the cycle as (old + 1) % 3, so 0, 1, 2, 0 …; without IsNoAds every third
            // quest start shows the ad load.
            load_idx = ++load_idx % LOAD_SWITCH_CNT;
        });
    }

    //--------------------------------------- ダンジョン選択リストの生成 ---------------------------------------

    // 入場チェック
    public bool IsEntryCheck(string _list_name, ExcelData_DungeonArea.DungeonAreaData _data)
    {
        // Entry rules run in order: debug pass, remote allow-list, tutorial exclusion, weekday,
        // boss progress, guerrilla time, Mondama window, then the daily entry limit.
        if (this.is_debug_entry)
        {
            return true;
        }

        // Remote-switched dungeons pass as soon as their list name is in the server's pop list; if
        // the name is missing, the remaining tests still apply.
        if (_data.is_switch_remote)
        {
            for (int i = 0; i < CommonLib.Singleton<NiftyNetwork>.instance.GetPopDungeonList().Count; ++i)
            {
                if (_list_name == CommonLib.Singleton<NiftyNetwork>.instance.GetPopDungeonList()[i])
                {
                    return true;
                }
            }
        }

        // チュートリアルダンジョンは表示しない
        if (_data.type == ExcelData_DungeonArea.Type.TUTORIAL)
        { // チュートリアルダンジョンは表示しない

            // Tutorial areas fail every check except the debug flag and the remote pop list.
            return false;
        }

        // 現在時刻
        current_date_time = Singleton<NiftyNetwork>.Instance.GetClock();
        // （日曜日 → 0 木曜日 → 4）
        current_week = (int)current_date_time.DayOfWeek;
        // Refreshing these fields here also moves current_date forward, which later date-change
        // checks in OnClickArea and OnClickQuestStart compare against.
        current_hour = current_date_time.Hour;
        current_date = current_date_time.ToShortDateString();

        // 表示対象外の曜日である場合は入場できない
        if (!_data.is_any_week)
        {// 入場日指定ダンジョンである場合のみ入場制限を行う
            // When is_any_week is false, today's DayOfWeek (Sunday = 0) must appear in the week
            // array.
            bool week_judge = false;
            for (int i = 0; i < _data.week.Length; ++i)
            {
                if (current_week == (int)_data.week[i])
                {
                    week_judge = true;
                    break;
                }
            }
            if (!week_judge)
            {// 入場条件に当てはまらない場合は入場できない

                return false;
            }
        }
        // BOSS別の開催日チェック
        if (_data.type == ExcelData_DungeonArea.Type.BOSS)
        {//ボス
            // Boss areas need a current dungeon index of at least 7; an index of 6 gives 6 / 7 - 1
            // = -1 and fails.
            int index = (SaveDataManager.instance.GetCurrentDungeonIdx() / 7) - 1;
			if (index < 0) {
				return false;
			}
        }
        // 出現時間のチェック
        {
            // 現在の時刻をいれる
            if (_data.is_guerrilla)
            { // 開催時間以外は続行不可
              // 開催前終了後の場合、入場できない
                if ((current_date_time < _data.start_time || current_date_time > _data.limit_time))
                {
                    // Guerrilla areas fail outside start_time to limit_time, both ends included.
                    return false;
                }

                // 時間指定ゲリラ開催の場合、さらに全ての時刻に一致させて入場可能かどうかを調べる
                bool time_judge = true;
                // Inside that range, the clock must also fall in one of today's spans, both ends
                // included. For a 12:00–13:00 span, 12:30 passes and 13:01 fails.
                var today_0h = new System.DateTime(current_date_time.Year, current_date_time.Month, current_date_time.Day, 0, 0, 0);
                for (int i = 0; i < _data.start_span_time.Length; ++i)
                {
                    var start_time = today_0h + _data.start_span_time[i];
                    var end_time = today_0h + _data.end_span_time[i];
                    if (current_date_time >= start_time && current_date_time <= end_time)
                    {
                        time_judge = false;
                        break;
                    }
                }
                if (time_judge)
                {
                    return false;
                }
            }

            //モン魂クエストの場合は条件が違う
            if (_data.type == ExcelData_DungeonArea.Type.MONDAMA)
            {
                // Mondama areas return the result of the open-window check directly and skip the
                // entry-limit test below.
                if (IsModamaDungeonOpen(_data))
                    return true;
                else
                    return false;
            }
        }
        //入場回数のチェック
        bool entry_limit_judge = true;
        // Any positive entry_limit only allows entry when IsDateQuest reports no entry today under
        // this list name.
        if (_data.entry_limit > 0)
        { // 入場制限が掛かっている場合のみ、入場済みかどうかを調べる
            if (Singleton<SaveDataManager>.Instance.IsDateQuest(_list_name, current_date_time.ToShortDateString()))
            {// 入場済みであれば入場できない
                entry_limit_judge = false;
            }
        }
        else
        { // 入場制限がない場合はそのまま入場できる
            entry_limit_judge = false;
        }
        if (entry_limit_judge)
        {// 入場条件に当てはまらない場合は入場できない

            return false;
        }


        // 入場条件に応じて
        return true;
    }

    // ランタムダンジョンであった場合、ダンジョン番号を確定させる
    public int CheckIsRandomDungeon(int _dungeon_id, int _area_id)
    {
        // Dungeon 24 becomes 25 with 10% odds (Random.value below 0.1); dungeon 26 becomes one of
        // 27 to 31; any other id is returned unchanged.
        float DRAGONRATE = 0.1f;

        switch (_dungeon_id)
        {
            case 24:// ドラゴンキューブ2
                if (UnityEngine.Random.value < DRAGONRATE)
                {
                    return 25;
                }
                break;


            // 天空
            case 26:

                //ドラゴンキューブ、そしてトリプルアタックをもっている場合、最後の列の確率を1.5倍する。

                var ratio = new int[,]
                {
                    { 50,  50,  0,  0,  0},
                    { 40,  40, 10, 10,  0},
                    { 10,  10, 35, 35, 10},
                    {  0,   0, 35, 35, 30},
                    {  0,   0,  0,  0,100}
                };
                // Scans all equipped item ids, skipping empty ones, for item ids 171 and 172.
                bool dragon = false;
                bool tripple = false;
                foreach (var _item_id in PlayerManager.ArrayEquip)
                {
                    if (_item_id.Length <= 0)
                    {
                        continue;
                    }
                    Item._Data _item_data = null;
                    _item_data = ItemManager.GetItemData(_item_id);

                    dragon = (_item_data.item_id == 171) ? true : dragon;
                    tripple = (_item_data.item_id == 172) ? true : tripple;
                }

                if (dragon && tripple)
                {
                    // Each row is the weight set for one area id, and _area_id must be 0 to 4.
                    // With both items, only the last weight grows; in area 3 it goes from 30 to
                    // 45.
                    ratio[_area_id, 4] = (int)(ratio[_area_id, 4] * 1.5f);
                }
                else if (dragon)
                {
                    // With 171 only, weights 0 and 2 rise by half and 1 and 3 fall by half,
                    // truncated to int; area 1 changes from 40,40,10,10,0 to 60,20,15,5,0.
                    ratio[_area_id, 0] = (int)(ratio[_area_id, 0] * 1.5f);
                    ratio[_area_id, 1] = (int)(ratio[_area_id, 1] * 0.5f);
                    ratio[_area_id, 2] = (int)(ratio[_area_id, 2] * 1.5f);
                    ratio[_area_id, 3] = (int)(ratio[_area_id, 3] * 0.5f);
                }
                else if (tripple)
                {
                    // With 172 only, the shifts are mirrored: weights 1 and 3 rise by half, and 0
                    // and 2 fall by half.
                    ratio[_area_id, 0] = (int)(ratio[_area_id, 0] * 0.5f);
                    ratio[_area_id, 1] = (int)(ratio[_area_id, 1] * 1.5f);
                    ratio[_area_id, 2] = (int)(ratio[_area_id, 2] * 0.5f);
                    ratio[_area_id, 3] = (int)(ratio[_area_id, 3] * 1.5f);
                }

                // The table is 5 by 5, so its row count also serves as the number of weights.
                float[] _ratios = new float[ratio.GetLength(0)];
                for (int i = 0; i < _ratios.Length; ++i)
                {
                    _ratios[i] = ratio[_area_id, i];
                }

                // SystemCalc.GetRandomIndex picks an index from the weights; that index is an
                // offset from dungeon 27.
                int _result = SystemCalc.GetRandomIndex(_ratios);
                return 27 + _result;
        }

        return _dungeon_id;
    }

    //--------------------------------------- クエスト開始処理（フレンド選択確認） ---------------------------------------

    // 確認画面Yesボタンタップ時
    public void OnClickQuestStart()
    {
        // Event dungeons are checked again for a date change and entry rules right before launch,
        // since time passes on the confirmation panel.
        if (type_dungeon == DungeonType.Event)
        {// イベント
            if (!SystemCalc.CheckMatch(current_date, Singleton<NiftyNetwork>.Instance.GetClock().ToShortDateString()))
            {
                Singleton<DialogManager>.Instance.OpenCommonMessage(
                    DialogCommonMessage.Type.Simple_Close
                    , StringTable.LAYOUT_QUEST_WEEK_CHANGE
                    , () =>
                    {
                        Open();
                    }
                    , null
                    , null
                );
                return;
            }

            // 入場チェック
            if (!IsEntryCheck(excel_data.cell_list[select_dungeon_id].list_name, excel_data.cell_list[select_dungeon_id].list_dungeon_area_data[select_area_id]))
            {// 入場条件に当てはまらない場合は入場できない
                Singleton<DialogManager>.Instance.OpenCommonMessage(
                    DialogCommonMessage.Type.Simple_Close
                    , StringTable.LAYOUT_QUEST_ENTRY_FAILURE
                    , () =>
                    {
                        Open();
                    }
                    , null
                    , null
                );
                return;
            }

        }

        // The server is told of the pairing; the second argument says whether a real partner was
        // chosen, and StartQuest runs only on a successful reply.
        Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData((returnval) =>
        {
            // 共闘申請
            // もし、失敗した場合強制終了
            if (!returnval.success)
            {
                Debug.Log("失敗");
                return;
            }

            StartQuest(row_select);

        })).CallTogether(row_select.UserId, !string.IsNullOrEmpty(row_select.UserName));
    }

    // リスト抽出用
    private void CallBackData(NiftyNetwork.ReturnData value)
    {
        // もし、失敗した場合強制終了
        if (!value.success)
        {
            // On a failed party search nothing changes on screen and the area list stays shown.
            Debug.Log("失敗");
            return;
        }
        Debug.Log("成功");

        // party_data holds the server's candidates; count below starts as their number and sets
        // where the solo row goes.
        party_data = value.party.party;

        label_caption.text = StringTable.LAYOUT_QUEST_CAPTION_FRIEND;
        label_caption.transform.SetLocalScaleX(1f);

        // スクロールビューの子のGameObjectを破棄
        foreach (Transform child in scroll_view.transform)
        {
            if (string.Compare(child.name, "_dummy") == 0)
            {// "_dummy"は破棄しない

                continue;
            }
            Destroy(child.gameObject);
        }

        int cnt = 0;    // リストに表示したアイテムの数
        int count = party_data.Count;

        // モーション格納用
        this.ListData = new List<MotionTween>();

        //モーション開始
        motionTweenManager.StartMotion();

        //====================================================
        // スワップ武器（下記アイテム）の場合は協力プレイ不可
        //----------------------------------------------------
        // ロングソード
        // バスターソード
        // じゃまけん
        // ランスロット
        // あーげほら
        // すいーやーびす
        // ぴーすろーど
        // Shuxx-Z"jue"
        // ヒカリノツルギ
        //====================================================
        var _contain_swap = false;
        // Areas with a fixed weapon, element or equipment rule disable party play and the equip
        // button, so only the solo row is listed.
        if (select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEPON_AX
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEPON_SWORD
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEAPON_WIND
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEAPON_DARK
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL
            || select_area_list.list_dungeon_area_data[select_area_id].type == ExcelData_DungeonArea.Type.FIX_EQUIP_RARE)
        { // 協力プレイ不可武器に該当します
            _contain_swap = true;
        }
        Singleton<Window_PlayerStatus>.instance.SetEquipButtonEnable(!_contain_swap);



        if (!_contain_swap)
        {
            for (int i = 0; i < party_data.Count; ++i)
            {
                // ゲームオブジェクトを生成し、格納
                var obj = NGUITools.AddChild(scroll_view.gameObject, prefab_friend_row);
                // Friend row i is placed at 430 - 240 * i, and its tween delay is i times the
                // interval.
                var row = obj.GetComponent<Quest_Friend_Row>();

                // リストの位置に配置
                obj.transform.SetLocalPosition(0f, LIST_START_FRIEND_Y + i * LIST_OFFSET_FRIEND_Y, 0f);

                row.act_click = OnClickFriend;

                row.SetData(party_data[i]);
                cnt++;

                this.ListData.Add(obj.GetComponent<MotionTween>());
                this.ListData[i].StartMotion(i * MotionTween.LIST_INTERVAL_TIME);
            }
        }
        else
        {// 協力プレイ不可武器の場合はフレンドを表示しない
            count = 0;
        }

        // ForeverAlone用データを入れとく
        // ゲームオブジェクトを生成し、格納
        var obj2 = NGUITools.AddChild(scroll_view.gameObject, prefab_friend_row);
        // The solo row goes after the friend rows at 430 - 240 * count; with 3 friends it sits at
        // -290, and with party play disabled it sits at the top.
        var row2 = obj2.GetComponent<Quest_Friend_Row>();

        // リストの位置に配置
        obj2.transform.SetLocalPosition(0f, LIST_START_FRIEND_Y + count * LIST_OFFSET_FRIEND_Y, 0f);

        row2.label_name.text = StringTable.LAYOUT_QUEST_NO_FRIED;
        // Set up without user data; OnClickFriend sees its empty UserName and builds a
        // confirmation with no partner.
        row2.SetData();

        row2.act_click = OnClickFriend;

        // cnt includes the solo row, so the background is sized for every row in the list.
        cnt++;

        obj2.GetComponent<MotionTween>().StartMotion(0);

        // 戻るボタン設定
        Singleton<Scene_Home>.Instance.SetBackButton(
            true,
            () =>
            {
                // Back from the friend list rebuilds the area list for the same dungeon, leaving
                // the confirm data as it was.
                this.OnClickDungeon(select_dungeon_id, null);
            }
        );
        // ダミーのサイズを設定
        float dummy_size = DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * cnt ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * cnt - DUMMY_SIZE_HEIGHT);
        // Height is max(1120, 206 * cnt), using the dungeon-row step even though friend rows are
        // 240 apart.
        sp_dummy.SetRect(0f, 0f, DUMMY_SIZE_WIDTH, dummy_size);
        sp_dummy.transform.SetLocalPositionX(-50f);
        sp_dummy.transform.SetLocalPositionY(-((dummy_size - DUMMY_SIZE_HEIGHT) / 2f));
        // コライダーのサイズを設定
        col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, dummy_size);

        // スクロールバーの位置をリセット
        scroll_view.ResetPosition();

    }

    // バックアクション
    public override bool DoBack()
    {
        // クエストトップ（ダンジョン選択）以外
        if (Singleton<Scene_Home>.Instance.CurrentRoot == Scene_Home.Root.Home && type_layout != LayoutType.DungeonSelect)
        {
            // Below the dungeon list on the Home root, the back key triggers the on-screen back
            // button unless a dialog is open, and returns true in both cases to consume the key.
            if (!Singleton<DialogManager>.Instance.IsShowDialog()) Singleton<Scene_Home>.Instance.OnClickBackButton();
            return true;
        }
        return false;
    }

    // ダンジョンタイプ
    public enum DungeonType
    {
        /// <summary>
        /// Chooses which table Open loads and which list root is shown; OnClickDungeonTypeSwitch
        /// toggles it.
        /// </summary>
        Normal = 0,
        Event = 1,
    }

    // レイアウトタイプ
    public enum LayoutType
    {
        /// <summary>
        /// Set in order by Open, OnClickDungeon, OnClickArea and OnClickFriend; only DoBack reads
        /// it.
        /// </summary>
        DungeonSelect = 0,
        AreaSelect = 1,
        FriendSelect = 2,
        StartConfirm = 3,
    }
}
