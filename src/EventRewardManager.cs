/*
 * Keeps a list of pending event reward entries, builds that list from ranking tables when an event
 * ends or an event dragon dungeon is cleared, and returns the dialog text that announces the
 * rewards. Static wrappers pass calls to the singleton instance, and all of them share one
 * RewardData object that DoInit loads from saved data or creates empty. Each grant writes a key
 * through SaveDataManager.AddEventReward and then calls Save, and the same keys are checked before
 * granting, so a reward is given once per key. Entries are keyed by their time string, which
 * RemoveRewardData matches and PresentReceive checks to drop entries already received.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// イベント報酬管理クラス
/// </summary>
public class EventRewardManager : CommonLib.Singleton<EventRewardManager>
{
	/// <summary>
	/// Prefix for every key written through AddEventReward and for the per-entry keys, so event
	/// keys and dungeon keys share one naming scheme; for example event id 1 gives "EventReward_1".
	/// </summary>
	public const string EVENT_SAVE_CAPTION_STR = "EventReward_";

	/// <summary>
	/// 受け取り介入データ
	/// </summary>
	[System.Serializable]
	public struct tag_RewardData
	{
		public int item_id;
		public int num;
		public string title;
		/// <summary>
		/// Holds a fixed key string such as "EventReward_1_orb", not a clock time; RemoveRewardData
		/// and the received check both match on this field.
		/// </summary>
		public string time;
	};

	/// <summary>
	/// カウントデータクラス
	/// </summary>
	[System.Serializable]
	public class RewardData
	{
		/// <summary>
		/// Entries stay in insertion order; the builders append item entries first and the combined
		/// orb entry last.
		/// </summary>
		public List<tag_RewardData> list;
		public RewardData()
		{
			list = new List<tag_RewardData>();
		}
	};
	/// <summary>
	/// Assigned only in DoInit, so every member that reads it, including the static list, count and
	/// DataString accessors, needs DoInit to have run first or it dereferences null.
	/// </summary>
	RewardData reward_data;

	/// <summary>
	/// イベント報酬判定
	/// </summary>
	/// <returns></returns>
	public static bool IsCheckCurrentEventReward()
	{ return instance._IsCheckCurrentEventReward(); }
	/// <summary>
	/// イベント報酬生成
	/// </summary>
	public static string CreateEventReward()
	{ return instance._CreateCurrentEventReward(); }

	/// <summary>
	/// イベント報酬生成(ドラゴン)
	/// </summary>
	/// <returns></returns>
	public static string CreateEventRewardAtDungeonClear(int _area_id)
	{ return instance._CreateEventRewardAtDungeonClear(_area_id); }

	/// <summary>
	/// 報酬リストを全削除
	/// </summary>
	public static void ResetRewardDataList()
	{ instance._ResetRewardDataList(); }

	/// <summary>
	/// 指定した報酬データを削除
	/// </summary>
	/// <param name="_time"></param>
	public static void RemoveRewardData(string _time)
	{ instance._RemoveRewardData(_time); }

	/// <summary>
	/// Returns the live List reference, not a copy, so a caller that changes it changes the
	/// manager's state directly.
	/// </summary>
	public static List<tag_RewardData> GetRewardDataList()
	{ return instance.reward_data.list; }
	public static int RewardDataCnt
	{
		get { return instance.reward_data.list.Count; }
	}

	/// <summary>
	/// Serializes the shared RewardData with FileConv, the counterpart of the FileConv.ToObject
	/// call in DoInit.
	/// </summary>
	public static string DataString
	{
		get { return FileConv.ToString<RewardData>(instance.reward_data); }
	}

	//===================================================================================
	///<summary>
	/// 報酬リストを全削除
	///</summary>
	//===================================================================================
	public void _ResetRewardDataList()
	{
		// Only empties the in-memory list; nothing here calls Save, and the event keys written by
		// AddEventReward are left as they are.
		reward_data.list.Clear();
	}

	//===================================================================================
	///<summary>
	/// 指定した報酬データを削除
	///</summary>
	//===================================================================================
	public void _RemoveRewardData(string _time)
	{
		// Removes at most one entry, the first whose key matches _time; if none matches, the list
		// is unchanged.
		for (int i = 0; i < reward_data.list.Count; ++i)
		{
			tag_RewardData p = reward_data.list[i];
			if (SystemCalc.CheckMatch(_time, p.time))
			{
				// List.Remove on a struct compares all fields, so it finds the element at i, since
				// no earlier element matched the key; the break right after keeps the loop from
				// indexing a shifted list.
				reward_data.list.Remove(p);
				break;
			}
		}
	}

	//===================================================================================
	///<summary>
	/// 現在のイベント報酬判定
	///</summary>
	//===================================================================================
	bool _IsCheckCurrentEventReward()
	{
		// Checks the same key, "EventReward_" plus the current EventRewardId, that the builder
		// writes with AddEventReward after a grant.
		return CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(EVENT_SAVE_CAPTION_STR + SaveDataManager.EventRewardId);
	}

	//===================================================================================
	///<summary>
	/// 現在のイベント報酬生成
	///</summary>
	//===================================================================================
	public string _CreateCurrentEventReward()
	{
		// Stays empty unless a branch below grants rewards, so an unknown event id, or a player
		// with zero event points, gets an empty string and no saved change.
		string reward = string.Empty;
		// Each case reads its own ranking table class and point counter. Cases 1 and 3 add the
		// team placement, the rank within the team and the overall rank, in that order. Case 2 has
		// no team placement bonus and checks the overall rank before the rank within the team.
		switch (SaveDataManager.EventRewardId)
		{
			case 1:
				// Taking part, shown by a positive point count, is the only gate; a participant
				// always gets the first nickname, even with no ranking.
				if (SaveDataManager.ColosseumEventPointCnt > 0)
				{
					{
						// Each nickname block both appends a line to the dialog text and unlocks
						// the nickname in save data. The unlock and its text are not covered by
						// the later received check, which only filters list entries.
						ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_1);
						reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
						CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
					}

					// Orb total from all tiers; it becomes one combined entry at the end instead
					// of one entry per tier.
					int o_cnt = 0;

					//チーム毎の報酬取得
					int team_ranking = EventRewardList_1.Team_Ranking[PlayerManager.TeamCode];
					// Team placement is zero-based here: 0 adds 600, and each later place adds 100
					// less, down to 5 adding 100. For example team_ranking 2 adds 400, and 6 or
					// more adds nothing.
					switch (team_ranking)
					{
						case 0: o_cnt += 600; break;
						case 1: o_cnt += 500; break;
						case 2: o_cnt += 400; break;
						case 3: o_cnt += 300; break;
						case 4: o_cnt += 200; break;
						case 5: o_cnt += 100; break;
						default: break;
					}

					//チーム内個人累計ランキング報酬
					int team_personal_rank = -1;
					// Linear search of the player's team table for the current user id; if the
					// user is absent, the rank stays -1 and none of the tiers below match.
					for (int i = 0; i < EventRewardList_1.Team_Personal_Ranking_Array[PlayerManager.TeamCode].Length; ++i)
					{
						if (EventRewardList_1.Team_Personal_Ranking_Array[PlayerManager.TeamCode][i].user_id.CheckMatch(CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId()))
						{
							//ランキングに存在している
							team_personal_rank = EventRewardList_1.Team_Personal_Ranking_Array[PlayerManager.TeamCode][i].ranking;
							break;
						}
					}
					// Tiers are one-based and inclusive; a rank past the last tier, such as 201
					// here, adds no orbs and no items.
					if ((team_personal_rank >= 1) && (team_personal_rank <= 5))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_2);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_3);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						// Worked total: team place 0 (600) plus team rank 3 (1000) plus overall
						// rank 30 (500) gives o_cnt 2100, so one orb entry with num 2100.
						o_cnt += 1000;
						// Each entry key is unique per event and tier, which lets the received
						// check drop only the entries the player has already taken.
						reward_data.list.Add(new tag_RewardData() { item_id = 163, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_team_1to5_1" }); //ドラゴンシルバー
						reward_data.list.Add(new tag_RewardData() { item_id = 11064, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_team_1to5_2" }); //スキルオーブα彩城
						reward_data.list.Add(new tag_RewardData() { item_id = 8004, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_team_1to5_3" }); //ランク経験値1000
					}
					else if ((team_personal_rank >= 6) && (team_personal_rank <= 20))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_3);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 500;
						reward_data.list.Add(new tag_RewardData() { item_id = 163, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_team_6to20_1" }); //ドラゴンシルバー
						reward_data.list.Add(new tag_RewardData() { item_id = 11064, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_team_6to20_2" }); //スキルオーブα彩城
					}
					else if ((team_personal_rank >= 21) && (team_personal_rank <= 50))
					{
						o_cnt += 300;
					}
					else if ((team_personal_rank >= 51) && (team_personal_rank <= 100))
					{
						o_cnt += 200;
					}
					else if ((team_personal_rank >= 101) && (team_personal_rank <= 200))
					{
						o_cnt += 100;
					}

					//チーム間個人累計再ランキング報酬
					int total_personal_rank = -1;
					// Same lookup over the table that spans all teams; stays -1 when the user is
					// not listed.
					for (int i = 0; i < EventRewardList_1.Total_Personal_Ranking.Length; ++i)
					{
						if (EventRewardList_1.Total_Personal_Ranking[i].user_id.CheckMatch(CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId()))
						{
							//ランキングに存在している
							total_personal_rank = EventRewardList_1.Total_Personal_Ranking[i].ranking;
							break;
						}
					}
					// The overall rank tiers add to the same o_cnt as the team tiers, so one
					// player can collect items and orbs from both rankings.
					if ((total_personal_rank >= 1) && (total_personal_rank <= 20))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_4);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_5);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 1000;
						reward_data.list.Add(new tag_RewardData() { item_id = 163, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_total_1to20_1" }); //ドラゴンシルバー
						reward_data.list.Add(new tag_RewardData() { item_id = 11063, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_total_1to20_2" }); //スキルオーブα暁闇
						reward_data.list.Add(new tag_RewardData() { item_id = 8003, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_total_1to20_3" }); //ランク経験値10000
					}
					else if ((total_personal_rank >= 21) && (total_personal_rank <= 50))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_1_5);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 500;
						reward_data.list.Add(new tag_RewardData() { item_id = 11063, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_total_21to50_1" }); //スキルオーブα暁闇
					}
					else if ((total_personal_rank >= 51) && (total_personal_rank <= 200))
					{
						o_cnt += 300;
					}
					else if ((total_personal_rank >= 201) && (total_personal_rank <= 500))
					{
						o_cnt += 200;
					}
					else if ((total_personal_rank >= 501) && (total_personal_rank <= 1000))
					{
						o_cnt += 100;
					}

					// Skipped when no tier matched, so no orb entry with a zero count is added.
					if (o_cnt > 0)
					{
						reward_data.list.Add(new tag_RewardData() { item_id = 20000, num = o_cnt, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_1_orb" }); //オーブ
					}

					//受取済チェック
					for (int i = 0; i < reward_data.list.Count; ++i)
					{
						//同じデータが存在するかチェック
						tag_RewardData p1 = reward_data.list[i];
						// The check runs over the whole list, so entries left from earlier grants
						// are filtered too, not only the ones just added.
						if (SaveDataManager.PresentReceive.IsCheckReceived(p1.time))
						{
							//既に受取済のデータがある
							reward_data.list.Remove(p1);
							// Setting -1 makes the loop's ++i restart at index 0 after the
							// removal, so no element is skipped when later ones shift down; each
							// pass makes the list shorter, so the loop ends.
							i = -1; //渡したデータがリストから削除されるので、ループをやりなおす
						}
					}
					// Adds the count of the whole list after filtering, which includes any entries
					// that were already pending before this call.
					SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;

					// Runs after all SetReleaseNickname calls, so the recount sees every nickname
					// unlocked above.
					AchievementManager.CalcNickname();
					// The dialog template has a "<nickname>" slot that receives all the nickname
					// lines gathered above, joined in the order they were granted.
					reward = StringTable.EVENT_REWARD_DIALOG.Replace("<nickname>", reward);

					// Marks this event as handled under the key that _IsCheckCurrentEventReward
					// queries; it is written before Save so both reach storage together.
					CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(EVENT_SAVE_CAPTION_STR + SaveDataManager.EventRewardId);
					CommonLib.Singleton<SaveDataManager>.Instance.Save();
				}
				break;

			// Uses ColosseumEvent3PointCnt and the EventRewardList_2 tables; the nickname and orb
			// steps follow case 1.
			case 2:
				if (SaveDataManager.ColosseumEvent3PointCnt > 0)
				{
					{
						ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_1);
						reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
						CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
					}

					int o_cnt = 0;

					//チーム間個人累計再ランキング報酬
					int total_personal_rank = -1;
					// Overall rank is resolved first in this event; the order matters only for the
					// sequence of nickname lines in the dialog text and of entries in the list.
					for (int i = 0; i < EventRewardList_2.Total_Personal_Ranking.Length; ++i)
					{
						if (EventRewardList_2.Total_Personal_Ranking[i].user_id.CheckMatch(CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId()))
						{
							//ランキングに存在している
							total_personal_rank = EventRewardList_2.Total_Personal_Ranking[i].ranking;
							break;
						}
					}

					// Unlike case 1, every tier from 51 to 500 also grants an item entry besides
					// orbs.
					if ((total_personal_rank >= 1) && (total_personal_rank <= 20))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_4);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_5);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 1200;
						reward_data.list.Add(new tag_RewardData() { item_id = 170, num = 2, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_total_1to20_1" }); //スキルオーブβ闇
						reward_data.list.Add(new tag_RewardData() { item_id = 8004, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_total_1to20_2" }); //ランク経験値1000
					}
					else if ((total_personal_rank >= 21) && (total_personal_rank <= 50))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_5);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 900;
						reward_data.list.Add(new tag_RewardData() { item_id = 8003, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_total_1to50_1" }); //ランク経験値10000
					}
					else if ((total_personal_rank >= 51) && (total_personal_rank <= 100))
					{
						o_cnt += 600;
						reward_data.list.Add(new tag_RewardData() { item_id = 6020, num = 4, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_total_1to100_1" }); //イベントアイテム4
					}
					else if ((total_personal_rank >= 101) && (total_personal_rank <= 200))
					{
						o_cnt += 300;
						reward_data.list.Add(new tag_RewardData() { item_id = 6020, num = 2, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_total_1to100_2" }); //イベントアイテム2
					}
					else if ((total_personal_rank >= 201) && (total_personal_rank <= 500))
					{
						o_cnt += 100;
						reward_data.list.Add(new tag_RewardData() { item_id = 8001, num = 10, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_total_1to500_1" }); //ランク経験値100
					}

					//チーム毎の報酬取得
					int team_personal_rank = -1;
					// Lookup in the player's team table for this event, chosen by
					// PlayerManager.TeamCode.
					for (int i = 0; i < EventRewardList_2.Team_Personal_Ranking_Array[PlayerManager.TeamCode].Length; ++i)
					{
						if (EventRewardList_2.Team_Personal_Ranking_Array[PlayerManager.TeamCode][i].user_id.CheckMatch(CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId()))
						{
							//ランキングに存在している
							team_personal_rank = EventRewardList_2.Team_Personal_Ranking_Array[PlayerManager.TeamCode][i].ranking;
							break;
						}
					}

					// Worked total: overall rank 15 (1200) plus team rank 7 (300) gives o_cnt
					// 1500, and the list gets item entries from both tiers before the single orb
					// entry.
					if ((team_personal_rank >= 1) && (team_personal_rank <= 5))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_2);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_3);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 600;
						reward_data.list.Add(new tag_RewardData() { item_id = 170, num = 2, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_team_1to5_1" }); //スキルオーブβ闇
						reward_data.list.Add(new tag_RewardData() { item_id = 8004, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_team_1to5_2" }); //ランク経験値1000
						reward_data.list.Add(new tag_RewardData() { item_id = 8001, num = 5, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_team_1to5_3" }); //ランク経験値100
					}
					else if ((team_personal_rank >= 6) && (team_personal_rank <= 10))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_2_3);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 300;
						reward_data.list.Add(new tag_RewardData() { item_id = 170, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_team_1to10_1" }); //スキルオーブβ闇
						reward_data.list.Add(new tag_RewardData() { item_id = 8001, num = 5, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_team_1to10_2" }); //ランク経験値100
					}
					else if ((team_personal_rank >= 11) && (team_personal_rank <= 50))
					{
						o_cnt += 200;
					}
					else if ((team_personal_rank >= 51) && (team_personal_rank <= 100))
					{
						o_cnt += 100;
					}

					// Orb entry keyed per event, so the received check treats this total as one
					// unit.
					if (o_cnt > 0)
					{
						reward_data.list.Add(new tag_RewardData() { item_id = 20000, num = o_cnt, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_2_orb" }); //オーブ
					}

					//受取済チェック
					for (int i = 0; i < reward_data.list.Count; ++i)
					{
						//同じデータが存在するかチェック
						tag_RewardData p1 = reward_data.list[i];
						// Same restart-on-remove filtering as in the other cases; entries whose
						// key PresentReceive reports as received are dropped.
						if (SaveDataManager.PresentReceive.IsCheckReceived(p1.time))
						{
							//既に受取済のデータがある
							reward_data.list.Remove(p1);
							i = -1; //渡したデータがリストから削除されるので、ループをやりなおす
						}
					}
					// Same list-wide count as in case 1, taken after filtering.
					SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;

					AchievementManager.CalcNickname();
					reward = StringTable.EVENT_REWARD_DIALOG.Replace("<nickname>", reward);

					CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(EVENT_SAVE_CAPTION_STR + SaveDataManager.EventRewardId);
					CommonLib.Singleton<SaveDataManager>.Instance.Save();
				}
				break;

			// Uses ColosseumEvent5PointCnt and the EventRewardList_3 tables, with the same team
			// placement scale as case 1 but different rank ranges and items.
			case 3:
				if (SaveDataManager.ColosseumEvent5PointCnt > 0)
				{
					{ //ニックネーム報酬
						ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_1);
						reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
						CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
					}

					int o_cnt = 0;

					//チーム毎の報酬取得
					int team_ranking = EventRewardList_3.Team_Ranking[PlayerManager.TeamCode];
					// Same zero-based placement scale as case 1: 0 gives 600, down to 5 giving
					// 100.
					switch (team_ranking)
					{
						case 0: o_cnt += 600; break;
						case 1: o_cnt += 500; break;
						case 2: o_cnt += 400; break;
						case 3: o_cnt += 300; break;
						case 4: o_cnt += 200; break;
						case 5: o_cnt += 100; break;
						default: break;
					}

					//チーム内個人累計ランキング報酬
					int team_personal_rank = -1;
					for (int i = 0; i < EventRewardList_3.Team_Personal_Ranking_Array[PlayerManager.TeamCode].Length; ++i)
					{
						if (EventRewardList_3.Team_Personal_Ranking_Array[PlayerManager.TeamCode][i].user_id.CheckMatch(CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId()))
						{
							//ランキングに存在している
							team_personal_rank = EventRewardList_3.Team_Personal_Ranking_Array[PlayerManager.TeamCode][i].ranking;
							break;
						}
					}
					// Ranks 11 to 200 only add orbs; ranks past 200 or a missing user add nothing.
					if ((team_personal_rank >= 1) && (team_personal_rank <= 5))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_2);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_3);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 500;
						reward_data.list.Add(new tag_RewardData() { item_id = 174, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_team_1to5_1" }); //ドラゴンゴールド
						reward_data.list.Add(new tag_RewardData() { item_id = 11029, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_team_1to5_2" }); //スキルオーブζ謳声
						reward_data.list.Add(new tag_RewardData() { item_id = 8000, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_team_1to5_3" }); //ランク経験値500
					}
					else if ((team_personal_rank >= 6) && (team_personal_rank <= 10))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_3);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 300;
						reward_data.list.Add(new tag_RewardData() { item_id = 11029, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_team_6to10_1" }); //スキルオーブζ謳声
						reward_data.list.Add(new tag_RewardData() { item_id = 8000, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_team_6to10_2" }); //ランク経験値500
					}
					else if ((team_personal_rank >= 11) && (team_personal_rank <= 50))
					{
						o_cnt += 200;
					}
					else if ((team_personal_rank >= 51) && (team_personal_rank <= 200))
					{
						o_cnt += 100;
					}

					//チーム間個人累計再ランキング報酬
					int total_personal_rank = -1;
					// Overall rank lookup for this event; -1 when the user is not listed.
					for (int i = 0; i < EventRewardList_3.Total_Personal_Ranking.Length; ++i)
					{
						if (EventRewardList_3.Total_Personal_Ranking[i].user_id.CheckMatch(CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId()))
						{
							//ランキングに存在している
							total_personal_rank = EventRewardList_3.Total_Personal_Ranking[i].ranking;
							break;
						}
					}

					// Top tier here ends at 10, narrower than the 1 to 20 top tier of cases 1 and
					// 2.
					if ((total_personal_rank >= 1) && (total_personal_rank <= 10))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_4);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_5);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 1000;
						reward_data.list.Add(new tag_RewardData() { item_id = 174, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_total_1to10_1" }); //ドラゴンゴールド
						reward_data.list.Add(new tag_RewardData() { item_id = 11028, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_total_1to10_2" }); //スキルオーブζ蝶舞
						reward_data.list.Add(new tag_RewardData() { item_id = 8002, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_total_1to10_3" }); //ランク経験値5000
					}
					else if ((total_personal_rank >= 11) && (total_personal_rank <= 20))
					{
						{ //ニックネーム報酬
							ExcelData_Nickname.NicknameData nickdata = DatabaseManager.NickName.GetDataAtAchiveType(ExcelData_Nickname.AchieveType.EVENT_3_5);
							reward += StringTable.EVENT_REWARD_NICKNAME.Replace("<nickname>", nickdata.Name);
							CommonLib.Singleton<SaveDataManager>.Instance.SetReleaseNickname(nickdata.OrignName);
						}

						o_cnt += 500;
						reward_data.list.Add(new tag_RewardData() { item_id = 174, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_total_11to20_1" }); //ドラゴンゴールド
						reward_data.list.Add(new tag_RewardData() { item_id = 11028, num = 1, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_total_11to20_2" }); //スキルオーブζ蝶舞
					}
					else if ((total_personal_rank >= 21) && (total_personal_rank <= 50))
					{
						o_cnt += 300;
					}
					else if ((total_personal_rank >= 51) && (total_personal_rank <= 200))
					{
						o_cnt += 200;
					}
					else if ((total_personal_rank >= 201) && (total_personal_rank <= 1000))
					{
						o_cnt += 100;
					}

					// One combined orb entry, added only when some tier contributed.
					if (o_cnt > 0)
					{
						reward_data.list.Add(new tag_RewardData() { item_id = 20000, num = o_cnt, title = StringTable.EVENT_REWARD_CAPTION_1, time = "EventReward_3_orb" }); //オーブ
					}

					//受取済チェック
					for (int i = 0; i < reward_data.list.Count; ++i)
					{
						//同じデータが存在するかチェック
						tag_RewardData p1 = reward_data.list[i];
						if (SaveDataManager.PresentReceive.IsCheckReceived(p1.time))
						{
							//既に受取済のデータがある
							reward_data.list.Remove(p1);
							i = -1; //渡したデータがリストから削除されるので、ループをやりなおす
						}
					}
					// Counts every remaining list entry after filtering, as in the other cases.
					SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;

					AchievementManager.CalcNickname();
					reward = StringTable.EVENT_REWARD_DIALOG.Replace("<nickname>", reward);

					CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(EVENT_SAVE_CAPTION_STR + SaveDataManager.EventRewardId);
					CommonLib.Singleton<SaveDataManager>.Instance.Save();
				}
				break;
		}

		// Empty when nothing was granted, otherwise the filled dialog template.
		return reward;
	}

	//===================================================================================
	///<summary>
	/// ドラゴン攻略報酬生成
	///</summary>
	//===================================================================================
	public string _CreateEventRewardAtDungeonClear(int _area_id)
	{
		// Holds the announcement text; stays empty when the event check fails, the area type or id
		// has no case, or the key is already recorded.
		string result = string.Empty;
		string reward_key;

		//鯉のぼりのドラゴン
		if (CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON_2))
		{
			// Only areas of type EVENT_2 or EVENT_6 can grant anything; other area types fall
			// through to the empty result.
			if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_2)
			{
				//Hard
				switch (MainGameManager.AreaData.id)
				{
					// The switch reads MainGameManager.AreaData.id, while the key is built from
					// the _area_id argument, so the two values are separate inputs.
					case 0:
						// Concatenating an enum writes its member name; for example _area_id 5
						// here gives "EventReward_DUNGEON_5", while the cases below with DUNGEON_2
						// give "EventReward_DUNGEON_2_5".
						reward_key = EVENT_SAVE_CAPTION_STR + NiftyNetwork.EVENT_KIND.DUNGEON + "_" + _area_id;
						// Grants only when the key is not yet recorded, so clearing the same area
						// again returns an empty string and adds nothing.
						if (!CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(reward_key))
						{
							// The entry key equals the saved event key, which ties the received
							// check and RemoveRewardData to this one grant.
							reward_data.list.Add(new tag_RewardData() { item_id = 20000, num = 100, title = StringTable.EVENT_REWARD_CAPTION_2, time = reward_key }); //キラーBF
							result += StringTable.REWARD_DRAGON_DUNGEON_CLEAR.Replace("<reward>", "100オーブ");
							CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(reward_key);
							// Adds the size of the whole list, not only the one entry just
							// appended.
							SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;
							// Save follows AddEventReward so the key that blocks a repeat grant is
							// stored along with the new entry.
							CommonLib.Singleton<SaveDataManager>.Instance.Save();
						}
						break;
					// From here on, each higher area id grants more, with the same key scheme
					// built on DUNGEON_2 and _area_id.
					case 1:
						reward_key = EVENT_SAVE_CAPTION_STR + NiftyNetwork.EVENT_KIND.DUNGEON_2 + "_" + _area_id;
						if (!CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(reward_key))
						{
							reward_data.list.Add(new tag_RewardData() { item_id = 20000, num = 300, title = StringTable.EVENT_REWARD_CAPTION_2, time = reward_key }); //キラーBF
							result += StringTable.REWARD_DRAGON_DUNGEON_CLEAR.Replace("<reward>", "300オーブ");
							CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(reward_key);
							SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;
							CommonLib.Singleton<SaveDataManager>.Instance.Save();
						}
						break;
					case 2:
						reward_key = EVENT_SAVE_CAPTION_STR + NiftyNetwork.EVENT_KIND.DUNGEON_2 + "_" + _area_id;
						if (!CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(reward_key))
						{
							reward_data.list.Add(new tag_RewardData() { item_id = 32, num = 1, title = StringTable.EVENT_REWARD_CAPTION_2, time = reward_key }); //ドラゴンキラー
							result += StringTable.REWARD_DRAGON_DUNGEON_CLEAR.Replace("<reward>", "ドラゴンキラー");
							CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(reward_key);
							SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;
							CommonLib.Singleton<SaveDataManager>.Instance.Save();
						}
						break;
					case 3:
						reward_key = EVENT_SAVE_CAPTION_STR + NiftyNetwork.EVENT_KIND.DUNGEON_2 + "_" + _area_id;
						if (!CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(reward_key))
						{
							reward_data.list.Add(new tag_RewardData() { item_id = 32, num = 2, title = StringTable.EVENT_REWARD_CAPTION_2, time = reward_key }); //ドラゴンキラー
							result += StringTable.REWARD_DRAGON_DUNGEON_CLEAR.Replace("<reward>", "ドラゴンキラー 2個");
							CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(reward_key);
							SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;
							CommonLib.Singleton<SaveDataManager>.Instance.Save();
						}
						break;
					case 4:
						reward_key = EVENT_SAVE_CAPTION_STR + NiftyNetwork.EVENT_KIND.DUNGEON_2 + "_" + _area_id;
						if (!CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(reward_key))
						{
							reward_data.list.Add(new tag_RewardData() { item_id = 32, num = 3, title = StringTable.EVENT_REWARD_CAPTION_2, time = reward_key }); //ドラゴンキラー
							result += StringTable.REWARD_DRAGON_DUNGEON_CLEAR.Replace("<reward>", "ドラゴンキラー 3個");
							CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(reward_key);
							SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;
							CommonLib.Singleton<SaveDataManager>.Instance.Save();
						}
						break;
				}
			}
			else if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_6)
			{
				// Only area id 4 has a case; other ids of this type grant nothing.
				switch (MainGameManager.AreaData.id)
				{
					//バレンタインのドラゴン
					case 4:
						// Key uses the DUNGEON member name and _area_id, the same format as area
						// id 0 of the EVENT_2 branch, so both can produce the same key when
						// _area_id is the same.
						reward_key = EVENT_SAVE_CAPTION_STR + NiftyNetwork.EVENT_KIND.DUNGEON + "_" + _area_id;
						if (!CommonLib.Singleton<SaveDataManager>.Instance.IsCheckEventReward(reward_key))
						{
							reward_data.list.Add(new tag_RewardData() { item_id = 177, num = 1, title = StringTable.EVENT_REWARD_CAPTION_3, time = reward_key }); //冥府の鎌
							result += StringTable.REWARD_DRAGON_DUNGEON_CLEAR.Replace("<reward>", "冥府の鎌");
							CommonLib.Singleton<SaveDataManager>.Instance.AddEventReward(reward_key);
							SaveDataManager.temp_present_notify_cnt += reward_data.list.Count;
							CommonLib.Singleton<SaveDataManager>.Instance.Save();
						}
						break;
				}
			}
		}

		// Holds at most one announcement, because each path appends once at most.
		return result;
	}

	//===================================================================================
	///<summary>
	/// 初期化
	///</summary>
	//===================================================================================
	public override void DoInit()
	{
		// Restores the pending list from save data when it exists, so entries survive between
		// sessions until removed.
		if (SaveDataManager.IsEventRewardData)
		{
			// Rebuilt with FileConv.ToObject from the saved string, the counterpart of DataString.
			reward_data = FileConv.ToObject<RewardData>(SaveDataManager.EventRewardDataString);
		}
		else
		{
			// The constructor creates an empty list, so later Add and Count calls have a list to
			// work on.
			reward_data = new RewardData();
		}
	}
}
