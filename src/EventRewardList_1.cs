/*
 * Static event ranking tables: six values in Team_Ranking, one three-entry tag_RankingData array
 * per team, and Team_Personal_Ranking_Array bundling those six team arrays in order, so index 0
 * gives Team_Personal_Ranking_0.
 */
using UnityEngine;

public static partial class EventRewardList_1
{
	//팀랭킹
	public static int[] Team_Ranking = new int[6] {100,50,30,20,15,10};

	//팀별 개인 랭킹
	public static tag_RankingData[] Team_Personal_Ranking_0 = new tag_RankingData[3] { new tag_RankingData(5,01),new tag_RankingData(5,02),new tag_RankingData(5,03) };
	/// <summary>
	/// Leading zeros such as 07 and 09 are plain decimal in C#, so these read as 7, 8 and 9.
	/// </summary>
	public static tag_RankingData[] Team_Personal_Ranking_1 = new tag_RankingData[3] { new tag_RankingData(2,07),new tag_RankingData(2,08),new tag_RankingData(2,09) };
	public static tag_RankingData[] Team_Personal_Ranking_2 = new tag_RankingData[3] { new tag_RankingData(0,11),new tag_RankingData(0,12),new tag_RankingData(0,13) };
	public static tag_RankingData[] Team_Personal_Ranking_3 = new tag_RankingData[3] { new tag_RankingData(1,05),new tag_RankingData(1,06),new tag_RankingData(1,07) };
	public static tag_RankingData[] Team_Personal_Ranking_4 = new tag_RankingData[3] { new tag_RankingData(5,10),new tag_RankingData(5,11),new tag_RankingData(5,12) };
	public static tag_RankingData[] Team_Personal_Ranking_5 = new tag_RankingData[3] { new tag_RankingData(2,16),new tag_RankingData(2,17),new tag_RankingData(2,18) };
	
	//팀개인 랭킹 묶음
	public static tag_RankingData[][] Team_Personal_Ranking_Array = new tag_RankingData[6][]{Team_Personal_Ranking_0,Team_Personal_Ranking_1,Team_Personal_Ranking_2,Team_Personal_Ranking_3,Team_Personal_Ranking_4,Team_Personal_Ranking_5};

	/// <summary>
	/// No initializer, so this stays null until assigned; reading its Length first throws
	/// NullReferenceException.
	/// </summary>
	public static tag_RankingData[] Total_Personal_Ranking;
}
