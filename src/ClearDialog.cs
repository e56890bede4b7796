using UnityEngine;

/// <summary>
/// 神経衰弱の結果ダイアログ
/// MiniGameMain opens it when the game ends and hands it the number of pairs found. All six
/// pairs is a clear; fewer means the chances ran out. It is itself a mini game window (opened
/// with Open); closing it closes the mini game window too.
/// </summary>
public class ClearDialog : Window_Minigame
{
	private const int PAIR_NUM = 6;	// ペアの数（12枚）

	public Window_Minigame window;	// ミニゲーム本体のウィンドウ

	public UILabel label_turn_num;	// そろえた組数
	public GameObject obj_clear;	// クリア表示
	public GameObject obj_failed;	// 失敗表示

	private int turn_num = 0;

	/// <summary>
	/// そろえた組数をセット
	/// </summary>
	public void SetTurnNum( int _turn_num )
	{
		turn_num = _turn_num;

		bool is_clear = turn_num >= PAIR_NUM;
		label_turn_num.text = turn_num.ToString() + "/" + PAIR_NUM.ToString();
		obj_clear.SetActive( is_clear );
		obj_failed.SetActive( !is_clear );
	}

	#region ---------▼NGUIから呼ぶ▼---------
	public void OnClickClose()
	{
		CommonLib.Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.Touch );
		Close();
		window.Close();
	}
	#endregion
}
