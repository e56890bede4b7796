/*
 * Drives the title screen. Start sets the frame rate, hides the panels, picks a random team, loads
 * save data and then waits for button callbacks. The start button contacts the server through
 * DialogManager.StartConnect. An unregistered player goes through the emblem and name panels and
 * signs up in OnClickRegister, while a registered player logs in through LoginUser, which folds
 * the server counts into save data. Both paths end in the same black fade that runs _LoadWait,
 * which waits for audio, loads Home additively and deactivates this object. A separate group of
 * handlers opens the takeover dialog, flips takeover on the server or imports another account's
 * save data by ID.
 */
using UnityEngine;
using System.IO;
using System.Collections;


using CommonLib;

public class Scene_Title : CommonLib.Singleton<Scene_Title>
{	
	/// <summary>
	/// Holds one local position for the head-name label per team, indexed by select_team_idx in
	/// RefreshTeamData, so it needs TEAM_MAX (6) entries for indexes 0 to 5.
	/// </summary>
	public static Vector3[] POS_HEAD_NAME = new Vector3[]
	{
			new Vector3(248, 700, 0),
			new Vector3(305, 1078, 0),
			new Vector3(367, 627, 0),
			new Vector3(320, 754, 0),
			new Vector3(211, 630, 0),
			new Vector3(337, 1117, 0),
	};
	
	//-------------------------------------------------.
	//  Object.
	//-------------------------------------------------.
	public GameObject	obj_start_button	= null;
	//成り立ち
	public GameObject	obj_root_select_emblem	= null;
	/// <summary>
	/// Backdrop behind the emblem panel; CreateNewUser sets its alpha straight to 0.7 with a
	/// zero-length tween.
	/// </summary>
	public UISprite 	sp_ragister_fade 				= null;
	public UIButton[] 	array_button_emblem			= null;

	/// <summary>
	/// Name entry panel, hidden in Start and grown from zero scale by OnClickTeamEnter and again
	/// after a failed or duplicate sign-up.
	/// </summary>
	public GameObject	obj_root_input			= null;
	/// <summary>
	/// The onChange handler installed in Start passes every edit through InputCheck.DelWord and
	/// writes the result back.
	/// </summary>
	public UIInput		input_name 				= null;
	/// <summary>
	/// OnClickTakeOverOk reads this value and rejects it when it is empty or shorter than 12
	/// characters.
	/// </summary>
	public UIInput		input_takeover			= null;

	/// <summary>
	/// Team indicator sprites; RefreshTeamData paints the one at select_team_idx white and every
	/// other one with the common disabled color.
	/// </summary>
	public UISprite[] 	array_sp_circle			= null;
	public UISprite 	sp_team_element			= null;
	public UITexture 	tex_head				= null;
	/// <summary>
	/// Head textures indexed by select_team_idx, so this array needs at least TEAM_MAX entries.
	/// </summary>
	public Texture2D[]	array_tex_res			= null;

	public UILabel 		label_head_name			= null;
	public UILabel 		label_team_info			= null;
	public UILabel 		label_team_name			= null;

	/// <summary>
	/// Close buttons for the emblem and input panels; their alpha starts at 0 and fades to 1 only
	/// after the panel scale-in has had time to finish.
	/// </summary>
	public GameObject	obj_emblem_close		= null;
	public GameObject	obj_input_close		= null;
	public GameObject	obj_takeover_close		= null;
	
	//-------------------------------------------------.	
	//  Variable.
	//-------------------------------------------------.
	private const int	TEAM_MAX = 6;

	/// <summary>
	/// Current team index, kept within 0 to TEAM_MAX-1 once Start has run. Arrow clicks change it,
	/// and OnClickRegister copies it into PlayerManager.TeamCode.
	/// </summary>
	private int 		select_team_idx		= -1;

	public RequestChars	req_char			= null;

	/// <summary>
	/// Holds the most recent close-button alpha tween; each panel open overwrites it.
	/// </summary>
	private TweenAlpha	tween_alpha			= null;

	/// <summary>
	/// Caches the server's takeover on/off state from CallGetTakeOver or CallSetTakeOver responses;
	/// OnClickTakeOverEnable sends its negation to flip it.
	/// </summary>
	private bool		takeOverEnable 			= false;

