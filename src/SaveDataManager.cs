using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using CommonLib;

/// <summary>
/// Holds the player's save (SaveData) behind static values and keeps it in PlayerPrefs as one
/// entry: the FileConv JSON, encrypted with CommonLib.Crypto under c_key/c_iv. Save also gathers
/// the data strings of the item, player, achievement and event reward managers, whose DoInit read
/// them back.
/// </summary>
public class SaveDataManager : Singleton<SaveDataManager>
{
	/// <summary>
	/// チュートリアルの保存番号（ナビゲーターごと）
	/// Layout_Debug clears 0 to 9 by number.
	/// </summary>
	public enum TUTORIAL_TYPE
	{
		INTRO = 0,			// 最初のクエスト
		HOME,				// ホーム
		QUEST,				// クエスト
		ITEM,				// 装備・アイテム
		SHOP,				// ショップ
		GACHA,				// ガチャ
		ETC,				// その他
		COLOSSEUM,			// コロシアム
		BAR,				// 酒場
		LEGION_BRANCH,		// レギオン分岐
		_MAX,
	}

	/// <summary>
	/// 枠数の表示用（数値のまま文字列にする）
	/// </summary>
	public enum AddUnit
	{
	}

	/// <summary>暗号化キー（16バイト）</summary>
	public const string c_key = "k7Qm2Xv9Lp4Rt8Wz";
	/// <summary>暗号化IV（16バイト）</summary>
	public const string c_iv = "N3bH6sJ1dF5gY0uE";

	/// <summary>コロシアムの挑戦回数の上限</summary>
	public const int COLOSSEUM_STAMINA_MAX = 3;

	/// <summary>報酬を配っているイベント（EventRewardManager のイベント番号）</summary>
	public const int EVENT_REWARD_ID = 3;

	/// <summary>PlayerPrefs のキー</summary>
	private const string SAVE_KEY = "SAVE_DATA";

	/// <summary>スタミナ回復を確かめる間隔（秒）</summary>
	private const float HEAL_CHECK_INTERVAL = 1.0f;

	/// <summary>セーブデータ本体</summary>
	private static SaveData data = new SaveData();

	private float heal_check_time = 0.0f;

	#region 一時データ（保存しない）
	/// <summary>未受け取りのプレゼント数（通知用）</summary>
	public static int temp_present_notify_cnt = 0;
	/// <summary>ログイン時の挨拶数</summary>
	public static int temp_greeting_cnt = 0;
	/// <summary>ログイン時の一緒に戦った人数</summary>
	public static int temp_togerther_cnt = 0;
	/// <summary>ログイン時のエール数</summary>
	public static int temp_cheer_cnt = 0;
	/// <summary>エールをくれた人の名前</summary>
	public static List<string> temp_list_cheer_name = null;

	/// <summary>ホームにいる間は中断時に自動セーブする</summary>
	public static bool IsAutoSave = false;
	/// <summary>このクエストで広告リトライができるか</summary>
	public static bool IsQuestRetryAds = false;
	#endregion

	#region 保存データ
	public static bool IsRegister { get { return data.is_register; } set { data.is_register = value; } }
	public static string UserName { get { return data.user_name; } set { data.user_name = value; } }
	public static int TeamCode { get { return data.team_code; } set { data.team_code = value; } }
	public static int NicknameId { get { return data.nickname_id; } set { data.nickname_id = value; } }
	/// <summary>称号画面で見た取得数</summary>
	public static int NicknameCnt { get { return data.nickname_cnt; } set { data.nickname_cnt = value; } }

	public static int Orb { get { return data.orb; } set { data.orb = value; } }
	public static int Gold { get { return data.gold; } set { data.gold = value; } }
	public static int Fp { get { return data.fp; } set { data.fp = value; } }
	public static int Stamina { get { return data.stamina; } set { data.stamina = value; } }
	public static int ColosseumStamina { get { return data.colosseum_stamina; } set { data.colosseum_stamina = value; } }

	public static int ItemEquipSlotMax { get { return data.item_equip_slot_max; } set { data.item_equip_slot_max = value; } }
	public static int ItemConsumeSlotMax { get { return data.item_consume_slot_max; } set { data.item_consume_slot_max = value; } }
	/// <summary>所持している装備の数</summary>
	public static int ItemEquipSlotCurrent { get { return ItemManager.GetArrayItemAtEquip().Count; } }
	/// <summary>所持している消耗品の数</summary>
	public static int ItemConsumeSlotCurrent { get { return ItemManager.GetArrayItemAtConsume().Count; } }

