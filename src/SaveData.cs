/*
 * Each field below is written and read by name through FileConv, so a field absent from older
 * saved text keeps the initial value given here. QuestData and NicknameData sit in lists that
 * SaveDataManager searches by name.
 */
using System.Collections.Generic;

/// <summary>
/// Everything the player's save holds. SaveDataManager keeps one, writes it to PlayerPrefs as
/// encrypted JSON (FileConv, CommonLib.Crypto) and hands the same text over for a data takeover.
/// </summary>
[System.Serializable]
public class SaveData
{
	/// <summary>クエスト（ダンジョン）ごとの進行</summary>
	[System.Serializable]
	public class QuestData
	{
		/// <summary>
		/// The key SaveDataManager matches on; an unknown name gets a new entry only when a clear
		/// or entry date is recorded.
		/// </summary>
		public string name = string.Empty;
		/// <summary>クリアしたエリア数（次に遊べるエリアの番号）</summary>
		public int area_idx = 0;
		/// <summary>最後に入った日（ToShortDateString）</summary>
		public string date = string.Empty;
	}

	/// <summary>解放された称号</summary>
	[System.Serializable]
	public class NicknameData
	{
		/// <summary>
		/// A name with no entry here reads as -1, not yet released.
		/// </summary>
		public string name = string.Empty;
		/// <summary>0 = 解放済み, 1 = 確認済み</summary>
		public int confirmed = 0;
	}

	// 登録情報
	public bool is_register = false;
	public string user_name = string.Empty;
	public int team_code = 0;
	public int nickname_id = 0;
	public int nickname_cnt = 0;

	// 通貨・スタミナ
	public int orb = 0;
	public int gold = 0;
	public int fp = 0;
	/// <summary>
	/// DoUpdate refills this toward PlayerManager's current maximum.
	/// </summary>
	public int stamina = PlayerManager.STAMINA_MIN;
	/// <summary>
	/// Starts full; DoUpdate never raises it past 3.
	/// </summary>
	public int colosseum_stamina = SaveDataManager.COLOSSEUM_STAMINA_MAX;

	// アイテム枠
	public int item_equip_slot_max = 100;
	public int item_consume_slot_max = 100;

	// コロシアム
	public int colosseum_win_cnt = 0;
	public int colosseum_lose_cnt = 0;
	public int local_win_cnt = 0;
	public int local_lose_cnt = 0;
	public string colosseum_data = string.Empty;
	public string colosseum_ads_time = string.Empty;
	public int colosseum_event_point_cnt = 0;
	public int colosseum_event3_point_cnt = 0;
	public int colosseum_event5_point_cnt = 0;
	public string quest_event4_point_cnt = string.Empty;

	// その他
	public int gacha_adjustment_cnt = 0;
	public int info_board_cnt = 0;
	public int review_dialog_cnt = -1;
	public bool is_no_ads = false;
	public string no_ads_date_time = string.Empty;
	public string minigame_date_time = string.Empty;
	public string login_date = string.Empty;

	// 各マネージャーのデータ（FileConv の文字列）
	public string player_data = string.Empty;
	/// <summary>
	/// Save refreshes each of these strings only while its manager exists; otherwise the loaded
	/// text is written back unchanged.
	/// </summary>
	public string item_data = string.Empty;
	public string achievement_data = string.Empty;
	public string achieve_daily_data = string.Empty;
	public string event_reward_data = string.Empty;

	public MissionReceiveData mission_data = new MissionReceiveData();
	public PresentReceiveData present_receive = new PresentReceiveData();
	/// <summary>
	/// One slot per TUTORIAL_TYPE below _MAX, so ten, all 0 on a new save.
	/// </summary>
	public int[] tutorial = new int[(int)SaveDataManager.TUTORIAL_TYPE._MAX];
	public List<QuestData> list_quest = new List<QuestData>();
	public List<NicknameData> list_nickname = new List<NicknameData>();
	/// <summary>
	/// AddInputSerial keeps entries unique.
	/// </summary>
	public List<string> list_input_serial = new List<string>();
	public List<string> list_event_reward = new List<string>();
}
