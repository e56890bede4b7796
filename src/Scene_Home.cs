/*
 * Drives the home scene: it picks which of three root objects (home, main game, colosseum) is
 * visible, and which home sub-layout is active and highlighted in the menu frame. It also passes
 * per-frame updates and back-key handling down to the layouts as a task. Each menu button calls
 * SetCurrentLayout, which shows only the layout whose array index equals the enum value. On
 * entering Home it saves and, after an optional login connection, opens navigator dialogs for the
 * last quest or colosseum result. Start sets the Home root and layout, then either begins the
 * tutorial dungeon, resumes a saved dungeon, or fades in and runs CheckOutTimeEvent.
 * CheckOutTimeEvent shows pending grant and result dialogs one at a time, re-entering itself as
 * each closes, before the login navigator. The two write-only flag setters are read and cleared
 * once by CheckAfterNotiyDialog.
 */
using System;
using UnityEngine;
using CommonLib;

/// <summary>
/// シーンホーム
/// </summary>
public class Scene_Home:Singleton<Scene_Home>
{
    /// <summary>
    /// レイアウト種類
    /// </summary>
    public enum Layout
    {
        /// <summary>
        /// The numeric value of each member is used as an index into array_obj_layout and
        /// array_sp_frame, so both arrays must list their entries in this exact order and have at
        /// least ten elements.
        /// </summary>
        Home,
        Quest,
        Item,
        Shop,
        Gacha,
        Etc,
        Colosseum,
        Bar,
        LegionBranch,
        Debug,
    }

    /// <summary>
    /// ルート種類
    /// </summary>
    public enum Root
    {
        /// <summary>
        /// Each value selects which one of obj_root_home, obj_root_maingame and obj_root_colosseum
        /// _SetRoot leaves active.
        /// </summary>
        Home,
        MainGame,
        Colosseum,
    }

    const float POS_CAPTION_OUT = -700f;                                //!< キャプション位置（外）
    const float POS_CAPTION_IN = -380f;                                 //!< キャプション位置（内）
    /// <summary>
    /// Used only as the recipient in the mailto link built by OnClickBetaPost.
    /// </summary>
    const string SUPPORT_MAIL_ADDRESS = "help@app-support.example";     //!< サポートメールアドレス
    /// <summary>
    /// Appended after each device-info line in the mail body before the whole body is URL-escaped.
    /// </summary>
    const string NEW_LINE_STRING = "\n";                                //!< 改行文字列

    /// <summary>
    /// Indexed by (int)Layout in SetCurrentLayout, so element order must match the Layout enum;
    /// DoInit, DoUpdate and DoBack walk every element, inactive ones included.
    /// </summary>
    [SerializeField] public BaseTask[] array_obj_layout = null;         //!< レイアウト
    /// <summary>
    /// Hidden from the inspector, so it must be assigned from code before DoInit and DoUpdate run,
    /// or both will throw on the null reference.
    /// </summary>
    [HideInInspector] public HomeObj home_obj;                          //!< ホームオブジェクト

    [SerializeField] public GameObject obj_panel_common;                        //!< コモン深度パネル
    [SerializeField] public UITexture tex_common_back;                          //!< コモンテクスチャ
    
    [SerializeField] public GameObject[] array_prefab_preload;          //!< プリロードオブジェクト

    [SerializeField] public GameObject obj_root_home;                   //!< ホームルートオブジェクト
    [SerializeField] public GameObject obj_root_maingame;               //!< メインルートオブジェクト
    [SerializeField] public GameObject obj_root_colosseum;              //!< コロシアムルートオブジェクト

    [SerializeField] public GameObject obj_menu_home;                   //!< メニューホームオブジェクト
    [SerializeField] public GameObject obj_back_button;                 //!< バックボタンオブジェクト
    [SerializeField] public GameObject obj_other_button;                //!< 他ボタンオブジェクト