	#region Inspector
	/// <summary>
	/// Takeover dialog root, followed by its on, off and ID-input sub-views and a fade backdrop.
	/// Start hides all of them and sets the dialog scale to zero so that each open tween grows it
	/// from nothing.
	/// </summary>
	[SerializeField] private GameObject TakeOverDialog;
	[SerializeField] private GameObject TakeOverOn;
	[SerializeField] private GameObject TakeOverOff;
	[SerializeField] private GameObject TakeOverInput;
	/// <summary>
	/// Shows the takeover ID from the network singleton after a successful toggle.
	/// </summary>
	[SerializeField] private UILabel TakeOverIdLabel;
	[SerializeField] private UISprite TakeOverFade;
	#endregion

	
	//=========================================================================.
	//  Native Function.
	//=========================================================================.
	//-------------------------------------------------.
	//  初期化.
	//-------------------------------------------------.
	private void Start()
	{
		// ログ無効.
		Debug.logger.logEnabled = false;

        // ここでターゲットフレームレート決定
        if ( SystemSettingManager.IsPowerSaving )
        {
            // Power-saving mode caps the frame rate at 30; otherwise it is 60.
            Application.targetFrameRate = 30;
        }
        else
        {
            Application.targetFrameRate = 60;
        }


		//初期化.
		obj_root_select_emblem.SetActive( false );
		// Both panels start hidden, so only the start button is visible until a click opens one.
		obj_root_input.SetActive( false );

        // EventDelegate.Set replaces any handlers already on onChange, so this filter is the only
        // one attached.
        EventDelegate.Set(this.input_name.onChange, () => 
        {
            input_name.value = InputCheck.DelWord(input_name.value);
        });

		Resources.UnloadUnusedAssets();
        
        // BootInit.Init runs only when no object named "Boot obj" is found.
        if ( GameObject.Find("Boot obj") == null )
        {
            BootInit.Init();
        }

        // The title BGM started here is the one _LoadWait later stops before waiting for its fade
        // to end.
        CommonLib.Singleton<AudioManager>.Instance.PlayBgm( AudioManager.BGM.Title, true );

        //チーム決定
        select_team_idx = Random.Range( 0, TEAM_MAX );

		//Team情報設定.
		RefreshTeamData();
		
		//セーブデータロード.
		CommonLib.Singleton<SaveDataManager>.Instance.Load();

		//TakeOverDialog初期化
		this.TakeOverDialog.transform.localScale = new Vector3(0f, 0f, 1f);
		this.TakeOverDialog.SetActive(false);
		this.TakeOverOn.SetActive(false);
		this.TakeOverOff.SetActive(false);
		this.TakeOverInput.SetActive(false);
		this.TakeOverFade.gameObject.SetActive(false);

		// Registration comes last, after every panel and dialog has been put into its initial
		// state.
		TaskManager.Add( this );
	}

	//-----------------------------------------------------.
	//  Team情報描画.
	//-----------------------------------------------------.
	private void RefreshTeamData()
	{
		//Circle表示更新.
		for( int i = 0; i < array_sp_circle.Length; i++ )
		{
			// Exactly one circle, the selected one, is drawn at full white.
			array_sp_circle[ i ].color = ( i != select_team_idx ) ? ColorTable.CommonDisableColor : Color.white;
		}
		
		//名前.
		label_head_name.text = StringTable.ARRAY_TITLE_TEAM_HEAD_NAME[ select_team_idx ];
		// The position, the three label texts, the emblem sprite and the head texture all use the
		// same index. For example, index 2 gives sprite "corps_symbol_03", and index 5 gives
		// "corps_symbol_06". The single leading "0" only yields two-digit names while TEAM_MAX
		// stays at 9 or below.
		label_head_name.transform.SetLocalPosition( POS_HEAD_NAME[ select_team_idx ] );

		//兵科情報.
		label_team_info.text = StringTable.ARRAY_TITLE_TEAM_INFO[ select_team_idx ];

		//兵科.
		label_team_name.text = StringTable.ARRAY_TITLE_TEAM_NAME[ select_team_idx ];

		//エンブレム.
		sp_team_element.spriteName = "corps_symbol_0" + ( select_team_idx + 1 );

		//顔アニメーション.
		tex_head.mainTexture = array_tex_res[ select_team_idx ];
	}

