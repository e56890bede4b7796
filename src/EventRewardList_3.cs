/*
 * Holds event ranking reward tables as static data, with no methods. Team_Ranking is a flat int
 * array read in pairs, rank then reward ID, so its 22 values form 11 pairs; rank 10, for example,
 * is paired with rewards 4, 11, 12 and 13. Team_Personal_Ranking_Array gathers six per-index
 * tables of tag_RankingData that map a ClassNum to a RewardID. Each of those tables, and
 * Total_Personal_Ranking, ends with an entry whose fields are both 0.
 */
using System;

public static partial class EventRewardList_3
{
	// ランキング総合順位の順位と報酬を記載した配列。
	public static int[] Team_Ranking = { 1,	// 順位
										 1,	// 報酬ID
										 2,
										 2,
										 3,
										 3,
										 10,
										 4,
										 10,
										 11,
										 10,
										 12,
										 10,
										 13,
										 16,
										 14,
										 16,
										 15,
										 16,
										 16,
										 17,
										 11};

	// 個人ランキング（開催日している時間帯に協力クエストを戦闘）。
	[Serializable]
	public partial struct tag_RankingData
	{
		/// <summary>
		/// The shown tables use only the values 0 through 5.
		/// </summary>
		public int ClassNum;	// (0:対象外, 1:ジュニア, 2:中等部, 3高等部, 4高校, 5短大、大学)
		/// <summary>
		/// Different classes can share one reward; in Team_Personal_Ranking_0, classes 4 and 5 both
		/// map to 9.
		/// </summary>
		public int RewardID;	// ランキングの内容を記した「RankingRewardMaster.csv」の記載順。
	}
	/// <summary>
	/// Slot 0 of Team_Personal_Ranking_Array; it has an all-zero entry at both its start and its
	/// end.
	/// </summary>
	public static tag_RankingData[] Team_Personal_Ranking_0 =
	{
		new tag_RankingData() { ClassNum = 0, RewardID = 0 },
		new tag_RankingData() { ClassNum = 1, RewardID = 6 },
		new tag_RankingData() { ClassNum = 2, RewardID = 7 },
		new tag_RankingData() { ClassNum = 3, RewardID = 8 },
		new tag_RankingData() { ClassNum = 4, RewardID = 9 },
		new tag_RankingData() { ClassNum = 5, RewardID = 9 },
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};

	/// <summary>
	/// Covers only classes 1 to 3, which map to rewards 1 to 3.
	/// </summary>
	public static tag_RankingData[] Team_Personal_Ranking_1 =
	{
		new tag_RankingData() { ClassNum = 1, RewardID = 1 },
		new tag_RankingData() { ClassNum = 2, RewardID = 2 },
		new tag_RankingData() { ClassNum = 3, RewardID = 3 },
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};

	/// <summary>
	/// Classes 1 to 3 share reward 4, and classes 4 and 5 share reward 5.
	/// </summary>
	public static tag_RankingData[] Team_Personal_Ranking_2 =
	{
		new tag_RankingData() { ClassNum = 1, RewardID = 4 },
		new tag_RankingData() { ClassNum = 2, RewardID = 4 },
		new tag_RankingData() { ClassNum = 3, RewardID = 4 },
		new tag_RankingData() { ClassNum = 4, RewardID = 5 },
		new tag_RankingData() { ClassNum = 5, RewardID = 5 },
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};

	/// <summary>
	/// This table and the next two hold only the all-zero entry.
	/// </summary>
	public static tag_RankingData[] Team_Personal_Ranking_3 =
	{
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};

	public static tag_RankingData[] Team_Personal_Ranking_4 =
	{
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};

	/// <summary>
	/// Slot 5, the last of the six slots in Team_Personal_Ranking_Array.
	/// </summary>
	public static tag_RankingData[] Team_Personal_Ranking_5 =
	{
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};

	// 個人ランキングの構造体配列
	public static tag_RankingData[][] Team_Personal_Ranking_Array = 
	{ 
		Team_Personal_Ranking_0,
		Team_Personal_Ranking_1, 
		Team_Personal_Ranking_2, 
		Team_Personal_Ranking_3,
		Team_Personal_Ranking_4,
		Team_Personal_Ranking_5 
	};

	// 個人ランキングの総合順位感触の報酬を記録
	// 2015/10/09 ver3.3.1.0
	public static tag_RankingData[] Total_Personal_Ranking =
	{
		new tag_RankingData() { ClassNum = 0, RewardID = 0 }
	};
}
