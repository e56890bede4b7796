using UnityEngine;

/// <summary>
/// バナーの自動送り
/// Base of the gacha and quest banners: every WAIT_SCROLL_TIME seconds the next shown banner is
/// centered through UICenterOnChild, and a swipe that centers another banner restarts the wait.
/// </summary>
public class BannerScroll : MonoBehaviour
{
	// ------------------------------------------------
	// 自動で次のバナーに送るまでの時間（秒）
	// ------------------------------------------------
	protected const float WAIT_SCROLL_TIME = 5.0f;

	// ------------------------------------------------
	public Transform[] array_banner_transform;	// バナーの並び（左から）
	public UICenterOnChild center_on_child;		// 中央寄せ
	// ------------------------------------------------

	protected int banner_idx = 0;				// 中央にあるバナー
	protected float wait = WAIT_SCROLL_TIME;	// 次の送りまでの残り時間

	void Start()
	{
		// スワイプで中央が変わった時も番号を合わせる
		center_on_child.onCenter = OnCenter;
	}

	void Update()
	{
		wait -= Time.deltaTime;
		if( wait > 0 ) {
			return;
		}
		wait = WAIT_SCROLL_TIME;

		// 表示中のバナーだけを順番に送る。最後まで行ったら先頭に戻る
		for( int i = 1, length = array_banner_transform.Length; i <= length; i++ ) {
			int idx = ( banner_idx + i ) % length;
			if( array_banner_transform[ idx ].gameObject.activeSelf ) {
				banner_idx = idx;
				break;
			}
		}
		center_on_child.CenterOn( array_banner_transform[ banner_idx ] );
	}

	/// <summary>
	/// 中央に来たバナー（自動送り・スワイプ共通）
	/// </summary>
	void OnCenter( GameObject _centered )
	{
		for( int i = 0, length = array_banner_transform.Length; i < length; i++ ) {
			if( array_banner_transform[ i ].gameObject == _centered ) {
				banner_idx = i;
				break;
			}
		}
		wait = WAIT_SCROLL_TIME;
	}
}
