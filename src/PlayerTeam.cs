/// <summary>
/// 軍団
/// The player's team as SaveDataManager.TeamCode / PlayerManager.TeamCode hold it (0 to 5).
/// </summary>
public class PlayerTeam
{
	public enum Type
	{
		Red = 0,	// 赤
		Blue,		// 青
		Green,		// 緑
		Purple,		// 紫
		Yellow,		// 黄
		Mono,		// 黒
	}
}