    [SerializeField] public GameObject obj_navigator_button;                    //!< ネビゲーターボタンオブジェクト
    /// <summary>
    /// One frame per Layout value, in enum order; SetCurrentLayout tints the frame whose index
    /// matches the current layout.
    /// </summary>
    [SerializeField] public UISprite[] array_sp_frame;                  //!< フレームスプライト群
    /// <summary>
    /// Callback for the back button, replaced on every SetBackButton call, including with null.
    /// </summary>
    System.Action act_back = null;                                      //!< バックアクション
    
    bool is_login_navi = false;                                         //!< ログインネビゲーター判定
    /// <summary>
    /// Write-only; when true, CheckAfterNotiyDialog shows the boss-area release message once and
    /// then resets it to false.
    /// </summary>
    public bool IsReleseBossArea { set { is_release_boss_area = value; } } //!< ボスエリアの解放判定
    bool is_release_boss_area = false;                                  //!< ボスエリアの解放判定
    /// <summary>
    /// Write-only; when true, CheckAfterNotiyDialog opens the market confirm dialog once and then
    /// resets it to false.
    /// </summary>
    public bool IsReviewDialog { set { is_review_dialog = value; } }    //!< レビューダイアログ起動判定
    bool is_review_dialog = false;                                      //!< レビューダイアログ起動判定

    /// <summary>
    /// Read by DoBack to decide whether the back key first returns to the Home layout.
    /// </summary>
    Layout current_layout = Layout.Home;                                //!< カレントレイアウト
    /// <summary>
    /// Read by DoBack: back-key handling runs only while this is Root.Home.
    /// </summary>
    Root current_root = Root.Home;                                      //!< カレントルート

    public Root CurrentRoot { get { return current_root; } }            //!< カレントルート

    //! コモンテクスチャ取得
    public static GameObject ObjTexCommon {get{return Scene_Home.instance.tex_common_back.gameObject;}}

    //! コモンパネル取得
    public static GameObject ObjPanelCommon {get{return Scene_Home.instance.obj_panel_common;}}

    /// <summary>
    /// ルートを設定
    /// </summary>
    public static void SetRoot( Root _root )
    {
        // The static wrapper lets other code switch roots without holding a reference, but it
        // relies on the singleton instance already existing.
        instance._SetRoot( _root );
    }

    //! バックボタンクリック反応
    public void OnClickBackButton()
    {
        // The null check makes a back button that was enabled without an action do nothing when
        // clicked.
        if( act_back != null )
            act_back();
    }

    /// <summary>
    /// バックボタンの設定
    /// </summary>
    public void SetBackButton( bool _enable,System.Action _act = null )
    {
        // Showing and hiding the button, and replacing the callback, always happen together, so
        // disabling the button also drops any earlier callback.
        obj_back_button.SetActive( _enable );
        act_back = _act;
    }

    //! ボタンホームクリック反応
    public void OnClickHome()
    {
        // Every layout button follows this pattern: switch layout first, then open it, so the
        // layout's Open sees it already active and the menu state already reset.
        SetCurrentLayout( Layout.Home );
        Layout_Home.Instance.Open();
    }

    //! ボタンクエストクリック反応
    public void OnClickQuest()
    {
        SetCurrentLayout( Layout.Quest );
        Layout_Quest.Instance.Open();
    }

    //! ボタンアイテムクリック反応
    public void OnClickItem()
    {
        SetCurrentLayout( Layout.Item );
        Layout_Item.Instance.Open();
    }

    //! ボタン商店クリック反応
    public void OnClickShop()
    {
        SetCurrentLayout( Layout.Shop );
        Layout_Shop.Instance.Open();
    }

    //! ボタンガチャクリック反応
    public void OnClickGacha()
    {
        SetCurrentLayout( Layout.Gacha );
        Layout_Gacha.Instance.Open();
    }

    //! ボタンその他クリック反応
    public void OnClickEtc()
    {
        SetCurrentLayout( Layout.Etc );
        Layout_Etc.Instance.Open();
    }

    //! ボタンコロシアムクリック反応
    public void OnClickColosseum()
    {
        SetCurrentLayout( Layout.Colosseum );
        Layout_Colosseum.Instance.Open();
    }

