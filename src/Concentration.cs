using UnityEngine;
using System.Collections;

/// <summary>
/// 神経衰弱のカード1枚
/// MiniGameMain deals twelve of these, two for each picture (card_no) with a shared pairId. A tap
/// turns the card face up and hands it to MiniGameMain.CheckCard, which judges the pair and turns
/// wrong pairs back with TurnCard(false).
/// </summary>
public class Concentration : MonoBehaviour
{
	private const float DISTRIBUTE_TIME = 0.3f;	// 配る時間
	private const float TURN_TIME = 0.15f;		// 半回転の時間
	private const string SPRITE_TAILS = "card_back";
	private const string SPRITE_HEADS = "card_";

	public UISprite sp_card;		// カードの絵
	public BoxCollider col_button;	// タップ判定

	public int pairId = -1;		// ペア同士で同じ
	public int card_no = 0;		// 絵の番号
	public int card_id = 0;		// 並びの番号
	public bool isCheck = false;	// そろった

	private MiniGameMain main;
	private bool is_heads = false;	// 表向き（めくり中を含む）

	public void SetConcentrationMain( MiniGameMain _main )
	{
		main = _main;
		SetButtonEnabled( false );
	}

	/// <summary>
	/// 裏向きにする
	/// </summary>
	public void ChangeCard_Tails()
	{
		is_heads = false;
		sp_card.spriteName = SPRITE_TAILS;
	}

	private void ChangeCard_Heads()
	{
		is_heads = true;
		sp_card.spriteName = SPRITE_HEADS + card_no;
	}

	/// <summary>
	/// 描画順
	/// </summary>
	public void SetDrawingOrder( int _order )
	{
		sp_card.depth = _order;
	}

	public void SetButtonEnabled( bool _enabled )
	{
		col_button.enabled = _enabled;
	}

	#region 配る
	/// <summary>
	/// 山札から配置マスに移動
	/// </summary>
	public void StartDistribute( Vector3 _pos )
	{
		iTween.MoveTo( gameObject, iTween.Hash(
			"position", _pos,
			"time", DISTRIBUTE_TIME,
			"easetype", iTween.EaseType.easeOutQuad,
			"oncomplete", "StopBefore",
			"oncompletetarget", gameObject ) );
	}

	// 止まる前に少し弾む
	void StopBefore()
	{
		transform.localScale = new Vector3( 1.1f, 1.1f, 1.0f );
		iTween.ScaleTo( gameObject, iTween.Hash(
			"x", 1.0f,
			"y", 1.0f,
			"time", 0.1f,
			"oncomplete", "MoveEnd",
			"oncompletetarget", gameObject ) );
	}

	// 止まったことを通知
	void MoveEnd()
	{
		main.SetStopCard();
	}
	#endregion

	#region めくる
	/// <summary>
	/// カードタップ（NGUIから呼ぶ）
	/// </summary>
	public void OnClick()
	{
		if( !col_button.enabled || is_heads || isCheck ) {
			return;
		}
		is_heads = true;
		SetButtonEnabled( false );
		main.TouchCheck();
		StartCoroutine( TurnCard( true ) );
	}

	/// <summary>
	/// 裏表を返す
	/// </summary>
	/// <param name="_is_touch">true:タップでめくった（めくり終わったら判定へ）</param>
	public IEnumerator TurnCard( bool _is_touch )
	{
		bool to_heads = _is_touch || !is_heads;

		iTween.ScaleTo( gameObject, iTween.Hash( "x", 0.0f, "time", TURN_TIME ) );
		yield return new WaitForSeconds( TURN_TIME );

		if( to_heads ) {
			ChangeCard_Heads();
		}
		else {
			ChangeCard_Tails();
		}

		iTween.ScaleTo( gameObject, iTween.Hash( "x", 1.0f, "time", TURN_TIME ) );
		yield return new WaitForSeconds( TURN_TIME );

		if( _is_touch ) {
			TouchEnd();
		}
	}

	// めくり終わり
	void TouchEnd()
	{
		main.CheckCard( card_id );
	}
	#endregion

	#region 演出
	/// <summary>
	/// そろった時の演出
	/// </summary>
	public IEnumerator PairCorrectDirection()
	{
		iTween.ScaleTo( gameObject, iTween.Hash( "x", 1.2f, "y", 1.2f, "time", 0.15f ) );
		yield return new WaitForSeconds( 0.15f );
		iTween.ScaleTo( gameObject, iTween.Hash( "x", 1.0f, "y", 1.0f, "time", 0.15f ) );
		yield return new WaitForSeconds( 0.15f );
	}

	/// <summary>
	/// 全部そろった時に回る
	/// </summary>
	public IEnumerator RotateCard( int _cnt )
	{
		float time = 0.15f * _cnt;
		iTween.RotateAdd( gameObject, iTween.Hash( "y", 360.0f * _cnt, "time", time, "islocal", true ) );
		yield return new WaitForSeconds( time );
	}
	#endregion
}
