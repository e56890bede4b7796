using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;

public class Layout_Clear : CommonLib.BaseTask
{
	public GameObject prefab_friend_row;

	public GameObject obj_dialog;
	public GameObject obj_dungeon_info;
	public GameObject obj_friend_request;
	public GameObject obj_levelup;
	public GameObject root_levelup;
	public UILabel label_level;
	public UISprite sp_emblem;
	public ParticleSystem ps_levelup;
	public UILabel label_exp_num;
	public UILabel label_jewel_num;
	public UILabel label_exp_next;
	public UILabel label_area_name;
	public UISlider slider_exp;
	public UISprite sp_fade_back;

	public GameObject[] array_obj_root;
	public UIScrollView scroll_view;
	public UICenterOnChild onCenter;
	public UISprite sp_arrow_right;
	public UISprite sp_arrow_left;

	public UIWidget widget_button_close;
	public UIWidget widget_button_bonus;
	public UIWidget widget_button_line;
	public UIWidget widget_button_twitter;
	public UIWidget widget_button_request;
	public BoxCollider col_button_request;

	private readonly Vector3 POS_GET_ITEM_UNIT_START = new Vector3(-289f,111f,0f);
	private float SIZE_ITEM_UNIT = 194f;

	private readonly float pos_info_out = -815f;
	private readonly float pos_info_in = -274f;

	private float exp_value;
	private int add_exp;
	private float exp_rate;
	private int gold;
	private int lvup_cnt;

	private int ROW_CNT = 8;
	private int root_idx;

	private readonly Vector3 pos_friend_row = new Vector3(43f,229f,0f);
	private Quest_Friend_Row instance_friend_row;

	private bool is_extra_bonus_init;
	private int current_exp;
	private int current_gold;
	private bool is_bonus = true;

	public void SetData(int _exp, int _gold)
	{
		if(instance_friend_row == null){
			var obj = NGUITools.AddChild(obj_friend_request,prefab_friend_row);
			instance_friend_row = obj.GetComponent<Quest_Friend_Row>();
			obj.transform.SetLocalPosition(pos_friend_row);
		}

		obj_friend_request.SetActive(false);

		obj_levelup.SetActive(false);
		ps_levelup.Stop();

		current_exp = 0;
		current_gold = 0;

		foreach(var item in array_obj_root){
			foreach(Transform t in item.transform){
				if(string.Compare(t.name,"get_item") == 0){
					GameObject.Destroy(t.gameObject);
				}
			}
			item.SetActive(false);
		}

		exp_value = 0f;
		add_exp = 0;

		gold = _gold;
		lvup_cnt = 0;

		slider_exp.value = CommonLib.Singleton<PlayerManager>.Instance.CalcCurrentExpRate();//現在のパーセント計算
		exp_rate = slider_exp.value;
		label_exp_num.text = "0";
		label_jewel_num.text = "0";
		label_area_name.text = MainGameManager.CurrentAreaName;
		label_exp_next.text = StringTable.NEXT_EXP_REMAINING + ((int)CommonLib.Singleton<PlayerManager>.Instance.GetNeedExp()).ToString();
		SaveDataManager.Gold += MainGameManager.CurrentGold;//ゴールドだけ最初に足す

		sp_arrow_right.enabled = false;
		sp_arrow_left.enabled = false;

		is_extra_bonus_init = true;

		widget_button_bonus.gameObject.SetActive(false);
		widget_button_bonus.alpha = 0f;
		widget_button_close.alpha = 0f;
		widget_button_line.alpha = 0f;
		widget_button_twitter.alpha = 0f;

		obj_dialog.transform.SetLocalScaleToZero();

		TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED,() => {
			iTween.ValueTo(gameObject,iTween.Hash("from",current_exp,"to",_exp,"time",(current_exp == _exp) ? 0f : 1.0f,"onupdate","OnValueChangeExp","oncomplete","OnCompleteExp"));
		});

		iTween.ScaleTo(obj_dialog,iTween.Hash("x",1.0f,"y",1.0f,"time",WindowDefine.COMMON_DIALOG_SPPED,"easetype",iTween.EaseType.easeOutBack));

		obj_dungeon_info.transform.SetLocalPositionX(pos_info_out);
		TweenPosition.Begin(obj_dungeon_info,WindowDefine.COMMON_DIALOG_SPPED,new Vector3(pos_info_in,obj_dungeon_info.LocalPos().y,obj_dungeon_info.LocalPos().z));