    //! ボタン酒場クリック反応
    public void OnClickBar()
    {
        SetCurrentLayout( Layout.Bar );
        Layout_Bar.Instance.Open();
    }

    //! ボタン掲示板クリック反応
    public void OnClickBBS()
    {
        // The info board opens on every click; the read count and notify icon change only when new
        // items exist.
        DialogManager.Instance.OpenWebView( DialogWebView.Type.Info );

        // 既読
        if( SaveDataManager.InfoBoardCnt < NiftyNetwork.Instance.GetInfoNum() )
        {
            // Saving the current info count as the read count makes the comparison above false
            // until the count rises again, which hides the notify icon until then.
            SaveDataManager.InfoBoardCnt = NiftyNetwork.Instance.GetInfoNum(); // 既読回数セーブ
            Layout_Home.Instance.obj_board_notify.SetActive( false ); // 通知アイコン消す
        }
    }
    //! ボタン支部クリック反応
    public void OnClickLegionBranch()
    {
        SetCurrentLayout( Layout.LegionBranch );
        Layout_LegionBranch.Instance.Open();
    }

    //! ボタンヘルプクリック反応
    public void OnClickHelp()
    {
        // Opens the help page in the shared web view dialog; the current layout is not changed.
        DialogManager.Instance.OpenWebView( DialogWebView.Type.Help );
    }

    //! ボタンナビゲータークリック反応
    public void OnClickNavigator()
    {
        // The close callback is empty, so closing the navigator opened from the home button
        // triggers nothing further.
        DialogManager.Instance.OpenNavigator( () =>{} ,ExcelData_Navigator.SceneType.HomeCall );
    }

    //! ボタンベータポストクリック反応
    public void OnClickBetaPost()
    {
        string device = SystemInfo.deviceModel;	// 機種名
        string subject = StringTable.MAIL_SUBJECT_BETA;
        // The body starts with two fixed caution texts; the device lines are appended below them.
        string body = StringTable.MAIL_BETA_CATION + "\n\n" + StringTable.MAIL_SYSTEM_CATION + "\n";

        body += "device   : "+device + NEW_LINE_STRING;
        body += "os       : "+SystemInfo.operatingSystem + NEW_LINE_STRING;
        body += "version  : "+BuildSetting.version + NEW_LINE_STRING;
        body += "language : "+Application.systemLanguage.ToString() + NEW_LINE_STRING;

        // Escaping is needed because the body and subject go into a mailto query string. For
        // example, a space becomes %20 and a newline becomes %0A, so the mail client rebuilds the
        // line breaks.
        body = System.Uri.EscapeDataString( body );
        subject = System.Uri.EscapeDataString( subject );        

        // Hands the mailto link to the OS, so the result depends on a mail app being installed;
        // nothing here reports whether it opened.
        Application.OpenURL( "mailto:" + SUPPORT_MAIL_ADDRESS + "?subject=" + subject + "&body=" + body );
    }

    //! ボタンデバッグクリック反応
    public void OnClickDebug()
    {
        SetCurrentLayout( Layout.Debug );
        Layout_Debug.Instance.Open();
    }


    // ------------------------------------------
    // 
    // Private
    // 
    // ------------------------------------------
    
