using UnityEngine;

/// <summary>
/// 枠に収まらない文字を流す
/// A label longer than its frame scrolls through it: sideways for a one-line title, upwards for
/// a description. It waits at the start, runs to the end, then jumps back and waits again. A
/// label that fits stays still.
/// </summary>
public class TextScroll : MonoBehaviour
{
	private const float SCROLL_SPEED = 60f;		// 1秒に動く量
	private const float WAIT_START = 1.5f;		// 先頭で止まる時間

	public UILabel label;			// 流す文字
	public UIWidget widget_area;	// 表示枠

	private bool is_horizontal = true;
	private bool is_set_pos = false;
	private Vector3 pos_start;
	private float offset = 0;
	private float wait = 0;

	/// <summary>
	/// 先頭に戻して待つ
	/// </summary>
	/// <param name="_is_horizontal">true:横に流す（タイトル）/ false:縦に流す（説明）</param>
	public void Init( bool _is_horizontal )
	{
		if( !is_set_pos ) {
			pos_start = label.transform.localPosition;
			is_set_pos = true;
		}
		is_horizontal = _is_horizontal;
		offset = 0;
		wait = WAIT_START;
		label.transform.localPosition = pos_start;
	}

	void Update()
	{
		if( !is_set_pos ) {
			return;
		}
		if( wait > 0 ) {
			wait -= Time.deltaTime;
			return;
		}

		// はみ出している量
		float over = is_horizontal ? label.width - widget_area.width : label.height - widget_area.height;
		if( over <= 0 ) {
			return;
		}

		offset += SCROLL_SPEED * Time.deltaTime;
		if( offset > over ) {
			// 最後まで流れたら先頭に戻る
			offset = 0;
			wait = WAIT_START;
		}
		label.transform.localPosition = is_horizontal ?
			new Vector3( pos_start.x - offset, pos_start.y, pos_start.z ) :
			new Vector3( pos_start.x, pos_start.y + offset, pos_start.z );
	}
}
