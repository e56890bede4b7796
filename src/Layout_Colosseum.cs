/*
 * Drives the home-scene colosseum screen, switching between a menu view and an opponent-list view,
 * with a normal and a boss variant inside the list. Open resets to the menu and sets the back
 * button. OnClickMenuBattle fetches rivals, stores the reply in returnData, records a time-of-day
 * bonus flag, then builds rows in ChangeNormalLayout. Picking a row or the boss start goes through
 * stamina, ticket or video-ad checks before StartBattle fades into the battle. Event mode, bonus
 * state and boss progress are shared through PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CommonLib;


//------------------------------------------------------------
/// <summary>
/// SceneHome専用	Colosseumレイアウト管理クラス
/// </summary>
//------------------------------------------------------------
public class Layout_Colosseum : Singleton<Layout_Colosseum> {

	#region define
	/// <summary>
	/// Rows are placed at LIST_START_Y plus index times LIST_OFFSET_Y, so row 0 sits at 423 and row
	/// 2 at 423 - 482 = -59.
	/// </summary>
	private const float LIST_START_X				= 7.0f;
	private const float LIST_START_Y				= 423.0f;
	private const float LIST_OFFSET_Y				= -241.0f;
	/// <summary>
	/// The dummy sprite and collider keep at least this 950 by 1100 size and grow only when the
	/// rows need more height.
	/// </summary>
	private const float DUMMY_SIZE_WIDTH			= 950.0f;
	private const float DUMMY_SIZE_HEIGHT			= 1100.0f;

	/// <summary>
	/// PlayerPrefs key set to 1 once the help window has been auto-opened, so _FirstHelp shows it
	/// at most once on this device.
	/// </summary>
	public static string DEFIN_EEVENT1_FIRST_HELP = "DEFIN_EEVENT1_FIRST_HELP";	// 初回チュートリアル用

	/// <summary>
	/// PlayerPrefs key written as 1 for event, 0 for normal by ChangeNormalLayout and as 2 by
	/// ChangeBossLayout.
	/// </summary>
	public static string DEFINE_EVENT_MODE = "DEFINE_EVENT_MODE";
	/// <summary>
	/// PlayerPrefs key holding 1 inside a bonus time window and 0 otherwise; written after the
	/// rival fetch and read later by ChangeBossLayout.
	/// </summary>
	public static string DEFINE_EVENT_BONUS = "DEFINE_EVENT_BONUS";
	#endregion


	#region inspector
	public GameObject	prefab_opponent_row;
	public GameObject	obj_root_menu_list;
	public GameObject	obj_root_opponent_list;
	public UIScrollView scroll_view;

	public UISprite		sp_dummy;
	public BoxCollider	col_dummy;
    /// <summary>
    /// Reset to an empty list before each fetch, then replaced by the fetched party list in
    /// ChangeNormalLayout.
    /// </summary>
    private List<NiftyNetwork.ReturnData.UserData> party_data;

    public UILabel		score_line;
    public UILabel		login_time;
	public UISprite		medal;
	[SerializeField]
	private MotionTweenManager motionMenu;
	[SerializeField]
	private MotionTweenManager motionOpponent;
	private GameObject obj_minigame;

	[SerializeField]
	private GameObject Help;			// ヘルプウィンドウ
	[SerializeField]
	private UISprite HelpFade;			// ヘルプ背面パネル
	[SerializeField]
	private UIScrollBar HelpScroll;		// ヘルプスクロールバー

	/// <summary>
	/// Ping-pong scale tween on buttonObject, kept so Open can stop it and restore the button scale
	/// before a new pulse starts.
	/// </summary>
	private TweenScale tw;
	[SerializeField]
  private GameObject buttonObject;

  /// <summary>
  /// Running and before-start state of the COLOSSEUM_2 event, refreshed in Open and after the rival
  /// fetch and read by OnClickMenuEventCurrent.
  /// </summary>
  private bool eventflg = false;
  private bool eventBeforeflg = false;

  // 通常遷移レイアウト
  [SerializeField]
  private GameObject normalLayout;
  // ボスレイアウト
  [SerializeField]
  private GameObject bossLayout;
	[SerializeField]
	private UILabel bossLevel;
	[SerializeField]
	private UILabel bossHp;
	// 下部のメッセージ
	[SerializeField]
	private UILabel bottomLabel;
	// ボーナス演出
	[SerializeField]
	private GameObject bonusObject;


	/// <summary>
	/// ホームから呼び出されたときに保持
	/// </summary>
    private NiftyNetwork.ReturnData returnData;



	#region デバッグ
	public GameObject debugObject;
	public UILabel debugLv;
	#endregion デバッグ

	// ボスのオーラ
	public ColosseumBossAura bossAura;
	#endregion


	#region MonoBehaviour function

	//------------------------------------------------------------
	// @brief	マネージャーから呼出	初期化処理
	//------------------------------------------------------------
	public override void DoInit() {
		obj_root_menu_list.SetActive(true);
		obj_root_opponent_list.SetActive(false);

		// Stamina above zero means a battle can start now; otherwise the label shows the waiting
		// time from the network singleton.
		if( SaveDataManager.ColosseumStamina > 0 ) {
			login_time.text = "対戦可能です";
		}else {
			login_time.text = "対戦可能まで" + Singleton<NiftyNetwork>.instance.ColosseumWaitingTime();
		}

		// Help starts at zero scale and inactive so the scale-to-1 animation in ClickHelpOpen
		// grows it from nothing.
		Help.transform.localScale = new Vector3( 0, 0, 1 );
		Help.SetActive(false);
		HelpFade.gameObject.SetActive(false);
		HelpScroll.alpha = 1;

		//メダルの表示
		medal.spriteName =  CheckMedal(SaveDataManager.ColosseumWinCnt);

		bonusObject.SetActive(false);
		// デバッグは消す
		debugObject.SetActive(false);
	}

	//------------------------------------------------------------
	// @brief	ヘルプウィンドウを開く
	//------------------------------------------------------------
	public void ClickHelpOpen(){
		// Help展開
		Help.SetActive(true);
		HelpFade.gameObject.SetActive(true);
		// フェード
		TweenAlpha tween = TweenAlpha.Begin(Help, WindowDefine.COMMON_OPEN_FADE_SPEED, 1.0f);
		// With ignoreTimeScale false the fade follows Time.timeScale instead of real time.
		tween.ignoreTimeScale = false;
		HelpFade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;

		HelpScroll.alpha = 1;

		// ZOOM
		iTween.ScaleTo(Help, iTween.Hash("x", 1, "y", 1, "time",WindowDefine.COMMON_DIALOG_SPPED, "easetype",iTween.EaseType.easeOutBack));
	}

	//------------------------------------------------------------
	// @brief	ヘルプウィンドウを閉じる
	//------------------------------------------------------------
	public void ClickHelpClose() {
		// ZOOM
		iTween.ScaleTo(Help, iTween.Hash("x", 0f, "y", 0f, "time",WindowDefine.COMMON_DIALOG_SPPED, "easetype",iTween.EaseType.easeInBack));
		// フェード
		TweenAlpha tween = TweenAlpha.Begin(Help, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
		tween.ignoreTimeScale = false;

		// 待機処理
		TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED,
								() =>  {
									// This runs after the same COMMON_DIALOG_SPPED delay as the
									// shrink, so the window and its backing fade disappear only
									// once the zoom-out has had its full time.
									Help.SetActive(false);
									HelpFade.gameObject.SetActive(false);
								});
	}



	//------------------------------------------------------------
	// @brief	メダルチェック
	//------------------------------------------------------------
	public static string CheckMedal(int _win) {
		// Thresholds are checked from highest down and the first match wins: 250 wins fails 300,
		// passes 200 and gives "medal_5"; 9 or fewer wins, negatives included, fall through to
		// "medal_1".
		string ret = string.Empty;
		if (_win >= 1000) {
			ret = "medal_10";
		} else if (_win >= 800) {
			ret = "medal_9";
		} else if (_win >= 600) {
			ret = "medal_8";
		} else if (_win >= 400) {
			ret = "medal_7";
		} else if (_win >= 300) {
			ret = "medal_6";
		} else if (_win >= 200) {
			ret = "medal_5";
		} else if (_win >= 100) {
			ret = "medal_4";
		} else if (_win >= 30) {
			ret = "medal_3";
		} else if (_win >= 10) {
			ret = "medal_2";
		} else {
			ret = "medal_1";
		}
		return ret;
	}



	//------------------------------------------------------------
	// @brief	マネージャーから呼出	更新処理
	//------------------------------------------------------------
	public override void DoUpdate() {
		// Re-evaluated each update so the label switches between the ready text and the countdown
		// as stamina changes.
		if( SaveDataManager.ColosseumStamina > 0 ) {
			login_time.text = "対戦可能です";
		}else {
			login_time.text = "対戦可能まで" + Singleton<NiftyNetwork>.instance.ColosseumWaitingTime();
		}

		HelpScroll.alpha = 1;
	}

	//------------------------------------------------------------
	// @brief	開く
	//------------------------------------------------------------
	public void Open() {
		// メニュー表示
		obj_root_menu_list.SetActive(true);
		obj_root_opponent_list.SetActive(false);
    // 各レイアウト非表示
    normalLayout.SetActive(false);
    // Both inner layouts stay hidden while the menu shows; ChangeNormalLayout or ChangeBossLayout
    // turns one back on.
    bossLayout.SetActive(false);
		debugObject.SetActive(false);

		// メニューOpenアニメーション
		motionMenu.StartMotion();

		// バックボタン設定
		Singleton<Scene_Home>.Instance.SetBackButton( true, () => {
			// From the menu, back leaves for home; OnClickMenuBattle replaces this with a handler
			// that returns to the menu.
			Singleton<Scene_Home>.Instance.OnClickHome();
		});

		// Stops a pulse left by an earlier Open or by ChangeBossLayout and restores scale 1, so a
		// new pulse does not start from an enlarged size.
		if (tw != null) {
			tw.enabled = false;
			this.buttonObject.transform.localScale = Vector3.one;
		}

		//イベント用時間設定
		eventflg = Singleton<NiftyNetwork>.instance.CheckEvent(NiftyNetwork.EVENT_KIND.COLOSSEUM_2);
		eventBeforeflg = Singleton<NiftyNetwork>.instance.CheckEventBefore(NiftyNetwork.EVENT_KIND.COLOSSEUM_2);
    if (eventflg) {
			// During the event the button pulses between its scale and 1.15 over 0.6 s, and the
			// score line shows event points instead of wins and losses.
			tw = TweenScale.Begin( this.buttonObject, 0.6f, new Vector3( 1.15f, 1.15f, 1.0f ) );
			tw.style = UITweener.Style.PingPong;
			score_line.text = "イベントポイント　" + SaveDataManager.ColosseumEvent5PointCnt + "P";
    } else {
			score_line.text = "戦績　" + SaveDataManager.ColosseumWinCnt + "勝 " + SaveDataManager.ColosseumLoseCnt + "敗";
		}
		// Tutorial slot 7 at zero or below shows the colosseum navigator, whose callback sets it
		// to 1; while that is shown the event help is not auto-opened.
		if ( SaveDataManager.Instance.GetTutorialData(7) <= 0 ) {
			// ポップアップ表示
			Singleton<DialogManager>.Instance.OpenNavigator (
				()=> {
					SaveDataManager.Instance.SetTutorialData( 7, 1 ); },
				ExcelData_Navigator.SceneType.TutorialColosseum
			);
		} else { 
			if (eventflg) {
				FirstHelp ();
			}
		}
	}

	public void FirstHelp(){
		StartCoroutine (_FirstHelp());
	}

	private IEnumerator _FirstHelp(){
		// Waits 0.2 s after Open before checking the once-only flag and opening help.
		yield return new WaitForSeconds (0.2f);
		if (PlayerPrefs.GetInt (DEFIN_EEVENT1_FIRST_HELP, 0) == 0) {
			ClickHelpOpen ();
			PlayerPrefs.SetInt (DEFIN_EEVENT1_FIRST_HELP, 1);
		}
	}

	//------------------------------------------------------------
	// @brief	対戦メニューOpenボタンアクション
	//------------------------------------------------------------
	public void OnClickMenuBattle() {
		obj_root_menu_list.SetActive(false);
		obj_root_opponent_list.SetActive(true);

		// オペレントリストOpenアニメーション
		motionOpponent.StartMotion();

		// バックボタン設定
		Singleton<Scene_Home>.Instance.SetBackButton( true, () => {
			// Back from the list calls Open, which returns to the menu and sets the back button to
			// home again.
			Open();
		});

		//現在リストに表示してるものを削除
		foreach (Transform item in scroll_view.transform) {
			// Every list child except the one named "_dummy" is destroyed; Unity's Destroy takes
			// effect at the end of the frame, so removing children here does not disturb the loop.
			if (String.Compare (item.name, "_dummy") == 0) {
				continue;// 追加のダミー
			}
			GameObject.Destroy(item.gameObject);
		}

		party_data = new List<NiftyNetwork.ReturnData.UserData>();
		//対戦相手取得
        Singleton<DialogManager>.Instance.StartConnect( (NiftyNetwork.ReturnData _data) => {
            // Stored before the success check because ChangeNormalLayout reads returnData rather
            // than the callback argument.
            returnData = _data;

            // On failure no rows are built and the view returns to the menu through Open.
            if (!returnData.success) {
                //失敗したとき
                Open();
            } else {

				eventflg = Singleton<NiftyNetwork>.instance.CheckEvent(NiftyNetwork.EVENT_KIND.COLOSSEUM_2);
				eventBeforeflg = Singleton<NiftyNetwork>.instance.CheckEventBefore(NiftyNetwork.EVENT_KIND.COLOSSEUM_2);
				//イベントボーナスタイム設定
				{
					// Uses the clock from GetClock, so the bonus windows follow that time rather
					// than the device clock.
					System.DateTime now = Singleton<NiftyNetwork>.instance.GetClock ();
					System.DateTime before;
					System.DateTime after;

					// Four half-hour windows, each including its start and excluding its end:
					// 8:15-8:45, 12:15-12:45, 18:15-18:45 and 21:15-21:45. At 12:44:59 isBonus
					// becomes true; at 12:45:00 it stays false.
					bool isBonus = false;
					before = new System.DateTime (now.Year, now.Month, now.Day, 8,   15, 0);
					after  = new System.DateTime (now.Year, now.Month, now.Day, 8,   45, 0);
					if (before <= now && now < after) {
						isBonus = true;
					}
					before = new System.DateTime (now.Year, now.Month, now.Day, 12, 15, 0);
					after  = new System.DateTime (now.Year, now.Month, now.Day, 12, 45, 0);
					if (before <= now && now < after) {
						isBonus = true;
					}
					before = new System.DateTime (now.Year, now.Month, now.Day, 18, 15, 0);
					after  = new System.DateTime (now.Year, now.Month, now.Day, 18, 45, 0);
					if (before <= now && now < after) {
						isBonus = true;
					}
					before = new System.DateTime (now.Year, now.Month, now.Day, 21, 15, 0);
					after  = new System.DateTime (now.Year, now.Month, now.Day, 21, 45, 0);
					if (before <= now && now < after) {
						isBonus = true;
					}

					// The result is persisted so ChangeBossLayout can show the bonus banner later
					// without recomputing the windows.
					if (isBonus) {
						PlayerPrefs.SetInt (DEFINE_EVENT_BONUS, 1);
					} else {
						PlayerPrefs.SetInt (DEFINE_EVENT_BONUS, 0);
					}
				}

				// 通常レイアウトに遷移
				ChangeNormalLayout();
            }
        }).CallFindRival( PlayerManager.BaseStatus.level, PlayerManager.TeamCode ); // 自分のレベルに応じたパーティリストを取得


	}

	/// <summary>
	/// Expects returnData to hold a successful reply with a party list; OnClickMenuBattle calls it
	/// right after storing one.
	/// </summary>
	public void ChangeNormalLayout() {
		this.normalLayout.SetActive(true);
		this.bossLayout.SetActive(false);

			party_data = returnData.party.party;

            int cnt = 0;
            for( int i = 0; i < party_data.Count; ++i ) {
	            // Each party member becomes a row whose click calls OnClickOpponentRow; start
	            // motions are staggered by i times LIST_INTERVAL_TIME so rows animate in one after
	            // another.
	            GameObject tmp_obj =  NGUITools.AddChild( scroll_view.gameObject, prefab_opponent_row );
	            Opponent_List_Row row = tmp_obj.GetComponent<Opponent_List_Row>();
	            tmp_obj.transform.SetLocalPosition( LIST_START_X, LIST_START_Y + i*LIST_OFFSET_Y, 0 );
	            row.act_click = OnClickOpponentRow;
	            row.SetData( party_data[i] );
	            ++cnt;

	            //オープンアニメーション
	            tmp_obj.GetComponent<MotionTween>().StartMotion( i * MotionTween.LIST_INTERVAL_TIME );
            }

            // ScrollView 用 DummyCollider作成（本来不要だが、OnMouseEventがきちんととれない）
            float now_height = ( DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * cnt ) ?  DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + ( ( Mathf.Abs(LIST_OFFSET_Y) * cnt ) - DUMMY_SIZE_HEIGHT );
            // The height is the larger of 1100 and 241 per row: 4 rows need 964 and keep 1100,
            // while 5 rows need 1205 and get 1205.
            sp_dummy.SetRect( 0.0f, 0.0f, DUMMY_SIZE_WIDTH, now_height );
	        sp_dummy.transform.SetLocalPositionX( 0 - 50 );
            // Moving the sprite down by half the extra height keeps its top edge fixed as it
            // grows: 5 rows give (1205 - 1100) / 2 = 52.5 downward.
            sp_dummy.transform.SetLocalPositionY( 0 - ( ( now_height - DUMMY_SIZE_HEIGHT ) / 2 ) );
            col_dummy.size = new Vector3( DUMMY_SIZE_WIDTH, now_height );

            // Resets the scroll position after the content has changed.
            scroll_view.ResetPosition();

			// 戦績
			score_line.text = "戦績　" + SaveDataManager.ColosseumWinCnt + "勝 " + SaveDataManager.ColosseumLoseCnt + "敗";
			// While the event runs, event points replace the wins-and-losses text and mode 1 is
			// stored; otherwise mode 0.
			if ( Singleton<NiftyNetwork>.instance.CheckEvent( NiftyNetwork.EVENT_KIND.COLOSSEUM_2 ) ) {
				score_line.text = "イベントポイント　" + SaveDataManager.ColosseumEvent5PointCnt + "P";
				// イベントモード設定
				PlayerPrefs.SetInt(DEFINE_EVENT_MODE, 1);
			}else{
				score_line.text = "戦績　" + SaveDataManager.ColosseumWinCnt + "勝 " + SaveDataManager.ColosseumLoseCnt + "敗";
				// 通常モード設定
				PlayerPrefs.SetInt(DEFINE_EVENT_MODE, 0);
			}
  }

  // ボスレイアウトへの遷移
  public void ChangeBossLayout()
  {
	    // ボスのオーラを更新
			bossAura.Init();
			bossAura.Pop();


      this.normalLayout.SetActive(false);
      this.bossLayout.SetActive(true);

			// Boss level and HP percent come from ColosseumBattle PlayerPrefs keys, defaulting to
			// level 1 and 100 percent.
			bossLevel.text = ColosseumBase.BOSS_NAME + " LV" + PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);

			float hpPer =  PlayerPrefs.GetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP_PER, 100.0f);
			// A positive HP below 1 percent is shown as 1, so a living boss never reads 0%: 0.4
			// becomes 1%, while 57.8 is truncated by the int cast to 57%.
			if(hpPer > 0 && hpPer < 1){
				hpPer = 1;
			}
			bossHp.text = "残りHP " + ((int)hpPer) + "%";

			PlayerPrefs.SetInt(DEFINE_EVENT_MODE, 2);

			// 大きさの変化
			tw = TweenScale.Begin( this.buttonObject, 0.6f, new Vector3( 1.15f, 1.15f, 1.0f ) );
			tw.style = UITweener.Style.PingPong;


			if ( Singleton<NiftyNetwork>.instance.CheckEvent( NiftyNetwork.EVENT_KIND.COLOSSEUM_2 ) ) {
				score_line.text = "イベントポイント　" + SaveDataManager.ColosseumEvent5PointCnt + "P";
			}else{
				score_line.text = "イベントポイント　" + SaveDataManager.ColosseumEvent5PointCnt + "P";
			}

			// Reads the flag written during the rival fetch: 0 hides the bonus effect, 1 shows it
			// with the attack-up message.
			if (PlayerPrefs.GetInt (DEFINE_EVENT_BONUS, 0) == 0) {
				bonusObject.SetActive(false);
				bottomLabel.text = "ボスと勝負してイベントポイントをゲットしよう！";
			} else {
				bonusObject.SetActive(true);
				bottomLabel.text = "今の時間だけ自キャラの攻撃力が上昇中！";
			}
  }

	//------------------------------------------------------------
	// @brief	イベント情報ボタン
	//------------------------------------------------------------
	public void OnClickMenuEventInfo(){
		Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.OK, StringTable.COLOSSEUM_EVENT_BETA_INFO, ()=> {}, null, null );
	}

	//------------------------------------------------------------
	// @brief	イベント情報ボタン
	//------------------------------------------------------------
	public void OnClickMenuEventCurrent(){
		// Before the event starts (not running but CheckEventBefore true) only a notice appears;
		// in every other case the event page opens.
		if ( !eventflg && eventBeforeflg ) {
			Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.OK, StringTable.EVENT_BEFORE, ()=> {}, null, null );
			return;
		}

		Singleton<DialogManager>.instance.OpenEventPage(DialogEventPage.Type.COLOSSEUM);
	}

	//------------------------------------------------------------
	// @brief	ミニゲームボタンアクション
	//------------------------------------------------------------
	public void OnClickMenuMinigame(){
		// CallTime fetches the server time; on failure the click does nothing.
		Singleton<DialogManager>.Instance.StartConnect((NiftyNetwork.ReturnData data) => {
			if (!data.success) {
				return;
			}

			// Comparing the stored date text with today's short date string allows the minigame
			// once per server day; a match shows a caution message instead.
			if( !SystemCalc.CheckMatch(SaveDataManager.MinigameDateTime, data.time.nowDateTime.ToShortDateString() )) {
				this.obj_minigame = NGUITools.AddChild( gameObject, Resources.Load("Home/Window_Minigame") as GameObject );
				Window_Minigame window = this.obj_minigame.GetComponent<Window_Minigame>();
				window.SetDayData(data);
				window.Open();
				// The date is saved as soon as the window opens, so closing it early still uses up
				// the day.
				SaveDataManager.MinigameDateTime = data.time.nowDateTime.ToShortDateString();
				Singleton<SaveDataManager>.Instance.Save();
			}else{
				Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.OK, StringTable.CATION_COLOSSEUM_MINIGAME, ()=> {}, null, null );
			}
		}).CallTime();
	}

	//------------------------------------------------------------
	// @brief	リスト行アクション
	//------------------------------------------------------------
	public void OnClickOpponentRow(Opponent_List_Row _row) {
    // 体力が足りない
    if (SaveDataManager.ColosseumStamina <= 0) {
			//動画視聴可能かの判定
			bool isTime = true;
			// An empty stored time means no ad has been recorded, so isTime stays true.
			if (string.IsNullOrEmpty (SaveDataManager.ColosseumAdsTime) == false) {
				// The stored text is a DateTime.ToBinary value, written when a video ad finishes.
				DateTime to = DateTime.FromBinary (Convert.ToInt64 (SaveDataManager.ColosseumAdsTime));
				DateTime now = Singleton<NiftyNetwork>.Instance.GetClock ();
				TimeSpan span = now - to;
				//経過時間で判定
				if (span.Days <= 0 && span.Hours <= 0) {
					isTime = false;
				}
			}

			// 対戦チケットで補充
			if (ItemManager.GetItemCntAtId (8001) > 0) {
				// チケットの数を表示
				Singleton<DialogManager>.Instance.OpenCommonMessage (
					DialogCommonMessage.Type.YES_NO,	StringTable.CATION_COLOSSEUM_TICKET.Replace("<ticket>",ItemManager.GetItemCntAtId (8001).ToString()),
					()=> {},
					()=> {
					// The second dialog callback uses one ticket and starts the battle without
					// changing stamina.
					ItemManager.Sub (8001);
					StartBattle();
					},
					()=> {} );
			}
			// 動画広告の再生チェック
			else if ( AdManager.Instance.IsCanPlayVideoAd() && isTime ) {
				// 確認ダイアログ
				Singleton<DialogManager>.Instance.OpenCommonMessage(
					DialogCommonMessage.Type.YES_NO, 	StringTable.CATION_COLOSSEUM_VIDEO_AD,
					()=> {},
					()=> {
					// 動画広告再生
					ScreenManager.TouchBlock( true );
					// Touch stays blocked while the ad plays; both callbacks release it, and only
					// the finish callback records the time and starts the battle.
					AdManager.Instance.PlayVideoAd (
						()=> {
							// 終了したときの時間を登録
							SaveDataManager.ColosseumAdsTime = Singleton<NiftyNetwork>.Instance.GetClock ().ToBinary ().ToString ();
							Singleton<SaveDataManager>.Instance.Save ();
							ScreenManager.TouchBlock( false );
							StartBattle();
						},
						()=>{
							// キャンセル時の通知
							ScreenManager.TouchBlock( false );
						});
					},
					()=> {} );
			} else {
      	// のこり回数がなくて動画もみれない
      	// ポップアップ
        Singleton<DialogManager>.Instance.OpenCommonMessage(
          DialogCommonMessage.Type.SHOP, 	StringTable.SHORTAGE_COLOSSEUM_STAMINA,
          ()=>{},
          ()=>{
          	// お金で購入するように促す
          	Singleton<Scene_Home>.Instance.OnClickItem();
          	// After switching to the item screen, opens its equip list.
          	Singleton<Layout_Item>.Instance.OnClickBuyEquip();	//Equipリストを表示する
          },
          null);
			}
    } else {
      // 大丈夫な場合
      SaveDataManager.ColosseumStamina--;
			// Stamina is decremented locally and ColosseumDown is called before the battle starts.
			Singleton<NiftyNetwork>.Instance.ColosseumDown();
			this.StartBattle();	// 即戦闘に

    }
	}

	//------------------------------------------------------------
	// @brief	バトルをスタート
	//------------------------------------------------------------
	private void StartBattle(){
		// Fades the screen in for 0.3 s, then continues once the fade completes.
		ScreenManager.FadeIn( 0.3f );
		ScreenManager.WaitFadeAfterExec (
			() => {
				//広告なしプレイヤーの場合
				if ( SaveDataManager.IsNoAds ) {
					// No-ads players see load tips for a random 3 to 4 seconds; others get a
					// native ad and the colosseum loading layout, whose Close callback continues.
					// Both paths then fade out, switch to the colosseum BGM, set the Colosseum
					// root and open the battle.
					ScreenManager.SetLoadTips (true, null);
					ScreenManager.FadeOut (0.3f);
					TaskManager.WaitAfterExec (
						UnityEngine.Random.Range (3.0f, 4.0f),
						() => {
							ScreenManager.SetLoadTips (false, null);
							ScreenManager.FadeOut (0.3f);
							Singleton<AudioManager>.Instance.StopBgm (false);
							Singleton<AudioManager>.Instance.PlayBgm (AudioManager.BGM.Colosseum, true);

							Scene_Home.SetRoot (Scene_Home.Root.Colosseum);
							Singleton<ColosseumManager>.instance.OpenBattle ();
						}
					);
				}else{
					//広告表示
					AdManager.Instance.ShowNativeAd (true);
					Singleton<Layout_LoadingAd>.Instance.SetType(Layout_LoadingAd.Type.Colosseum);
					Singleton<Layout_LoadingAd>.Instance.Close(
						()=>{
							ScreenManager.FadeOut (0.3f);
							Singleton<AudioManager>.Instance.StopBgm (false);
							Singleton<AudioManager>.Instance.PlayBgm (AudioManager.BGM.Colosseum, true);

							Scene_Home.SetRoot (Scene_Home.Root.Colosseum);
							Singleton<ColosseumManager>.instance.OpenBattle ();
						});
				}
			}
		);
	}


  // ボス開始時のクリックイベント
  public void OnClickBossStart()
  {
    // Until the first-set flag of ColosseumSetting is nonzero, only a message appears; afterwards
    // the boss start goes through the same stamina, ticket and ad checks as a row, with a null
    // row.
    if (PlayerPrefs.GetInt(ColosseumSetting.DEFINE_FIRST_SET_EVENT3, 0) == 0) {
      Singleton<DialogManager>.Instance.OpenCommonMessage(
        DialogCommonMessage.Type.OK,
        StringTable.COLOSSEUM_FIRST_SET,
        () => {},
        null,
        null);
    } else {
      OnClickOpponentRow(null);
    }
   }

	#endregion


	#region other button action

	//------------------------------------------------------------
	// @brief	設定ボタンアクション
	//------------------------------------------------------------
	public void OnClickSetting(){
		ScreenManager.FadeIn( 0.3f );
		ScreenManager.WaitFadeAfterExec (
			()=>{
				// The root and settings screen are switched while the screen is covered, then
				// faded back.
				Scene_Home.SetRoot( Scene_Home.Root.Colosseum );
				Singleton<ColosseumManager>.instance.OpenSetting();
				ScreenManager.FadeOut( 0.3f );
			}
		);
	}
	#endregion

	#region IBackButtonDelegate function
	//------------------------------------------------------------
	// @brief	Backボタンが押されたときの処理
	// @return	true : Backボタンの処理をしない / false : Backボタンの処理をする
	//------------------------------------------------------------
	public override bool DoBack() {

		// ミニゲーム中
		if ( this.obj_minigame != null ) {
			// While the minigame window object exists, back presses are consumed here and do
			// nothing.
			return true;
		}


		// With either colosseum view active, back goes to the scene's back handling unless a
		// dialog is open; true is returned in both cases.
		if( obj_root_opponent_list.gameObject.activeSelf || obj_root_menu_list.activeSelf ) {
			// ダイアログが表示さされている場合は閉じない
			if ( !Singleton<DialogManager>.Instance.IsShowDialog() ) {
				Singleton<Scene_Home>.Instance.OnClickBackButton();
			}
			return true;
		}

		// Neither view is active, so false leaves back handling to the caller.
		return false;
	}
	#endregion

	#region デバッグ


	//------------------------------------------------------------
	// @brief	デバッグを開く
	//------------------------------------------------------------
	public void ClickDebugOpen(){
		debugObject.SetActive(true);
		// The debug panel shows the stored boss level, default 1.
		int level = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);
		debugLv.text = "LV" + level;
	}

	//------------------------------------------------------------
	// @brief	デバッグを閉じる
	//------------------------------------------------------------
	public void ClickDebugClose(){
		debugObject.SetActive(false);
	}

	//------------------------------------------------------------
	// @brief	レベルを＋１
	//------------------------------------------------------------
	public void ClickPlusLv1(){
		ClickChangeLv(1);
	}

	public void ClickPlusLv10(){
		ClickChangeLv(10);
	}

	public void ClickMinusLv1(){
		ClickChangeLv(-1);
	}

	public void ClickPlusMinusLv10(){
		ClickChangeLv(-10);
	}

	private void ClickChangeLv(int _lv){
		// レベルを変更
		int level = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);
		level = level + _lv;
		// The level is clamped to at least 1: level 5 with -10 gives -5, which is stored as 1.
		if(level <= 1){
			level = 1;
		}
		PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, level);
		// HPもろとも戻す
		PlayerPrefs.SetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP, 0);
		PlayerPrefs.SetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP_PER, 100);

		debugLv.text = "LV" + level;
		// Labels are refreshed at once so the boss layout shows the new level and 100% without
		// reopening.
		bossLevel.text = ColosseumBase.BOSS_NAME + " LV" + PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);
		bossHp.text = "残りHP " + ((int)PlayerPrefs.GetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP_PER, 100)) + "%";
	}


	#endregion デバッグ


}
