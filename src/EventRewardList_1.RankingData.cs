public static partial class EventRewardList_1
{
	/// <summary>
	/// Value type, so a default entry has ranking 0 and null user_id.
	/// </summary>
	public struct tag_RankingData
	{
		public int ranking;

		public string user_id;

		public int ClassNum;
		public int RewardID;

		// The lists in EventRewardList_1 give each entry as (class, reward id).
		public tag_RankingData(int _class_num, int _reward_id)
		{
			ClassNum = _class_num;
			RewardID = _reward_id;
		}
	}

}
