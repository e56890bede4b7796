using UnityEngine;
using System.Collections;

/// <summary>
/// ガチャ演出プレハブ管理クラス
/// Sits on the GachaAnimator prefab that Layout_Gacha loads after a draw. The draw itself is
/// Layout_Gacha's; this runs its show: the orb of each drawn rarity comes in, the player swipes
/// (orbSwipe), the orb flies and breaks, and Layout_Gacha shows the item (StartSphireBreakAnim).
/// A tap on a shown item brings the next orb (itemTap); a tap during a flight breaks it at once
/// (Skip).
/// </summary>
public class GachaManager : MonoBehaviour
{
	private const float SCENE_IN_TIME = 1.0f;	// 登場演出の時間
	private const float THROW_TIME = 1.5f;		// 投げてから割れるまで（水音0.75秒、進化音1.3秒の後）
	private const float NEXT_TIME = 0.5f;		// 次の玉が割れるまで

	public Animator animator;					// 演出アニメーター
	public GameObject[] array_obj_sphere;		// レア度別の玉　※索引はExcelData_Item.Rarityに対応
	public ParticleSystem[] array_ps_break;		// レア度別の割れるエフェクト　※索引はExcelData_Item.Rarityに対応

	private int cnt_lottery = 0;	// 演出する数
	private int[] array_grade;		// 抽選結果のレア度
	private int cnt_break = 0;		// 割った数
	private bool is_throw = false;	// 玉が飛んでいる（割れ待ち）
	private float wait_break = 0;	// 割れるまでの残り時間

	/// <summary>
	/// 最後に割れた玉のエフェクト
	/// </summary>
	public ParticleSystem SphereBreakEffect {
		get { return array_ps_break[ GetGrade( cnt_break - 1 ) ]; }
	}

	/// <summary>
	/// 演出の準備　単発 or まとめの数と抽選結果のレア度
	/// </summary>
	public void gachaSet( int _cnt, int[] _array_grade )
	{
		cnt_lottery = _cnt;
		array_grade = _array_grade;
		cnt_break = 0;
		is_throw = false;

		foreach( ParticleSystem ps in array_ps_break ) {
			ps.Stop();
			ps.gameObject.SetActive( false );
		}
		ShowSphere( 0 );
	}

	/// <summary>
	/// 演出開始　登場が終わったらスワイプ待ちにする
	/// </summary>
	public void gachaSceneIn()
	{
		StartCoroutine( _SceneIn() );
	}
	private IEnumerator _SceneIn()
	{
		animator.Play( "GachaIn" );
		yield return new WaitForSeconds( SCENE_IN_TIME );
		Layout_Gacha.Instance.GachaState = Layout_Gacha.State.WAIT_SPHERE;
	}

	/// <summary>
	/// スワイプで玉を投げる
	/// </summary>
	public void orbSwipe()
	{
		animator.Play( "GachaThrow" );
		StartBreakWait( THROW_TIME );
	}

	/// <summary>
	/// 結果表示中のタップ　残っていれば次の玉へ
	/// </summary>
	public void itemTap()
	{
		if( cnt_break >= cnt_lottery ) {
			return;
		}
		ShowSphere( cnt_break );
		StartBreakWait( NEXT_TIME );
	}

	/// <summary>
	/// 飛んでいる玉をすぐに割る
	/// </summary>
	public void Skip()
	{
		if( is_throw ) {
			Break();
		}
	}

	void Update()
	{
		if( !is_throw ) {
			return;
		}
		wait_break -= Time.deltaTime;
		if( wait_break <= 0 ) {
			Break();
		}
	}

	private void StartBreakWait( float _time )
	{
		wait_break = _time;
		is_throw = true;
	}

	// 玉が割れる　アイテム表示はLayout_Gachaが行う
	private void Break()
	{
		is_throw = false;
		cnt_break++;

		ParticleSystem ps = SphereBreakEffect;
		ps.gameObject.SetActive( true );
		ps.Play();
		foreach( GameObject obj in array_obj_sphere ) {
			obj.SetActive( false );
		}

		Layout_Gacha.Instance.StartSphireBreakAnim();
	}

	// _idx番目の玉だけ表示
	private void ShowSphere( int _idx )
	{
		int grade = GetGrade( _idx );
		for( int i = 0; i < array_obj_sphere.Length; i++ ) {
			array_obj_sphere[ i ].SetActive( i == grade );
		}
	}

	private int GetGrade( int _idx )
	{
		if( array_grade == null || array_grade.Length == 0 ) {
			return 0;
		}
		return array_grade[ Mathf.Clamp( _idx, 0, array_grade.Length - 1 ) ];
	}
}
