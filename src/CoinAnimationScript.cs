using UnityEngine;
using CommonLib;

/// <summary>
/// コイン取得演出
/// Sits on the coin field objects (coinGetEffect_Few/Medium/Many, coinBag). When the coins are
/// taken, by a tap or after an enemy's gold drop, they jump up, sparkle and are removed; the gold
/// itself is counted by MainGameManager.
/// </summary>
public class CoinAnimationScript : BaseTask
{
	private const float JUMP_HEIGHT = 3.0f;		// 飛び上がる高さ
	private const float JUMP_TIME = 0.5f;		// 飛び上がる時間
	private const float DESTROY_WAIT = 1.0f;	// 消えるまで

	public Animator anim;
	public ParticleSystem ps_coin;

	private bool is_start = false;

	public override void DoInit()
	{
		is_start = false;
	}

	/// <summary>
	/// 取得演出開始（一度だけ）
	/// </summary>
	public void animationStart()
	{
		if( is_start ) {
			return;
		}
		is_start = true;

		Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.CoinTap );
		anim.SetBool( "GetCoin", true );
		ps_coin.Play();

		iTween.MoveTo( gameObject, iTween.Hash(
			"y", transform.localPosition.y + JUMP_HEIGHT,
			"time", JUMP_TIME,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad ) );

		Destroy( gameObject, DESTROY_WAIT );
	}
}
