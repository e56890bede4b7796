public static partial class EventRewardList_3
{
	public partial struct tag_RankingData
	{
		/// <summary>
		/// The ranking position, paired with the user_id string on the next line.
		/// </summary>
		public int ranking;
		public string user_id;
	}
}