	/// <summary>サーバーのコロシアム勝敗</summary>
	public static int ColosseumWinCnt { get { return data.colosseum_win_cnt; } set { data.colosseum_win_cnt = value; } }
	public static int ColosseumLoseCnt { get { return data.colosseum_lose_cnt; } set { data.colosseum_lose_cnt = value; } }
	/// <summary>結果を見せ終えたコロシアム勝敗</summary>
	public static int LocalWinCnt { get { return data.local_win_cnt; } set { data.local_win_cnt = value; } }
	public static int LocalLoseCnt { get { return data.local_lose_cnt; } set { data.local_lose_cnt = value; } }
	/// <summary>コロシアムの配置（"," 区切り、"none" でなし）</summary>
	public static string ColosseumData { get { return data.colosseum_data; } set { data.colosseum_data = value; } }
	/// <summary>広告で挑戦回数を回復した時刻（DateTime.ToBinary の文字列）</summary>
	public static string ColosseumAdsTime { get { return data.colosseum_ads_time; } set { data.colosseum_ads_time = value; } }
	public static int ColosseumEventPointCnt { get { return data.colosseum_event_point_cnt; } set { data.colosseum_event_point_cnt = value; } }
	public static int ColosseumEvent3PointCnt { get { return data.colosseum_event3_point_cnt; } set { data.colosseum_event3_point_cnt = value; } }
	public static int ColosseumEvent5PointCnt { get { return data.colosseum_event5_point_cnt; } set { data.colosseum_event5_point_cnt = value; } }
	/// <summary>イベントクエストの討伐数（"," 区切り）</summary>
	public static string QuestEvent4PointCnt { get { return data.quest_event4_point_cnt; } set { data.quest_event4_point_cnt = value; } }
	/// <summary>報酬を配っているイベントの番号</summary>
	public static int EventRewardId { get { return EVENT_REWARD_ID; } }

	public static int GachaAdjustmentCnt { get { return data.gacha_adjustment_cnt; } set { data.gacha_adjustment_cnt = value; } }
	public static int InfoBoardCnt { get { return data.info_board_cnt; } set { data.info_board_cnt = value; } }
	/// <summary>レビュー依頼までのカウント（負の値で無効）</summary>
	public static int ReviewDialogCnt { get { return data.review_dialog_cnt; } set { data.review_dialog_cnt = value; } }
	public static bool IsNoAds { get { return data.is_no_ads; } set { data.is_no_ads = value; } }
	/// <summary>広告なしの期限（DateTime.ToBinary の文字列）</summary>
	public static string NoAdsDateTime { get { return data.no_ads_date_time; } set { data.no_ads_date_time = value; } }
	/// <summary>ミニゲームを遊んだ日（ToShortDateString）</summary>
	public static string MinigameDateTime { get { return data.minigame_date_time; } set { data.minigame_date_time = value; } }

	public static MissionReceiveData MissionData { get { return data.mission_data; } }
	public static PresentReceiveData PresentReceive { get { return data.present_receive; } }

	// 各マネージャーのデータ
	public static bool IsPlayerData { get { return !string.IsNullOrEmpty(data.player_data); } }
	public static string PlayerDataString { get { return data.player_data; } }
	public static bool IsItemData { get { return !string.IsNullOrEmpty(data.item_data); } }
	public static string ItemDataString { get { return data.item_data; } }
	public static bool IsAchievementData { get { return !string.IsNullOrEmpty(data.achievement_data); } }
	public static string AchievementDataString { get { return data.achievement_data; } }
	public static string AchieveDailyDataString { get { return data.achieve_daily_data; } }
	public static bool IsEventRewardData { get { return !string.IsNullOrEmpty(data.event_reward_data); } }
	public static string EventRewardDataString { get { return data.event_reward_data; } }
	#endregion

