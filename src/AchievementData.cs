/// <summary>
/// The achievement counters. AchievementManager keeps one for the whole play and one for today,
/// and saves both through FileConv.
/// </summary>
[System.Serializable]
public class AchievementData
{
	public int enemy_defeat;		// 敵を倒した数
	public int play_dates;			// ログイン日数
	public int maximum_damage;		// 最大ダメージ
	public int retry;				// やり直した数
	public int quest_clear;			// クエストクリア数
	public int friend_num;			// 最大フレンド数
	public int colosseum_win;		// コロシアム勝利数
	public int colosseum_lose;		// コロシアム敗北数
	public int monster_sphere;		// モンスター捕獲数
	public int daily_clear;			// デイリークエストクリア数
	public int munimuni;			// 無敵発動回数
	public int break_ore;			// 資源発掘数
	public int strength;			// 元気あげる数
	public int greeting;			// 挨拶数
	public int cheer;				// エール数

	/// <summary>
	/// 全て 0 に戻す
	/// </summary>
	public void Init()
	{
		enemy_defeat = 0;
		play_dates = 0;
		maximum_damage = 0;
		retry = 0;
		quest_clear = 0;
		friend_num = 0;
		colosseum_win = 0;
		colosseum_lose = 0;
		monster_sphere = 0;
		daily_clear = 0;
		munimuni = 0;
		break_ore = 0;
		strength = 0;
		greeting = 0;
		cheer = 0;
	}
}
