/*
 * Shows one colosseum opponent in a list row and, when the row's versus button is clicked, hands
 * that opponent to the battle by writing its fields to PlayerPrefs and then invoking act_click.
 * SetData must run before OnClickVersus, because the click reads the stored workData.
 */
using CommonLib;

public class Opponent_List_Row : UnityEngine.MonoBehaviour {
	public UISprite sp_emblem;
	public UISprite sp_medal;
	public UILabel label_name;
	public UILabel label_nickname;
	public UILabel label_level;
	/// <summary>
	/// Set by SetData and read only by OnClickVersus. It stays null until SetData has run.
	/// </summary>
	private NiftyNetwork.ReturnData.UserData workData;
	public System.Action<Opponent_List_Row> act_click;
	public void SetData(NiftyNetwork.ReturnData.UserData _data) {
		workData = _data;
		label_name.text = _data.userName;
		label_nickname.text = DatabaseManager.NickName.GetDataAtId(_data.nickname).Name;
		label_level.text = StringTable.PARAM_LEVEL + _data.level;
		string[] weapon_split = _data.weapon.Split(':');

		// Team 0 to 5 selects corps_symbol_01 to corps_symbol_06. Any other value leaves the
		// emblem sprite as it was, for example from an earlier SetData on a reused row.
		switch (_data.team) {
		case 0 :
			sp_emblem.spriteName = "corps_symbol_01";
			break;
		case 1 :
			sp_emblem.spriteName = "corps_symbol_02";
			break;
		case 2 :
			sp_emblem.spriteName = "corps_symbol_03";
			break;
		case 3 :
			sp_emblem.spriteName = "corps_symbol_04";
			break;
		case 4 :
			sp_emblem.spriteName = "corps_symbol_05";
			break;
		case 5 :
			sp_emblem.spriteName = "corps_symbol_06";
			break;
		}
		sp_medal.spriteName = Layout_Colosseum.CheckMedal(_data.colosseumWin);
	}
	public void OnClickVersus() {
		// A missing key reads as 0. Until the first-set flag is stored, the player only sees a
		// message, and nothing is written or reported.
		if (UnityEngine.PlayerPrefs.GetInt(ColosseumSetting.DEFINE_FIRST_SET, 0) == 0) {
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.COLOSSEUM_FIRST_SET, delegate {
				return;
			});
			return;
		}

		UnityEngine.PlayerPrefs.SetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_ID, workData.userId);
		UnityEngine.PlayerPrefs.SetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_NAME, workData.userName);
		UnityEngine.PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_LEVEL, workData.level);
		UnityEngine.PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_NICK_NAME, workData.nickname);
		UnityEngine.PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM, workData.team);
		UnityEngine.PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_WIN, workData.colosseumWin);
		UnityEngine.PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_LOSE, workData.colosseumLose);
		UnityEngine.PlayerPrefs.SetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_DATA, workData.colosseumData);
		UnityEngine.PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_POWER, workData.power);
		UnityEngine.PlayerPrefs.SetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_WEAPON, workData.weapon);

		if(act_click != null) {
			act_click(this);
		}
	}
}
