public static partial class EventRewardList_1
{
	/// <summary>
	/// Value type, so a default entry has ranking 0 and null user_id.
	/// </summary>
	public struct tag_RankingData
	{
		public int ranking;

		public string user_id;
	}

}