		is_bonus = true;
	}

	public void CloseBonus()
	{
		this.widget_button_bonus.alpha = 0.0f;
		widget_button_bonus.gameObject.SetActive(false);
		is_bonus = false;
	}

	private void OnValueChangeExp(float _value)
	{
		label_exp_num.text = ((int)_value).ToString();

		int exp = CommonLib.Singleton<PlayerManager>.Instance.AddExp((int)(_value-exp_value));
		add_exp += exp;
		if(exp > 0){
			lvup_cnt++;
		}

		label_exp_next.text = StringTable.NEXT_EXP_REMAINING + ((int)CommonLib.Singleton<PlayerManager>.Instance.GetNeedExp()).ToString();
		exp_value = (int)_value;
	}

	private void OnCompleteExp()
	{
		label_exp_num.text = MainGameManager.CurrentExp.ToString();

		int exp = CommonLib.Singleton<PlayerManager>.Instance.AddExp((int)(MainGameManager.CurrentExp-exp_value));
		add_exp += exp;
		if(exp > 0){
			lvup_cnt++;
		}

		label_exp_next.text = StringTable.NEXT_EXP_REMAINING + ((int)CommonLib.Singleton<PlayerManager>.Instance.GetNeedExp()).ToString();
		if(add_exp > 0){
			TaskManager.WaitAfterExec(0.2f,() => {
				switch(PlayerManager.TeamCode)
				{
				case 0: sp_emblem.spriteName = "corps_symbol_01"; break;
				case 1: sp_emblem.spriteName = "corps_symbol_02"; break;
				case 2: sp_emblem.spriteName = "corps_symbol_03"; break;
				case 3: sp_emblem.spriteName = "corps_symbol_04"; break;
				case 4: sp_emblem.spriteName = "corps_symbol_05"; break;
				case 5: sp_emblem.spriteName = "corps_symbol_06"; break;
				}
				CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Barrier);
				ps_levelup.Play();
				obj_levelup.SetActive(true);
				label_level.text = PlayerManager.BaseStatus.level.ToString();
				root_levelup.transform.SetLocalScaleToZero();
				iTween.ScaleTo(root_levelup,iTween.Hash("x",1.0f,"y",1.0f,"time",WindowDefine.COMMON_DIALOG_SPPED,"easetype",iTween.EaseType.easeOutBack));
				TaskManager.WaitAfterExec(0.2f,() => {
					ps_levelup.Stop();
				});
				TaskManager.WaitAfterExec(2.5f,() => {
					iTween.ScaleTo(root_levelup,iTween.Hash("x",0.0f,"y",0.0f,"time",WindowDefine.COMMON_DIALOG_SPPED,"easetype",iTween.EaseType.easeInBack));
				});
				TaskManager.WaitAfterExec(2.8f,() => {
					iTween.ValueTo(gameObject,iTween.Hash("from",current_gold,"to",gold,"time",1.0f,"onupdate","OnValueChangeGold"));
				});	
				TaskManager.WaitAfterExec(3.9f,() => {
					obj_levelup.SetActive(false);
					StartCoroutine(_OpenItemUnit());
				});
			});
		}
		else{
			TaskManager.WaitAfterExec(0.3f,() => {
				iTween.ValueTo(gameObject,iTween.Hash("from",current_gold,"to",gold,"time",1.0f,"onupdate","OnValueChangeGold"));
			});
			TaskManager.WaitAfterExec(1.4f,() => {
				StartCoroutine(_OpenItemUnit());
			});
		}
	}

	private void OnValueChangeGold(float _value)
	{
		label_jewel_num.text = ((int)_value).ToString();
	}

	private IEnumerator _OpenItemUnit()
	{
		if(is_extra_bonus_init){

			root_idx = MainGameManager.ListCurrentItem.Count/ROW_CNT + ((MainGameManager.ListCurrentItem.Count % ROW_CNT) > 0 ? 1 : 0);

			for(int i = 0;i < root_idx;i++){
				array_obj_root[i].SetActive(true);
				onCenter.CenterOn(array_obj_root[i].transform);
				for(int j = 0;j < ROW_CNT;j++){

					int list_idx = i*ROW_CNT+j;
					if(list_idx < MainGameManager.ListCurrentItem.Count){
						GameObject obj = PrefabManager.CreateInstance(array_obj_root[i],PrefabManager.LIST_INVENTORY_ROW);
						obj.transform.SetLocalPosition(POS_GET_ITEM_UNIT_START.x + (SIZE_ITEM_UNIT*(j%4)),POS_GET_ITEM_UNIT_START.y - (SIZE_ITEM_UNIT*(j/4)),POS_GET_ITEM_UNIT_START.z);

						ItemManager.Add(MainGameManager.ListCurrentItem[list_idx]);

						Inventory_Item_Row row = obj.GetComponent<Inventory_Item_Row>();
						row.DoInit();
						row.SetData(MainGameManager.ListCurrentItem[list_idx]);

						if(DatabaseManager.Item.GetItemDataAtId(MainGameManager.ListCurrentItem[list_idx]).type == ExcelData_Item.Type.MONSTER){
							AchievementManager.AddAchievementData(AchievementManager.Type.MonsterShpere,1);
						}

						obj.transform.SetLocalScaleToZero();
						iTween.ScaleTo(obj,iTween.Hash("x",1.0f,"y",1.0f,"time",0.75f,"easetype",iTween.EaseType.easeOutBounce));
						obj.name = "get_item";

						CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.MonsterCapture);
						yield return new WaitForSeconds(0.25f);
					}
				}
			}

			if(MainGameManager.ListCurrentItem.Count > 0){
				yield return new WaitForSeconds(1.1f);
			}
		}

		if(AdManager.Instance.IsCanPlayVideoAd() && is_bonus){
			widget_button_bonus.gameObject.SetActive(true);
			TweenAlpha tw_alpha_bonus = TweenAlpha.Begin(widget_button_bonus.gameObject,WindowDefine.DIALOG_CLOSE_BUTTON,1f);
			tw_alpha_bonus.ignoreTimeScale = false;
		}

		TweenAlpha tw_alpha_line = TweenAlpha.Begin(widget_button_line.gameObject,WindowDefine.DIALOG_CLOSE_BUTTON,1f);
		tw_alpha_line.ignoreTimeScale = false;
		TweenAlpha tw_alpha_twitter = TweenAlpha.Begin(widget_button_twitter.gameObject,WindowDefine.DIALOG_CLOSE_BUTTON,1f);
		tw_alpha_twitter.ignoreTimeScale = false;

		yield return new WaitForSeconds(0.3f);

		string res_clear_str = EventRewardManager.CreateEventRewardAtDungeonClear(MainGameManager.AreaData.id);
		if(!string.IsNullOrEmpty(res_clear_str))
		{
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close,
			                                                              res_clear_str,
			                                                              () => {});
		}

		TweenAlpha tw_alpha_close = TweenAlpha.Begin(widget_button_close.gameObject,WindowDefine.DIALOG_CLOSE_BUTTON,1f);
		tw_alpha_close.ignoreTimeScale = false;
		current_exp = MainGameManager.CurrentExp;
		current_gold = MainGameManager.CurrentGold;
	}

	public void OnClickBonus()
	{
		if(AdManager.Instance.IsCanPlayVideoAd())
		{
			CommonLib.Singleton<DialogManager>.Instance.OpenQuestExtraBonus(() => {
				if(is_extra_bonus_init){
					is_extra_bonus_init = false;
				}

				if(MainGameManager.CurrentExp != current_exp || MainGameManager.CurrentGold != current_gold){

					if(MainGameManager.CurrentGold != current_gold){
						SaveDataManager.Gold += current_gold;//ゴールドだけ足して減らす
					}

					widget_button_bonus.alpha = 0f;
					widget_button_close.alpha = 0f;

					add_exp = 0;

					TaskManager.WaitAfterExec(0.1f,() => {
						iTween.ValueTo(gameObject,iTween.Hash("from",current_exp,"to",MainGameManager.CurrentExp,"time",1.0f,"onupdate","OnValueChangeExp","oncomplete","OnCompleteExp"));
						gold = MainGameManager.CurrentGold;
					});
				}
			},is_extra_bonus_init);
		}
	}

	public void OnClickClose()
	{
		if(PlayerManager.FriendData != null)
		{
			bool is_friend = PlayerManager.FriendData.IsFriend;
			if(!is_friend)
			{
				if(!CommonLib.Singleton<NiftyNetwork>.Instance.CheckFriendData(PlayerManager.FriendData.UserId))
				{
					if(!obj_friend_request.activeSelf){
						iTween.ScaleTo(obj_dialog,iTween.Hash("x",0f,"y",0f,"time",WindowDefine.COMMON_DIALOG_SPPED,"easetype",iTween.EaseType.easeInBack));
						widget_button_bonus.gameObject.SetActive(false);
						widget_button_close.alpha = 0f;
						TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED,() => {
			
							obj_friend_request.SetActive(true);
							obj_friend_request.transform.SetLocalScaleToZero();
							FriendData data = PlayerManager.FriendData;
							instance_friend_row.SetData(data.TeamIdx,data.Level,data.Name,data.Nickname,data.ArrayWeaponData,data.IsFriend,data.UserId);
							iTween.ScaleTo(obj_friend_request,iTween.Hash("x",1.0f,"y",1.0f,"time",WindowDefine.COMMON_DIALOG_SPPED,"easetype",iTween.EaseType.easeOutBack));
							widget_button_request.alpha = 1.0f;
							col_button_request.enabled = true;

							TweenAlpha d_tw_button_close = TweenAlpha.Begin(widget_button_close.gameObject,WindowDefine.DIALOG_CLOSE_BUTTON,1f);
							d_tw_button_close.ignoreTimeScale = false;
						});

						return;//フレンド申請がない時はフレンド申請画面を出す
					}
				}
			}
		}

		EndQuest();
	}

	private void EndQuest()
	{
		//クエストクリアしたので終わる

		ScreenManager.TouchBlock(true);

		AchievementManager.AddAchievementData(AchievementManager.Type.QuestClear,1);

		ScreenManager.FadeIn(0.3f,ScreenManager.FadeColor.Black);
		ScreenManager.WaitFadeAfterExec(() => {
			ScreenManager.TouchBlock(false);
			ScreenManager.SetLoadTips(true);
			ScreenManager.FadeOut(0.3f,ScreenManager.FadeColor.Black);
			TaskManager.WaitAfterExec(0.3f + SystemCalc.GetRandom(1.5f,2.5f),() => {
				ScreenManager.FadeIn(0.3f,ScreenManager.FadeColor.Black);
				ScreenManager.WaitFadeAfterExec(() => {
					MainGameManager.QuestResult = MainGameManager.Result.Success;
					ScreenManager.SetLoadTips(false);
					ScreenManager.FadeOut(0.3f,ScreenManager.FadeColor.Black);
					CommonLib.Singleton<AudioManager>.Instance.StopBgm(false);
					CommonLib.Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Home,true);
					Scene_Home.SetRoot(Scene_Home.Root.Home);
					CommonLib.Singleton<Scene_Home>.Instance.OnClickHome();
				});
			});

		});
	}

	public void OnClickFriendRequest()
	{
		CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);
		CommonLib.Singleton<DialogManager>.Instance.StartConnect((_data) => {
			CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
			if(!_data.success){
				CommonLib.Singleton<DialogManager>.Instance.CloseFade();
				return;
			}
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close,StringTable.FRIEND_REQUEST_SEND.Replace("<name>",instance_friend_row.UserName),() => {
				EndQuest();
			});
			widget_button_request.alpha = 0.5f;
			col_button_request.enabled = false;
		}).CallFriendRequest(instance_friend_row.UserId);
		
	}

	public void OnClickLineButton()
	{
		string str = string.Empty;
		str = "【お手軽RPG】クラスターバトル" + System.Environment.NewLine +
				"【" + PlayerManager.Name + "】でプレイ中!" + System.Environment.NewLine +
				"一緒に冒険に出かけよう!!" + System.Environment.NewLine + System.Environment.NewLine +
				"アプリURL : " + StringTable.SHARE_URL_ANDROID;
		#if UNITY_EDITOR

		#elif UNITY_ANDROID
		
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(str, System.Text.Encoding.UTF8));

		#endif
	}

	public void OnClickTwitterButton()
	{
		string str = string.Empty;
		str = "【お手軽RPG】クラスターバトル" + System.Environment.NewLine +
			"【" + PlayerManager.Name + "】でプレイ中!" + System.Environment.NewLine +
				"一緒に冒険に出かけよう!!" + System.Environment.NewLine + System.Environment.NewLine +
				"アプリURL : " + StringTable.SHARE_URL_ANDROID;
		#if UNITY_EDITOR

		#elif UNITY_ANDROID

		Twitter.Post(str,string.Empty,string.Empty);

		#endif
	}

	public override void DoUpdate ()
	{
		slider_exp.value = CommonLib.Singleton<PlayerManager>.Instance.CalcCurrentExpRate();//現在のパーセント計算
	}

	//スクロールビューの中央に子供を持ってきた時に呼ばれる
	public void OnCenter(GameObject go)
	{
		if(go == null) return;

		int g_num = int.Parse(go.name);

		sp_arrow_right.enabled = g_num < root_idx -1 ? true : false;
		sp_arrow_left.enabled = g_num > 0 ? true : false;
	}

	public override bool DoBack ()
	{
		return false;
	}
}