    /// <summary>
    /// カレントレイアウトセット
    /// </summary>
    void SetCurrentLayout( Layout _layout )
    {
        // All layouts are hidden first so exactly one stays active after the next line.
        foreach( var obj in array_obj_layout )
        {
            obj.gameObject.SetActive( false );
        }

        // Casting the enum to an index means a shorter or reordered array shows the wrong layout
        // or throws out of range.
        array_obj_layout[ (int)_layout ].gameObject.SetActive( true );
        current_layout = _layout;
        // Any back button set by the previous layout is hidden and its callback cleared; a layout
        // that needs one must set it again after opening.
        SetBackButton( false );
        // The other and navigator buttons are shown only on the Home layout.
        obj_other_button.SetActive( _layout == Layout.Home );
        obj_navigator_button.SetActive( _layout == Layout.Home );

        // Closes the item window in its HOME mode so it does not stay open over the new layout.
        Window_Item.Instance.Close( Window_Item.Mode.HOME );


        tex_common_back.color = Color.white;
        for( int i = 0 ; i < array_sp_frame.Length ; i++){
            // Highlights only the frame matching the new layout. For example, Layout.Shop is 3, so
            // array_sp_frame[3] gets ColorTable.SortFrameEnable and all other frames turn white.
            array_sp_frame[i].color = (i != (int)_layout)? Color.white : ColorTable.SortFrameEnable;
        }
        // The equip button on the player status window is disabled only while the Item layout is
        // shown.
        Window_PlayerStatus.Instance.SetEquipButtonEnable( _layout != Layout.Item );

        switch( _layout )
        {
        case Layout.Home:
            // Saving happens on every entry to the Home layout, including the first one made from
            // Start.
            SaveDataManager.Instance.Save(); // 通知の時間で自動セーブ
            
            // 日付が変更していればログイン
            if( NiftyNetwork.Instance.CheckChangeDay() )
                DialogManager.Instance.StartConnect( (NiftyNetwork.ReturnData _data) =>
                                                       {
                                                           // After the time call returns, the login date is
                                                           // checked against the server time before
                                                           // CheckNavigator runs, so navigator dialogs wait for
                                                           // the connection.
                                                           SaveDataManager.Instance.CheckLoginDateTime( _data.time.nowDateTime );
                                                           CheckNavigator();
                                                       } ).CallTime();
            else
                CheckNavigator();
            break;
        }
    }


    /// <summary>
    /// Opens the navigator that matches the last quest result, then the one for the colosseum
    /// result. Called only when the Home layout is entered.
    /// </summary>
    void CheckNavigator()
    {
        switch( MainGameManager.QuestResult )
        {
        case MainGameManager.Result.Success:
            // Resetting to Default before opening the dialog means each quest result is reported
            // once, even if Home is entered again.
            MainGameManager.QuestResult = MainGameManager.Result.Default;
            // Tutorial slot 1 at zero or below means the first post-quest navigator has not been
            // seen yet.
            if( SaveDataManager.Instance.GetTutorialData( 1 ) <= 0 )
            { // ネビゲーターを見ていない場合
                DialogManager.Instance.OpenNavigator( () =>
                                                           { SaveDataManager.Instance.SetTutorialData( 1 ,1 ); // ネビゲーター見たことにする
                                                           },
                                                       ExcelData_Navigator.SceneType.TutorialHome );
                // Returning here skips the colosseum check below and CheckAfterNotiyDialog for
                // this visit.
                return;
            }
            else
            {
                DialogManager.Instance.OpenNavigator( () =>
                                                           {
                                                               // The boss-area and market messages are queued only
                                                               // after the post-quest navigator closes.
                                                               CheckAfterNotiyDialog();
                                                           },
                                                       ExcelData_Navigator.SceneType.QuestAfter );
            }
            break;
        // A failed quest also resets the result but shows the game-over navigator with an empty
        // close callback.
        case MainGameManager.Result.Failure:
            MainGameManager.QuestResult = MainGameManager.Result.Default;
            DialogManager.Instance.OpenNavigator( () =>{} , ExcelData_Navigator.SceneType.QuestGameOver );
            break;
        }

        // Checked after the quest result, so returning from a quest and having a colosseum result
        // can open two navigators in the same call.
        switch( ColosseumBase.instance.CheckResult() )
        {
        case ColosseumBase.Result.None:
            break;
        case ColosseumBase.Result.Win:
            DialogManager.Instance.OpenNavigator( () =>{} , ExcelData_Navigator.SceneType.ColosseumWin );
            break;
        case ColosseumBase.Result.Lose:
            DialogManager.Instance.OpenNavigator( () =>{} , ExcelData_Navigator.SceneType.ColosseumLose );
            break;
        }
    }