	//-------------------------------------------------.
	//  クリック.
	//-------------------------------------------------.
	//--------------------------------------------------.
	//  エンブレム画面に移る.
	//--------------------------------------------------.
	public void OnClickTeamEnter()
	{
		// Hides the start button and the emblem panel, then opens the name input panel.
		obj_start_button.SetActive( false );

		obj_root_select_emblem.SetActive( false );

		// Scale is zeroed before the panel is activated, so iTween grows it to 1 with an
		// easeOutBack overshoot over COMMON_DIALOG_SPPED seconds.
		obj_root_input.transform.SetLocalScaleToZero();

        iTween.ScaleTo( obj_root_input.gameObject, iTween.Hash(
            "x",        1.0f,
            "y",        1.0f,
            "time",     WindowDefine.COMMON_DIALOG_SPPED,
            "easetype", iTween.EaseType.easeOutBack
        ));

		obj_root_input.SetActive( true );

		// A zero-duration tween to alpha 0 hides the close button at once.
		tween_alpha = TweenAlpha.Begin( obj_input_close, 0.0f, 0.0f );
		tween_alpha.ignoreTimeScale = false;


        // Waits the same COMMON_DIALOG_SPPED as the scale tween, then fades the close button in
        // over DIALOG_CLOSE_BUTTON seconds.
        TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => 
		{
			tween_alpha = TweenAlpha.Begin( obj_input_close, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f );			
		});
	}

	//-----------------------------------------------------------------.
	//  左カーソルクリック.
	//-----------------------------------------------------------------.
	public void OnClickArrowLeft()
	{
		//選択.
		select_team_idx = ( select_team_idx - 1 + TEAM_MAX ) % TEAM_MAX;
		
		// Adding TEAM_MAX before the modulo keeps the index non-negative. From 0 it gives (0 - 1 +
		// 6) % 6 = 5, where C# % alone would give -1. The team data is refreshed before the slide
		// starts.
		RefreshTeamData();


		//テクスチャの移動.
		tex_head.gameObject.transform.localPosition = new Vector3( -1200, tex_head.gameObject.transform.localPosition.y, tex_head.gameObject.transform.localPosition.z );

		// The head texture was first moved to x = -1200. This tween slides it back to x = 0 over
		// 0.3 seconds, keeping y and z.
		TweenPosition tween = TweenPosition.Begin( tex_head.gameObject, 0.3f, new Vector3( 0, tex_head.gameObject.transform.localPosition.y, tex_head.gameObject.transform.localPosition.z ) );
		tween.animationCurve = AnimationCurve.EaseInOut( 0, 0, 1, 1 );
	}

	//-----------------------------------------------------------------.
	//  右カーソルクリック.
	//-----------------------------------------------------------------.
	public void OnClickArrowRight()
	{
		//選択.
		select_team_idx ++;
		// Wraps past the last team, so 5 becomes 6 and then 0.
		select_team_idx %= TEAM_MAX;

		RefreshTeamData();

		//テクスチャの移動.
		tex_head.gameObject.transform.localPosition = new Vector3( 1200, tex_head.gameObject.transform.localPosition.y, tex_head.gameObject.transform.localPosition.z );

		// Mirrors the left arrow: the head enters from x = +1200 and slides to 0.
		TweenPosition tween = TweenPosition.Begin( tex_head.gameObject, 0.3f, new Vector3( 0, tex_head.gameObject.transform.localPosition.y, tex_head.gameObject.transform.localPosition.z ) );

		tween.animationCurve = AnimationCurve.EaseInOut( 0, 0, 1, 1 );
	}

	//--------------------------------------------------.
	//  はじめる.
	//--------------------------------------------------.
	public void OnClickStart()
	{
		// While the takeover flag is set, play is refused with a message and nothing else happens.
		if( CommonLib.Singleton<NiftyNetwork>.instance.GetTakeOverFlg() )
		{
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close,
			                                                              "引き継ぎ設定がONになっているのでプレイできません。\n\n右上の「データ引き継ぎ」ボタンから解除できます。",
			                                                              ()=>{});
			return;
		}


		// An unregistered player gets only a server status check (CallTime). A registered player
		// logs in with name, nickname ID, level, total power, team, weapon data and status data.
		if( SaveDataManager.IsRegister == false )
		{
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
			{
				if (_data.success)
				{
					// OLD opens an Ok dialog whose second callback opens the store page. STOP
					// shows the server message and goes no further. INFO shows the message and
					// continues after it closes. Any other status continues at once. A failed
					// connection does nothing in this branch.
					if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.OLD)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Ok, StringTable.TITLE_OLD_VERSION, () =>{},  
						                                                              () =>
						                                                              {
							string url = "https://play.google.com/store/apps/details?id=com.example.game";
							Application.OpenURL(url);
						}, null);
					}
					else if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.STOP)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, _data.serverData.message, () =>{});
					}
					else if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.INFO)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, _data.serverData.message, () =>
						                                                              {
							CreateNewUser();
                        });
					}
					else
					{
						CreateNewUser();
                    }
				}
			}).CallTime();
		}
		else
		{
			// Uses the same status handling as the sign-up branch, but the continuation is
			// LoginUser(_data), and a failed connection is only logged.
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
			{
				if (_data.success)
				{
					if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.OLD)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Ok, StringTable.TITLE_OLD_VERSION, () =>{},  
						                                                              () =>
						                                                              {
							string url = "https://play.google.com/store/apps/details?id=com.example.game";
							Application.OpenURL(url);
						}, null);
					}
					else if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.STOP)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, _data.serverData.message, () =>{});
					}
					else if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.INFO)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, _data.serverData.message, () =>
						                                                              {
							LoginUser(_data);
						});
					}
					else
					{
						LoginUser(_data);
                    }
				}
    			else
    			{
    				Debug.Log("失敗");
    			}
			}).CallLogin(PlayerManager.Name,
			             SaveDataManager.NicknameId,
			             PlayerManager.BaseStatus.level,
			             CommonLib.Singleton<PlayerManager>.Instance.GetTotalPower(),
			             PlayerManager.TeamCode,
			             CommonLib.Singleton<PlayerManager>.Instance.GetWeaponDataString(),
			             CommonLib.Singleton<PlayerManager>.Instance.GetStatusDataString());
		}
	        
	}

	/// <summary>
	/// Shows the emblem selection screen for a first-time player after the server check.
	/// </summary>
	private void CreateNewUser()
	{
		// フッターバナー表示.
		if( !SaveDataManager.IsNoAds )
		{
			// The footer banner is shown only when the no-ads flag is off.
			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
		}

		//初期.
		obj_root_select_emblem.transform.SetLocalScaleToZero();

		// Grows the emblem panel from zero scale, in the same way as the input panel.
		iTween.ScaleTo( obj_root_select_emblem.gameObject, iTween.Hash(
			"x",        1.0f,
			"y",        1.0f,
			"time",     WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeOutBack
		));

		obj_root_select_emblem.SetActive( true );

		//フェード.
		TweenAlpha fade_alpha = TweenAlpha.Begin( sp_ragister_fade.gameObject, 0, 0.7f );
		// The backdrop jumps to 0.7 alpha with a zero-length tween.
		fade_alpha.ignoreTimeScale = false;

		tween_alpha = TweenAlpha.Begin( obj_emblem_close, 0.0f, 0.0f );
		tween_alpha.ignoreTimeScale = false;


		// After the panel animation time, the emblem close button fades to full alpha.
		TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => 
		                          {
			tween_alpha = TweenAlpha.Begin( obj_emblem_close, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f );			
		});
	}

	//ログイン処理.
	private void LoginUser(NiftyNetwork.ReturnData _data)
	{
		// Counts server presents whose date is not yet recorded as received, then adds the pending
		// event rewards. For example, 5 presents with 2 received plus 1 event reward gives a
		// notify count of 4.
		int cnt = 0;
		for( int i=0; i<_data.presentData.present.Count; i++ )
		{
			if( !SaveDataManager.PresentReceive.IsCheckReceived( _data.presentData.present[ i ].date ) )
			{
				cnt ++;
			}
		}
		
		cnt += EventRewardManager.RewardDataCnt;
		SaveDataManager.temp_present_notify_cnt = cnt;
		
		//今日の挨拶
		SaveDataManager.temp_greeting_cnt = _data.greet.num;
		// Each greeting adds 10 Fp, so 3 greetings add 30.
		SaveDataManager.Fp += 10 * _data.greet.num;
		
		//一緒に戦った人数
		SaveDataManager.temp_togerther_cnt = _data.together.num;
		// Each player fought with adds 10 Fp, so 4 add 40.
		SaveDataManager.Fp += 10 * _data.together.num;

		//称えられた回数
		SaveDataManager.temp_cheer_cnt = _data.cheer.num;
		// Each cheer adds 100 Fp and one item 8001. For example, 2 cheers add 200 Fp and two
		// items, and the cheering names are stored. With zero cheers, the name list is left
		// unchanged.
		if( _data.cheer.num > 0 )
		{
			SaveDataManager.temp_list_cheer_name = _data.cheer.userName;
			SaveDataManager.Fp += 100 * _data.cheer.num;
			for( int i = 0; i < _data.cheer.num; i ++ )
			{
				ItemManager.Add( 8001 );
			}
		}

		// This Save runs before the Orb value and the login date check below are applied.
		CommonLib.Singleton<SaveDataManager>.Instance.Save();

		
		//プレミアムコイン更新
		SaveDataManager.Orb = _data.orb.orb;
		
		//ログイン日時チェック.
		CommonLib.Singleton<SaveDataManager>.Instance.CheckLoginDateTime( _data.time.nowDateTime );
		
		//再開選択時に閉じて起動していたらリザルトに戻る.
		if( PlayerPrefs.GetInt( "SAVE_IS_ENTER" ) == 1 )
		{
			// Shown only when PlayerPrefs key "SAVE_IS_ENTER" equals 1. One callback keeps the
			// flag and the other resets it to 0 first. Both continue to StartLoadWait.
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Ok,
			                                                              StringTable.LAYOUT_QUEST_RESUME,
			                                                              ()=>{},
			                                                              ()=>
			                                                              {
				StartLoadWait();
			}, ()=>
			                                                              {
				PlayerPrefs.SetInt( "SAVE_IS_ENTER", 0 );
				
				StartLoadWait();
			});
		}
		else
		{
			StartLoadWait();
		}
	}

	//遷移開始.
	public void StartLoadWait()
	{
		//ロードシーンはメッセージ用.
		ScreenManager.FadeIn( 0.3f, ScreenManager.FadeColor.Black );

		ScreenManager.WaitFadeAfterExec( ()=>
		{
			ScreenManager.SetLoadTips( true );
			
			ScreenManager.FadeOut( 0.3f, ScreenManager.FadeColor.Black );
			
			StartCoroutine( _LoadWait() );
		});
	}

	//--------------------------------------------------.
	//  決定をクリック.
	//--------------------------------------------------.
	public void OnClickRegister()
	{
		//エンブレムの未選択チェック.
		if( select_team_idx == -1 )
		{
			// Rejects registration while no team index is set, that is, while it is still -1.
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close,
			                                                              StringTable.REGISTER_EMBLEM_NOT_SELECT,
			                                                              ()=>{} );

			return;
		}

		//名前の未入力チェック.
		if( string.IsNullOrEmpty( input_name.value ) )
		{
			// An empty or null name stops registration with a message.
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close,
			                                                              StringTable.REGISTER_NAME_NOT_INPUT,
			                                                              ()=>{} );

			return;
		}

		//プレイヤー名保存.
		PlayerManager.Name = input_name.value;

		//選択したチーム保存.
		PlayerManager.TeamCode = select_team_idx;

		//入力しない.
		obj_root_input.SetActive( false );

		//初期化.
		CommonLib.Singleton<ItemManager>.Instance.Reset();
		
		// Items are reset and the initial equipment is set before CallSignUp evaluates its
		// arguments, so the weapon and status strings sent describe the fresh equipment.
		CommonLib.Singleton<ItemManager>.Instance.SetInitialEquip();

		CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
		{
			if (_data.success)
			{
				// For a duplicate name, the message is shown and the input panel is reopened from
				// zero scale. PlayerManager keeps the rejected name, but nothing has been written
				// to SaveDataManager.
				if( _data.signUp.overLap )
				{
					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.REGISTER_NAME_OVERLAP, () =>
					{
						obj_root_input.transform.SetLocalScaleToZero();

						obj_root_input.SetActive( true );

						iTween.ScaleTo( obj_root_input.gameObject, iTween.Hash(
							"x",        1.0f,
							"y",        1.0f,
							"time",     WindowDefine.COMMON_DIALOG_SPPED,
							"easetype", iTween.EaseType.easeOutBack
						));
					}	);
				}
				else
				{
					// Counts unreceived presents the same way as LoginUser, but without adding
					// event rewards.
					int cnt = 0;
					for( int i=0; i<_data.presentData.present.Count; i++ )
					{
						if( !SaveDataManager.PresentReceive.IsCheckReceived( _data.presentData.present[ i ].date ) )
						{
							cnt ++;
						}
					}
					
					SaveDataManager.temp_present_notify_cnt = cnt;
					
					//データ保存.
					SaveDataManager.UserName = PlayerManager.Name;
					SaveDataManager.TeamCode = PlayerManager.TeamCode;
					// Once IsRegister is true, later OnClickStart calls take the login branch.
					SaveDataManager.IsRegister = true;

					CommonLib.Singleton<SaveDataManager>.Instance.Save();
					
					//ログイン日時チェック.
					CommonLib.Singleton<SaveDataManager>.Instance.CheckLoginDateTime( _data.time.nowDateTime );
					
					//ロードシーンはメッセージ用.
					ScreenManager.FadeIn( 0.3f, ScreenManager.FadeColor.Black );
					
					ScreenManager.WaitFadeAfterExec( ()=>
					{
						ScreenManager.SetLoadTips( true );
						
						ScreenManager.FadeOut( 0.3f, ScreenManager.FadeColor.Black );
						
						StartCoroutine( _LoadWait() );
					});
				}
			}
			else
			{
				Debug.Log("失敗");

				// A failed sign-up is logged, and the input panel is reopened so the player can
				// try again.
				obj_root_input.transform.SetLocalScaleToZero();

				obj_root_input.SetActive( true );

				iTween.ScaleTo( obj_root_input.gameObject, iTween.Hash(
					"x",        1.0f,
					"y",        1.0f,
					"time",     WindowDefine.COMMON_DIALOG_SPPED,
					"easetype", iTween.EaseType.easeOutBack
				));
			}
		}).CallSignUp(PlayerManager.Name,
		              SaveDataManager.NicknameId,
		              PlayerManager.BaseStatus.level,
		              CommonLib.Singleton<PlayerManager>.Instance.GetTotalPower(),
		              PlayerManager.TeamCode,
		              CommonLib.Singleton<PlayerManager>.Instance.GetWeaponDataString(),
		              CommonLib.Singleton<PlayerManager>.Instance.GetStatusDataString());
	}

	#region Inspector
	/// <summary>
	/// Hides the start button and both panels before the takeover dialog opens.
	/// </summary>
	public void OnClickTakeOver()
	{
		obj_start_button.SetActive( false );
		obj_root_select_emblem.SetActive( false );
		obj_root_input.SetActive( false );

		//はじめてエンブレムを選ぶときは取得しない
		if (PlayerPrefs.GetInt("DEFINE_SIGN_UP", 0) == 0)
		{
			// The "DEFINE_SIGN_UP" PlayerPrefs value defaults to 0 when missing. In that case only
			// a status check runs and the dialog opens on the ID input view. Otherwise the branch
			// below fetches the takeover state for the current user ID.
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
			{
				if (_data.success)
				{
					if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.OLD)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Ok, StringTable.TITLE_OLD_VERSION, () =>{},  
						                                                              () =>
						                                                              {
							string url = "https://play.google.com/store/apps/details?id=com.example.game";
							Application.OpenURL(url);
						}, null);
					}
					else if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.STOP)
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, _data.serverData.message, () =>{});
					}
					else
					{
						TakeOverDialog.SetActive(true);
						this.TakeOverFade.gameObject.SetActive(true);
						TweenAlpha tween_alpha = TweenAlpha.Begin( TakeOverDialog, WindowDefine.COMMON_OPEN_FADE_SPEED, 1.0f );
						tween_alpha.ignoreTimeScale = false;
						// Sets the backdrop alpha directly while the dialog itself fades to 1 and
						// scales in.
						TakeOverFade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
						iTween.ScaleTo( TakeOverDialog, iTween.Hash(
							"x",        1.0f,
							"y",        1.0f,
							"time",     WindowDefine.COMMON_DIALOG_SPPED,
							"easetype", iTween.EaseType.easeOutBack
						) );
						if( takeOverEnable )
						{
							TakeOverOn.SetActive(false);
							TakeOverOff.SetActive(false);
							TakeOverInput.SetActive(true);
						}
						else
						{
							TakeOverOn.SetActive(false);
							TakeOverOff.SetActive(false);
							TakeOverInput.SetActive(true);						
						}
					}
				}
			}).CallTime();
		}
		//データ引き継ぎ用のIDはここから
		else
		{

		// Asks the server for this user's takeover state; OLD and STOP are handled as on the start
		// button.
		CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
		{
			if (_data.success)
			{
				if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.OLD)
				{
					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Ok, StringTable.TITLE_OLD_VERSION, () =>{},  
					                                                              () =>
					{
						string url = "https://play.google.com/store/apps/details?id=com.example.game";
						Application.OpenURL(url);
					}, null);
				}
				else if (_data.serverData.statusKind == NiftyNetwork.STATUS_KIND.STOP)
				{
					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, _data.serverData.message, () =>{});
				}
				else
				{
					// Caches the server's answer, then shows exactly one sub-view, on or off, with
					// the input view hidden.
					takeOverEnable = _data.takeOver.enable;
					TakeOverDialog.SetActive(true);
					this.TakeOverFade.gameObject.SetActive(true);
					TweenAlpha tween_alpha = TweenAlpha.Begin( TakeOverDialog, WindowDefine.COMMON_OPEN_FADE_SPEED, 1.0f );
					tween_alpha.ignoreTimeScale = false;
					TakeOverFade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
					iTween.ScaleTo( TakeOverDialog, iTween.Hash(
						"x",        1.0f,
						"y",        1.0f,
						"time",     WindowDefine.COMMON_DIALOG_SPPED,
						"easetype", iTween.EaseType.easeOutBack
					) );
					if( takeOverEnable )
					{
						TakeOverOn.SetActive(true);
						TakeOverOff.SetActive(false);
						TakeOverInput.SetActive(false);
					}
					else
					{
						TakeOverOn.SetActive(false);
						TakeOverOff.SetActive(true);
						TakeOverInput.SetActive(false);						
					}
				}
			}
		}).CallGetTakeOver( CommonLib.Singleton<NiftyNetwork>.instance.GetUserId() );

		}


	}

	/// <summary>
	/// Imports another account's data using the ID typed into input_takeover.
	/// </summary>
	public void OnClickTakeOverOk()
	{
		//文字数チェック
		if( string.IsNullOrEmpty( input_takeover.value ) || input_takeover.value.Length < 12 )
		{
			// An ID of 11 or fewer characters is rejected before any request is sent.
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close,
			                                                              StringTable.TAKE_OVER_ID_SHORTAGE,
			                                                              ()=>{} );

			return;
		}

		CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
		{
			if (_data.success)
			{
				// An error with count 0 means the ID did not match, and an error with enable false
				// means takeover is off. Both stop with a message. An error with any other
				// combination falls through and continues.
				if( _data.takeOver.error )
				{
					//ID不一致
					if( _data.takeOver.count == 0 )
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close,
						                                                              StringTable.TAKE_OVER_ID_NOT_MATCH,
						                                                              ()=>{} );
						return;
					}
					else if( !_data.takeOver.enable )
					{
						CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close,
						                                                              StringTable.TAKE_OVER_OFF,
						                                                              ()=>{} );
						return;
					}
				}

				// 引き継ぎ選択入力閉じる
				iTween.ScaleTo( TakeOverDialog, iTween.Hash(
					"x",        0.0f,
					"y",        0.0f,
					"time",     WindowDefine.COMMON_DIALOG_SPPED,
					"easetype", iTween.EaseType.easeInBack
				) );

				// Shrinks the dialog with easeInBack and fades it toward the common close alpha.
				TweenAlpha tween_alpha = TweenAlpha.Begin( TakeOverDialog, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA );
				tween_alpha.ignoreTimeScale = false;

				// Deactivates the dialog and its sub-views only after the shrink time has passed,
				// so the animation stays visible.
				TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => 
				                          {
					TakeOverDialog.SetActive(false);
					TakeOverOn.SetActive(false);
					TakeOverOff.SetActive(false);
					TakeOverInput.SetActive(false);
					this.TakeOverFade.gameObject.SetActive(false);
				});

				//取得の時にデータの上書き
				CommonLib.Singleton<SaveDataManager>.instance.LoadOutputString(_data.takeOver.data);

				// After the imported string is loaded into save data, the name and team are copied
				// from PlayerManager, the player is marked as registered and the data is saved.
				SaveDataManager.UserName = PlayerManager.Name;

				SaveDataManager.TeamCode = PlayerManager.TeamCode;

				SaveDataManager.IsRegister = true;

				CommonLib.Singleton<SaveDataManager>.Instance.Save();

				//ロードシーンでロードしながらダイアログを出す
				ScreenManager.FadeIn( 0.3f, ScreenManager.FadeColor.Black );
				
				// After the black fade, the Title scene load is requested. Unity's LoadScene takes
				// effect on the next frame, so the tips, fade-out, network Awake, _LoadWait start
				// and success message below still run in this frame.
				ScreenManager.WaitFadeAfterExec( ()=>
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene( "Title" );

					ScreenManager.SetLoadTips( true );
					ScreenManager.FadeOut( 0.3f, ScreenManager.FadeColor.Black );
					CommonLib.Singleton<NiftyNetwork>.instance.Awake();
					StartCoroutine( this._LoadWait() );

					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close,
					                                                              StringTable.TAKE_OVER_SUCCESS,
					                                                              ()=>{} );
					return;
				}
				);
			}
			
		}).CallTakeOver( input_takeover.value );
	
	}

	/// <summary>
	/// Closes the takeover dialog with the shrink and fade animation and restores the start button
	/// once the animation time has passed.
	/// </summary>
	public void OnClickTakeOverClose()
	{
		// 引き継ぎ選択入力閉じる
		iTween.ScaleTo( TakeOverDialog, iTween.Hash(
			"x",        0.0f,
			"y",        0.0f,
			"time",     WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeInBack
		) );
		
		TweenAlpha tween_alpha = TweenAlpha.Begin( TakeOverDialog, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA );
		tween_alpha.ignoreTimeScale = false;

		TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => 
		{
			TakeOverDialog.SetActive(false);
			TakeOverOn.SetActive(false);
			TakeOverOff.SetActive(false);
			TakeOverInput.SetActive(false);
			this.TakeOverFade.gameObject.SetActive(false);
			obj_start_button.SetActive( true );
		});

		return;
	}

    /// <summary>
    /// Closes the dialog, then asks the server to flip takeover to the opposite of the cached
    /// state, and reopens the dialog showing the new state.
    /// </summary>
    public void OnClickTakeOverEnable()
    {
		// 引き継ぎ選択入力閉じる
		iTween.ScaleTo( TakeOverDialog, iTween.Hash(
			"x",        0.0f,
			"y",        0.0f,
			"time",     WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeInBack
		) );
		
		TweenAlpha tw_alpha = TweenAlpha.Begin( TakeOverDialog, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA );
		tw_alpha.ignoreTimeScale = false;

		// Runs after COMMON_DIALOG_SPPED seconds. If the server answers sooner, this can
		// deactivate the dialog that the success callback has just reopened.
		TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => 
			{
				TakeOverDialog.SetActive(false);
				TakeOverOn.SetActive(false);
				TakeOverOff.SetActive(false);
				TakeOverInput.SetActive(false);
				this.TakeOverFade.gameObject.SetActive(false);
			});

		//新しいキーのチェックしてPOST
		CommonLib.Singleton<DialogManager>.Instance.StartConnect(_data => 
		{
			// On success, the new state is cached, the takeover ID is shown and the dialog is
			// reopened with the on or off view. On failure, the dialog stays closed.
			if (_data.success)
			{
				takeOverEnable = _data.takeOver.enable;

				TakeOverIdLabel.text = CommonLib.Singleton<NiftyNetwork>.instance.GetTakeOverId();

				TakeOverDialog.SetActive(true);
				this.TakeOverFade.gameObject.SetActive(true);
				tw_alpha = TweenAlpha.Begin( TakeOverDialog, WindowDefine.COMMON_OPEN_FADE_SPEED, 1.0f );
				tw_alpha.ignoreTimeScale = false;
				TakeOverFade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
				iTween.ScaleTo( TakeOverDialog, iTween.Hash(
					"x",        1.0f,
					"y",        1.0f,
					"time",     WindowDefine.COMMON_DIALOG_SPPED,
					"easetype", iTween.EaseType.easeOutBack
				) );
				if( takeOverEnable )
				{
					TakeOverOn.SetActive(true);
					TakeOverOff.SetActive(false);
					TakeOverInput.SetActive(false);
				}
				else
				{
					TakeOverOn.SetActive(false);
					TakeOverOff.SetActive(true);
					TakeOverInput.SetActive(false);						
				}
			}

		}).CallSetTakeOver( !takeOverEnable );
    }

	/// <summary>
	/// データをすべて削除するデバッグ機能。。
	/// </summary>
	public void OnClickDeleteData()
	{
		// 保存された情報の破棄
		PlayerPrefs.DeleteAll();

		// アセットバンドルのキャッシュを削除
		Caching.CleanCache();

		// ロードデータ用に保存したファイルの破棄
		string[] files = Directory.GetFiles( Application.persistentDataPath );

		// Directory.GetFiles without a search option lists only the top level of
		// persistentDataPath, so subfolders are left in place.
		foreach( string path in files )
		{
			File.Delete( path );
		}

		// Auto-save is turned off after the files are gone.
		SaveDataManager.IsAutoSave = false;

		// Resets the network singleton's data; the Title scene reloads only when the message is
		// closed.
		CommonLib.Singleton<NiftyNetwork>.Instance.DataReset();

        // タイトル再読み込み
		CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Simple_Close, 
		                                                              "データを削除しました.\nシーンを再読み込みします.",
		                                                              ()=>{ UnityEngine.SceneManagement.SceneManager.LoadScene( "Title" ); });
	}

	#endregion

	//=========================================================================.
	//  Logic.
	//=========================================================================.
	/// <summary>
	/// ゲーム開始前のロードサポートを行う。
	/// </summary>
	private IEnumerator _LoadWait()
	{
		//ナビゲーター開く.
		CommonLib.Singleton<DialogManager>.Instance.OpenNavigator( ()=>{}, ExcelData_Navigator.SceneType.Init );
        
        //サウンドの読み込み確認.
        CommonLib.Singleton<AudioManager>.Instance.Load();
        // Opens the navigator, starts audio loading and then polls once per frame until
        // AudioManager reports the load as finished.
        while( AudioManager.IsLoad == false )
        {
			yield return new WaitForEndOfFrame();
		}
		
        //bgmの停止確認.
        CommonLib.Singleton<AudioManager>.Instance.StopBgm(false);
        // Stops the BGM and waits frame by frame until its fade has ended.
        while( CommonLib.Singleton<AudioManager>.Instance.IsFading == true )
        {
			yield return new WaitForEndOfFrame();
		}


		// Waits one more frame before starting the scene load.
		yield return new WaitForEndOfFrame();

		//シーン読み込み.
		AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Home", UnityEngine.SceneManagement.LoadSceneMode.Additive );

		// Home is loaded additively, so Title stays loaded. Once the load is done, this object is
		// deactivated instead of being unloaded.
		while( !op.isDone )
		{
			yield return new WaitForEndOfFrame();
		}
		
		//自分の除去.
		this.gameObject.SetActive( false );
	}
	
	//-------------------------------------------------.
	//  戻る.
	//-------------------------------------------------.
	public override bool DoBack()
	{
		// While the title object is active, a back press calls AdManager.ShowEnd and reports that
		// the press was handled. Once _LoadWait has deactivated the object, it returns false.
		if( base.gameObject.activeSelf )
		{
			AdManager.Instance.ShowEnd();
			return true;
		}
		
		return false;
	}
}
