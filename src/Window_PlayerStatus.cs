/*
 * Keeps the player header current: name, level, emblem, experience and stamina bars, currencies,
 * colosseum tickets and notification badges. DoInit and DoUpdate both call RefreshStatus, so every
 * value is re-read from the managers on every frame. The remaining methods handle the status and
 * equip buttons.
 */
using UnityEngine;
using CommonLib;

/// <summary>
/// プレイヤーのステータス表示
/// </summary>
public class Window_PlayerStatus : Singleton< Window_PlayerStatus> {
	public UILabel	label_player_name		= null;
	public UISprite	sp_emblem				= null;
	public UILabel	label_level				= null;
	public UISlider	slider_exp				= null;
	public UILabel	label_next_exp			= null;

	public UILabel	label_stamina_current	= null;
	public UILabel	label_stamina_max		= null;
	public UISlider	slider_stamina			= null;
	public UILabel	label_stamina_time		= null;

	public UILabel	label_currency			= null;
	public UILabel	label_jewel				= null;

	public UISprite[]	array_colosseum_ticket		= null;

	public GameObject	obj_notify				= null;
	public UILabel		label_notify_cnt		= null;
	public GameObject	obj_notify_nickname		= null;

	public UIWidget					widget_button_equip		= null;
	public BoxCollider			col_button_equip		= null;

	static System.Action xv;

	/// <summary>
	/// Counts above this value get a "+" suffix; the number itself is not clamped.
	/// </summary>
	private readonly int NOTIFY_DISP_MAX = 99;


	private void RefreshStatus()
	{
		label_player_name.text	= PlayerManager.Name;
		label_level.text			= "LV " + PlayerManager.BaseStatus.level;
		switch( PlayerManager.TeamCode)
		{
		case 0: sp_emblem.spriteName = "corps_symbol_01"; break;
		case 1: sp_emblem.spriteName = "corps_symbol_02"; break;
		case 2: sp_emblem.spriteName = "corps_symbol_03"; break;
		case 3: sp_emblem.spriteName = "corps_symbol_04"; break;
		case 4: sp_emblem.spriteName = "corps_symbol_05"; break;
		case 5: sp_emblem.spriteName = "corps_symbol_06"; break;
		}
		// Experience bar fill comes from PlayerManager, and the label shows the remaining
		// experience truncated to an int.
		slider_exp.value		= Singleton<PlayerManager>.Instance.CalcCurrentExpRate();
		label_next_exp.text		= StringTable.NEXT_EXP_REMAINING + (int)Singleton<PlayerManager>.Instance.GetNeedExp();

		label_stamina_current.text		= SaveDataManager.Stamina.ToString();
		label_stamina_max.text			= Singleton<PlayerManager>.Instance.CalcCurrentStamina().ToString();
		// Fill is current stamina over maximum, for example 30 of 50 gives 0.6.
		slider_stamina.value			= (float)SaveDataManager.Stamina / (float)Singleton<PlayerManager>.Instance.CalcCurrentStamina();


		// At or above the maximum, the label shows the full-stamina text instead of a wait time.
		if( SaveDataManager.Stamina >= Singleton<PlayerManager>.Instance.CalcCurrentStamina()) {
			label_stamina_time.text		= StringTable.STAMINA_TIME_MAX_UPPER;
		}
		else {
			label_stamina_time.text		= StringTable.STAMINA_TIME_WAIT + Singleton< NiftyNetwork>.Instance.StaminaWaitingTime();
		}
		

		label_currency.text				= SaveDataManager.Orb.ToString();
		label_jewel.text				= SaveDataManager.Gold.ToString();


		for( int i = 0; i < array_colosseum_ticket.Length; i++) {
			// Ticket icons below the remaining count stay white. With ColosseumStamina 2 and three
			// icons, icons 0 and 1 are white and icon 2 is gray.
			array_colosseum_ticket[i].color = i >= SaveDataManager.ColosseumStamina ? Color.gray : Color.white;
		}

		// Badge appears only while unspent status points exist.
		obj_notify.SetActive( PlayerManager.BaseStatus.status_point_free > 0);
		if(obj_notify.activeSelf)
		{
			label_notify_cnt.text = PlayerManager.BaseStatus.status_point_free.ToString();
			if(PlayerManager.BaseStatus.status_point_free > NOTIFY_DISP_MAX)
			{
				// For example, 120 free points display as "120+".
				label_notify_cnt.text += "+";
			}
		}

		// The nickname badge shows while more nicknames are achieved than the saved count records.
		obj_notify_nickname.SetActive( SaveDataManager.NicknameCnt < GetCurrentNicknameCnt());
	}


	/// <summary>
	/// 現在のニックネーム所持数を取得
	/// </summary>
	public int GetCurrentNicknameCnt()
	{
		// Walks the GetDataCnt(0) entries of the nickname table and counts those whose id
		// AchievementManager reports as achieved. It runs every frame through RefreshStatus.
		int cnt = 0;
		ExcelData_Nickname excel_data = DatabaseManager.NickName;
		ExcelData_Nickname.NicknameData data = null;
		for( int i = 0; i < excel_data.GetDataCnt( 0); i++) {
			data = excel_data.GetDataAtIdx( i);
			if( AchievementManager.IsNicknameAchieve( data.id)) {
				cnt ++;
			}
		}

		return cnt;
	}
	
	
	public void OnClickStatus()
	{
		Singleton< DialogManager>.Instance.OpenPlayerParameter( () => {
		});
	}

	public void OnClickEquip()
	{
		// During battle the same button triggers the enemy image change instead of opening the
		// equip window.
		if( MainGameManager.IsBattleState)
		{
			Singleton< EnemyManager>.Instance.SetImageChange();
		}
		else
		{
			Singleton< Window_Equip>.Instance.Open();
		}
	}

	public void SetEquipButtonEnable( bool _is_enable)
	{
		// A disabled button is drawn at half alpha, and its collider is turned off so it receives
		// no clicks.
		if( _is_enable == true)
		{
			widget_button_equip.alpha	= 1.0f;
			col_button_equip.enabled	= true;
		}
		else
		{
			widget_button_equip.alpha	= 0.5f;
			col_button_equip.enabled	= false;
		}
	}


	public override void DoInit()
	{
		RefreshStatus();
	}

	public override void DoUpdate()
	{
		RefreshStatus();
	}
}