	#region セーブ・ロード
	/// <summary>
	/// 保存する
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetString(SAVE_KEY, GetOutputString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 読み込む（保存がなければ初期状態）
	/// </summary>
	public void Load()
	{
		if (PlayerPrefs.HasKey(SAVE_KEY))
		{
			data = ToData(PlayerPrefs.GetString(SAVE_KEY));
		}
		else
		{
			data = new SaveData();
		}
	}

	/// <summary>
	/// 引き継ぎ用の文字列（保存するものと同じ暗号文）
	/// </summary>
	public string GetOutputString()
	{
		GatherManagerData();
		string json = FileConv.ToString<SaveData>(data);
		return Crypto.EncryptRJ(Encoding.UTF8.GetBytes(c_key), Encoding.UTF8.GetBytes(c_iv), json);
	}

	/// <summary>
	/// 引き継ぎデータで上書きする
	/// The managers read their part again at once, so the next Save keeps what was taken over.
	/// </summary>
	public void LoadOutputString(string _str)
	{
		data = ToData(_str);

		ItemManager.Instance.DoInit();
		AchievementManager.Instance.DoInit();
		EventRewardManager.Instance.DoInit();
		// The player puts his equipment back from the items, so he comes after them.
		PlayerManager.Instance.DoInit();
	}

	/// <summary>
	/// 暗号文からセーブデータへ
	/// </summary>
	private static SaveData ToData(string _str)
	{
		// The decrypted buffer is padded with NULs (see Crypto.DecryptRJ).
		string json = Crypto.DecryptRJ(Encoding.UTF8.GetBytes(c_key), Encoding.UTF8.GetBytes(c_iv), _str).Trim('\0');
		return FileConv.ToObject<SaveData>(json);
	}

	/// <summary>
	/// 各マネージャーのデータを集める（マネージャーがいる時だけ）
	/// </summary>
	private static void GatherManagerData()
	{
		if (Singleton<ItemManager>.instance != null)
		{
			data.item_data = ItemManager.DataString;
		}
		if (Singleton<PlayerManager>.instance != null)
		{
			data.player_data = PlayerManager.DataString;
		}
		if (Singleton<AchievementManager>.instance != null)
		{
			data.achievement_data = AchievementManager.DataString;
			data.achieve_daily_data = AchievementManager.DailyString;
		}
		if (Singleton<EventRewardManager>.instance != null)
		{
			data.event_reward_data = EventRewardManager.DataString;
		}
	}
	#endregion

	#region チュートリアル
	public int GetTutorialData(int _idx)
	{
		return data.tutorial[_idx];
	}
	public int GetTutorialData(TUTORIAL_TYPE _type)
	{
		return GetTutorialData((int)_type);
	}

	/// <summary>
	/// チュートリアルの状態を設定する（保存は次の Save）
	/// </summary>
	public void SetTutorialData(int _idx, int _value)
	{
		data.tutorial[_idx] = _value;
	}
	public void SetTutorialData(TUTORIAL_TYPE _type, int _value)
	{
		SetTutorialData((int)_type, _value);
	}
	#endregion

	#region ログイン
	/// <summary>
	/// ログイン日時の確認
	/// On the first login of a day the daily missions are drawn again, today's achievement counters
	/// start over and one login day is counted. The date is kept by the next Save.
	/// </summary>
	public void CheckLoginDateTime(DateTime _now)
	{
		string today = _now.ToShortDateString();
		if (SystemCalc.CheckMatch(data.login_date, today))
		{
			return;
		}

		data.login_date = today;
		data.mission_data.ResetDailyMisson();
		AchievementManager.Instance.ResetDaily();
		AchievementManager.AddAchievementData(AchievementManager.Type.PlayDates, 1);
	}
	#endregion

	#region クエスト
	/// <summary>
	/// 名前でクエストの進行を探す
	/// </summary>
	private static SaveData.QuestData GetQuestData(string _name, bool _is_create)
	{
		foreach (SaveData.QuestData quest in data.list_quest)
		{
			if (SystemCalc.CheckMatch(quest.name, _name))
			{
				return quest;
			}
		}
		if (!_is_create)
		{
			return null;
		}

		SaveData.QuestData add = new SaveData.QuestData();
		add.name = _name;
		data.list_quest.Add(add);
		return add;
	}

	/// <summary>
	/// エリアのクリアを記録する
	/// </summary>
	/// <returns>初めてのクリアなら true</returns>
	public bool SetQuestData(string _name, int _area_id)
	{
		SaveData.QuestData quest = GetQuestData(_name, true);
		if (_area_id + 1 > quest.area_idx)
		{
			quest.area_idx = _area_id + 1;
			return true;
		}
		return false;
	}

	/// <summary>
	/// クリアしたエリア数（次に遊べるエリアの番号）
	/// </summary>
	public int GetCurrentAreaIdx(string _name)
	{
		SaveData.QuestData quest = GetQuestData(_name, false);
		return quest != null ? quest.area_idx : 0;
	}

	/// <summary>
	/// 遊べるダンジョンの数
	/// Dungeon i opens when every area of dungeon i-1 is cleared, so a new player gets 1. It stops
	/// at the number of dungeons unless _is_over, which gives one more when all are cleared.
	/// </summary>
	public int GetCurrentDungeonIdx(bool _is_over = false)
	{
		ExcelData_DungeonArea dungeon = DatabaseManager.DungeonArea;
		int idx = 1;
		for (int i = 0; i < dungeon.SheetCnt; i++)
		{
			ExcelData_DungeonArea.DungeonAreaList list = dungeon.cell_list[i];
			if (GetCurrentAreaIdx(list.list_name) < list.list_dungeon_area_data.Count)
			{
				break;
			}
			idx++;
		}

		if (!_is_over && idx > dungeon.SheetCnt)
		{
			idx = dungeon.SheetCnt;
		}
		return idx;
	}

	/// <summary>
	/// クエストの進行を全て消す
	/// </summary>
	public void ResetQuestData()
	{
		data.list_quest.Clear();
	}

	/// <summary>
	/// クエストに入った日を記録する（1日1回の制限用）
	/// </summary>
	public void UpdateDateQuest(string _name, string _date)
	{
		GetQuestData(_name, true).date = _date;
	}

	/// <summary>
	/// その日にもう入ったか
	/// </summary>
	public bool IsDateQuest(string _name, string _date)
	{
		SaveData.QuestData quest = GetQuestData(_name, false);
		return quest != null && SystemCalc.CheckMatch(quest.date, _date);
	}
	#endregion

	#region 称号
	private static SaveData.NicknameData GetNickname(string _name)
	{
		foreach (SaveData.NicknameData nickname in data.list_nickname)
		{
			if (SystemCalc.CheckMatch(nickname.name, _name))
			{
				return nickname;
			}
		}
		return null;
	}

	/// <summary>
	/// 称号の状態
	/// </summary>
	/// <returns>-1 = 未解放, 0 = 解放済み, 1 = 確認済み</returns>
	public int GetNicknameConfirmed(string _name)
	{
		SaveData.NicknameData nickname = GetNickname(_name);
		return nickname != null ? nickname.confirmed : -1;
	}

	/// <summary>
	/// 称号を解放する（確認済みならそのまま）
	/// </summary>
	public void SetReleaseNickname(string _name)
	{
		if (GetNickname(_name) == null)
		{
			SaveData.NicknameData add = new SaveData.NicknameData();
			add.name = _name;
			data.list_nickname.Add(add);
		}
	}

	/// <summary>
	/// 称号を確認済みにする
	/// </summary>
	public void SetConfirmedNickname(string _name)
	{
		SetReleaseNickname(_name);
		GetNickname(_name).confirmed = 1;
	}

	public bool IsCheckNicknameConfirmed(string _name)
	{
		return GetNicknameConfirmed(_name) >= 1;
	}
	#endregion

	#region シリアルコード・イベント報酬
	public bool IsCheckInpuptSerial(string _serial)
	{
		return data.list_input_serial.Exists(s => SystemCalc.CheckMatch(s, _serial));
	}

	public void AddInputSerial(string _serial)
	{
		if (!IsCheckInpuptSerial(_serial))
		{
			data.list_input_serial.Add(_serial);
		}
	}

	public bool IsCheckEventReward(string _key)
	{
		return data.list_event_reward.Exists(s => SystemCalc.CheckMatch(s, _key));
	}

	public void AddEventReward(string _key)
	{
		if (!IsCheckEventReward(_key))
		{
			data.list_event_reward.Add(_key);
		}
	}
	#endregion

	#region OverrideMethod
	/// <summary>
	/// 初期化
	/// Loads before the managers added after it read their data strings.
	/// </summary>
	public override void DoInit()
	{
		Load();
	}

	/// <summary>
	/// 更新
	/// Once a second the stamina and colosseum tickets the server clock has refilled are added,
	/// up to their maximum; NiftyNetwork is told how many were taken and whether it is full.
	/// </summary>
	public override void DoUpdate()
	{
		heal_check_time += Time.deltaTime;
		if (heal_check_time < HEAL_CHECK_INTERVAL)
		{
			return;
		}
		heal_check_time = 0.0f;

		NiftyNetwork network = Singleton<NiftyNetwork>.instance;
		if (network == null)
		{
			return;
		}

		int heal = network.StaminaHeal();
		if (heal > 0)
		{
			int max = Singleton<PlayerManager>.Instance.CalcCurrentStamina();
			if (Stamina < max)
			{
				Stamina = Math.Min(Stamina + heal, max);
			}
			network.StaminaHealed(heal, Stamina >= max);
		}

		int heal_colosseum = network.ColosseumHeal();
		if (heal_colosseum > 0)
		{
			if (ColosseumStamina < COLOSSEUM_STAMINA_MAX)
			{
				ColosseumStamina = Math.Min(ColosseumStamina + heal_colosseum, COLOSSEUM_STAMINA_MAX);
			}
			network.ColosseumHealed(heal_colosseum, ColosseumStamina >= COLOSSEUM_STAMINA_MAX);
		}
	}

	/// <summary>
	/// アプリが中断される時に自動セーブする
	/// </summary>
	void OnApplicationPause(bool _pause)
	{
		if (_pause && IsAutoSave)
		{
			Save();
		}
	}

	void OnApplicationQuit()
	{
		if (IsAutoSave)
		{
			Save();
		}
	}
	#endregion
}