    //! メッセージダイアログリチェック
    public void CheckAfterNotiyDialog( )
    {
        if( is_release_boss_area )
        {
            is_release_boss_area = false;

            // Integer division by the boss-area divisor, minus one, gives a zero-based area index.
            // For example, index 25 with a divisor of 10 gives 25/10-1 = 1; an index below the
            // divisor gives -1, which the range check rejects.
            int set_idx = SaveDataManager.Instance.GetCurrentDungeonIdx(false) / CommonDefine.EVENT_DUNGEON_BOSS_AREA_DIR - 1; // エリアの数を算出
            var data = DatabaseManager.DungeonAreaEvent.GetList( CommonDefine.EVENT_DUNGEON_BOSS_AREA_IDX ); // IDは何でもいい

            // ボス：＠の出現条件が解放されました。
            if( set_idx >= 0 && set_idx < data.list_dungeon_area_data.Count  )
            {
                // The message template has its <dungeon> and <area> placeholders replaced by the
                // list name and the chosen area's name.
                DialogManager.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close ,
                                                         StringTable.LAYOUT_QUEST_DUNGEON_BOSS_AREA_RELEASE
                                                         .Replace("<dungeon>",data.list_name)
                                                         .Replace("<area>",data.list_dungeon_area_data[set_idx].name) ,
                                                         () =>{} );
            }
        }
        
        // Checked separately from the boss flag, so both messages may be opened in the same call.
        if( is_review_dialog )
        {
            is_review_dialog = false;

            DialogManager.Instance.OpenCommonMessage( DialogCommonMessage.Type.Confirm , StringTable.REVIEW_PLEASE_TEXT ,
                                                     () =>
                                                         {
                                                         },
                                                     () =>
                                                         {
                                                             // Only the second of the three confirm callbacks
                                                             // opens the market page; the others do nothing.
                                                             Application.OpenURL( StringTable.MARKET_URL_ANDROID ); // 開始
                                                             SaveDataManager.ReviewDialogCnt = 8; // レビュー回数確認を抑制
                                                         },
                                                     () =>
                                                         {
                                                         } );
        }
    }

    /// <summary>
    /// ルート設定
    /// </summary>
    void _SetRoot( Root _root )
    {
        // Each case activates exactly one root object and hides the other two; only Home also
        // resets game state.
        switch( _root )
        {
        case Root.Home:
            // Returning home restores normal time scale, clears both logs and the enemy and
            // main-game managers, and fully recovers the player before showing the home objects.
            ScreenManager.IsTitleExec = false;
            Time.timeScale = 1.0f;
            Window_Log.Clear();
            Window_SkillLog.Clear();
            CommonLib.Singleton<EnemyManager>.Instance.Clear();
            CommonLib.Singleton<MainGameManager>.Instance.Clear();
            PlayerManager.Instance.AllRecovery();
            obj_root_home.SetActive( true );
            obj_menu_home.SetActive( true );
            obj_root_maingame.SetActive( false );
            obj_root_colosseum.SetActive( false );
            Window_PlayerStatus.Instance.gameObject.SetActive( true );
            Camera.main.backgroundColor = ColorTable.HomeBackground;
            Window_PlayerStatus.Instance.gameObject.SetActive( true );
            break;
        case Root.MainGame:
            obj_root_home.SetActive( false );
            obj_menu_home.SetActive( false );
            obj_root_maingame.SetActive( true );
            obj_root_colosseum.SetActive( false );
            // The player status window is hidden in the main-game and colosseum roots and shown
            // again only by the Home case.
            Window_PlayerStatus.Instance.gameObject.SetActive( false );
            break;
        case Root.Colosseum:
            obj_root_home.SetActive( false );
            obj_menu_home.SetActive( false );
            obj_root_maingame.SetActive( false );
            obj_root_colosseum.SetActive( true );
            Window_PlayerStatus.Instance.gameObject.SetActive( false );
            break;
        }

        // Stored after the switch, so a value outside the three cases still becomes current while
        // changing no objects.
        current_root = _root;
    }


    //! 期間限定貰えるフラグチェック
    public void CheckOutTimeEvent()
    {
        // ベータプレイ
        if( SaveDataManager.Instance.IsCheckInpuptSerial( "gLxAG8" ) && !SaveDataManager.Instance.IsCheckInpuptSerial( "u6KKUE" ) )
        {
            // The nickname entry for the beta-play achievement; its confirmed state decides
            // whether the grant below still has to run.
            var data_nick_beta = DatabaseManager.NickName.GetDataAtAchiveType( ExcelData_Nickname.AchieveType.BETA_PLAY );
            if( SaveDataManager.Instance.GetNicknameConfirmed( data_nick_beta.OrignName ) == -1){ // まだチェックできていない
                // The orb total is sent to the server as the current value plus 900. Only on
                // success are the nickname released, the same 900 added locally and the data
                // saved; a failed connection loads the title scene.
                DialogManager.Instance.StartConnect( (NiftyNetwork.ReturnData _data) => {
                        if( !_data.success )
                        {
                            Layout_Etc.Instance.LoadTitleScene();
                        }else{
                            SaveDataManager.Instance.SetReleaseNickname( data_nick_beta.OrignName );
                            SaveDataManager.Orb += 900;
                            AchievementManager.CalcNickname();
                            SaveDataManager.Instance.Save();
                            // Re-runs the whole check after the grant; this branch is skipped only
                            // once GetNicknameConfirmed no longer returns -1 for the beta
                            // nickname.
                            CheckOutTimeEvent();
                        }
                    } ).CallSetOrb( SaveDataManager.Orb + 900 );
                return;
            }
        }

        // ベータクリア
        if( SaveDataManager.Instance.IsCheckInpuptSerial( "u6KKUE" ) )
        {
            var data_nick_beta = DatabaseManager.NickName.GetDataAtAchiveType( ExcelData_Nickname.AchieveType.BETA_PLAY );
            var data_nick_clear = DatabaseManager.NickName.GetDataAtAchiveType( ExcelData_Nickname.AchieveType.BETA_CLEAR );
            // Both nicknames must still be unconfirmed; if either was already handled, this grant
            // is skipped.
            if( SaveDataManager.Instance.GetNicknameConfirmed( data_nick_beta.OrignName ) == -1
                && SaveDataManager.Instance.GetNicknameConfirmed( data_nick_clear.OrignName ) == -1 ){ // まだチェックできていない
                DialogManager.Instance.StartConnect( (NiftyNetwork.ReturnData _data) => {
                        if( !_data.success )
                        {
                            Layout_Etc.Instance.LoadTitleScene();
                        }else{
                            SaveDataManager.Instance.SetReleaseNickname( data_nick_clear.OrignName );
                            SaveDataManager.Instance.SetReleaseNickname( data_nick_beta.OrignName );
                            // Both grants are added together as 900+1100 = 2000, matching the
                            // total sent to the server below.
                            SaveDataManager.Orb += 900+1100;
                            AchievementManager.CalcNickname();
                            SaveDataManager.Instance.Save();
                            CheckOutTimeEvent();
                        }
                    } ).CallSetOrb( SaveDataManager.Orb + 900+1100 );
                return;
            }
        }

        // Marks the start of a chain of dialogs; it is cleared only once every check below falls
        // through, so any early return leaves it set until a later call.
        DialogManager.Instance.ChainSet( true );

        // コロシアムバックアップ結果取得ダイアログを生成
        if( ( SaveDataManager.ColosseumWinCnt != SaveDataManager.LocalWinCnt
              || SaveDataManager.ColosseumLoseCnt != SaveDataManager.LocalLoseCnt )
        )
        {
            // Shown when the saved colosseum win or lose counts differ from the local counts; the
            // close callback re-enters this method to look for the next pending dialog.
            DialogManager.Instance.OpenOutTimeColosseumResult(
                () =>
                {
                    CheckOutTimeEvent( );
                });
            return;
        }

        // 挨拶
        if( SaveDataManager.temp_greeting_cnt > 0)
        {
            // The greeting, together and cheer results are each shown while their temporary count
            // is above zero, one per pass, every one re-entering this method when closed.
            DialogManager.Instance.OpenGreetingResult(
                () =>
                {
                    CheckOutTimeEvent( );
                });
            return;
        }

        // 一緒
        if( SaveDataManager.temp_togerther_cnt > 0)
        {
            DialogManager.Instance.OpenTogertherResult(
                () =>
                {
                    CheckOutTimeEvent( );
                });
            return;
        }

        // エール
        if( SaveDataManager.temp_cheer_cnt > 0)
        {
            DialogManager.Instance.OpenCheerResult(
                () =>
                {
                    CheckOutTimeEvent( );
                });
            return;
        }

        // イベントダイアログ
        if( !EventRewardManager.IsCheckCurrentEventReward() )
        {
            // A reward dialog opens only when the current event reward is not yet checked and
            // CreateEventReward returns a non-empty text.
            string event_reward = EventRewardManager.CreateEventReward();
            if( !string.IsNullOrEmpty( event_reward ) )
            {
                DialogManager.Instance.OpenEventReward( event_reward ,
                    () =>
                    {
                        CheckOutTimeEvent( );
                    });
                return;
            }
        }
        
        DialogManager.Instance.ChainSet( false );

        // Reached only when no dialog above is pending: the chain flag is cleared, the fade closed
        // and the login navigator opened.
        DialogManager.Instance.CloseFade();
        DialogManager.Instance.OpenNavigator( () =>{} , ExcelData_Navigator.SceneType.LogIn );
    }

    /// <summary>
    /// 毎フレーム更新
    /// </summary>
    public override void DoUpdate( )
    {
        // Every layout is updated each frame, whether or not it is active, followed by the home
        // object.
        foreach( var obj in array_obj_layout )
        {
            obj.DoUpdate();
        }
        home_obj.DoUpdate();
    }


    /// <summary>
    /// 初回起動
    /// </summary>
    public override void DoInit()
    {
        // Layouts are initialised before home_obj, and auto-save is turned on only after all of
        // them.
        foreach( var obj in array_obj_layout ){
            obj.DoInit();
        }

        home_obj.DoInit();
        SaveDataManager.IsAutoSave = true;
    }

    //! アウェイク
    new void Awake()
    {
        // The base Awake runs first so the singleton instance is set before the title scene object
        // is hidden.
        base.Awake();
        Scene_Title.Instance.gameObject.SetActive( false );
    }


    //! スタート
    void Start()
    {
        // UITaskに登録
        TaskManager.Add( Window_Item.Instance );
        // The windows are registered with the task manager before the scene itself, which is added
        // only after the Home root and layout are set.
        TaskManager.Add( Window_Equip.Instance );
        TaskManager.Add( Window_Log.Instance );
        TaskManager.Add( Window_SkillLog.Instance );
        TaskManager.Add( Window_PlayerStatus.Instance );

        // Equipment stats are calculated before the game parameters are set up and before any
        // layout opens.
        PlayerManager.CalcEquipStatus( false ); // 装備品の計算

        // ゲームパラメーターのセットアップ
        MainGameManager.Instance.SetUp();
        
        // The root must be set before the layout, because SetCurrentLayout on Home saves and may
        // start a login connection and navigator dialogs.
        SetRoot( Root.Home );
        SetCurrentLayout( Layout.Home );
        Layout_Home.Instance.Open();
        TaskManager.Add( this );

        // Both ad calls are skipped when the no-ads flag is set.
        if( ! SaveDataManager.IsNoAds ) AdManager.Instance.RefreshNativeAd();

        // バナーの表示
        if( ! SaveDataManager.IsNoAds ) AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM , true );

        // チュートリアルの開始
        if( SaveDataManager.Instance.GetTutorialData( 0 ) <= 0 )
        {
            // Tutorial slot 0 at zero or below means the tutorial has not started; event list 22
            // is loaded, starting from dungeon 0 and area 0.
            var dungeon_area_data = DatabaseManager.DungeonAreaEvent.GetList( 22 );
            MainGameManager.Instance.SetDungeonArea( Layout_Quest.DungeonType.Event , dungeon_area_data , 0 , 0 ); // 発フレに反映
            MainGameManager.Instance.SetTipsLoad();
        }
        // シーンホームを再開
        else if( PlayerPrefs.GetInt( "SAVE_IS_ENTER" ) == 1 )
        {
            // 期間限定ダンジョン
            ExcelData_DungeonArea.DungeonAreaList dungeon_area_data = null;
            // The saved dungeon name is looked up first in the normal list; only if that returns
            // null is the event list tried and the type switched to Event.
            Layout_Quest.DungeonType set_dungeon_type = Layout_Quest.DungeonType.Normal;
            {
                dungeon_area_data = DatabaseManager.DungeonArea.GetListAtName( PlayerPrefs.GetString( "SAVE_DUNGEON_NAME" ) );
                if( dungeon_area_data == null )
                {
                    dungeon_area_data = DatabaseManager.DungeonAreaEvent.GetListAtName( PlayerPrefs.GetString( "SAVE_DUNGEON_NAME" ) );
                    set_dungeon_type = Layout_Quest.DungeonType.Event;
                }
            }

            // The dungeon and area IDs saved in PlayerPrefs are passed with the list found above
            // to resume where play stopped.
            MainGameManager.Instance.SetDungeonArea( set_dungeon_type , dungeon_area_data , PlayerPrefs.GetInt( "SAVE_DUNGEON_ID" ) , PlayerPrefs.GetInt( "SAVE_AREA_ID" ) ); // 発フレに反映
            MainGameManager.Instance.SetTipsLoad();
        }
        // 通常起動
        else
        {
            // Normal startup plays the home BGM and fades to black. Once the fade ends, the tips
            // are hidden, the screen fades back in and the pending-dialog chain starts.
            AudioManager.Instance.PlayBgm( AudioManager.BGM.Home ,true );
            ScreenManager.FadeIn( 0.3f , ScreenManager.FadeColor.Black );
            ScreenManager.WaitFadeAfterExec( () =>
                                                 { ScreenManager.SetLoadTips( false ); // ティップス消す
                                                     // CheckOutTimeEvent runs only after the fade
                                                     // finishes, so its dialogs appear over the visible
                                                     // home screen.
                                                     ScreenManager.FadeOut( 0.3f , ScreenManager.FadeColor.Black );
                                                     CheckOutTimeEvent();
                                                     Layout_Home.Instance.Open();
                                                 } );

            // 広告OFF回復数
            Layout_Shop.Instance.CheckNoAds_Calc();
        }
    }


    /// <summary>
    /// Returns true when the back key was consumed here, false to let it pass on.
    /// </summary>
    public override bool DoBack()
    {
        // Back-key handling is left to other tasks while in the main-game or colosseum root.
        if( current_root != Root.Home )
        {
            return false;
        }

        // Active layouts get the back key first; the first one whose DoBack returns true ends
        // handling.
        foreach( var obj in array_obj_layout )
        {
            if( obj.gameObject.activeSelf )
                if( obj.DoBack() )
                    return true;
        }
        

        // ホームに戻す
        if( current_layout != Layout.Home )
        {
            // Returns to the Home layout only when no dialog is open, but still reports the key as
            // consumed, so the back key never falls through while in a sub-layout.
            if( !DialogManager.Instance.IsShowDialog() )
                OnClickHome();
            
            return true;
        }

        // 広告が消されていなければ終了広告
        if( gameObject.activeSelf )
        {
            // With the no-ads flag set, a quit confirmation opens and the back key is disabled
            // until cancel re-enables it; otherwise the end ad is shown.
            if( SaveDataManager.IsNoAds ){
                InputManager.IsBackKeyAccept = false;
                DialogManager.Instance.OpenCommonMessage( DialogCommonMessage.Type.Confirm , StringTable.TASK_END_CATION ,
                                                          () =>
                                                          { // キャンセル
                                                              InputManager.IsBackKeyAccept = true;
                                                          },
                                                          () =>
                                                          { // 終了
                                                              Application.Quit();
                                                          },
                                                          () =>
                                                          { // なにもしない
                                                          } );
            }else{
                AdManager.Instance.ShowEnd();
            }

            return true;
        }
        
        return false;
    }
}
