/*
 * Shows a scrolling feed of short messages through a fixed pool of TEXT_ROW_NUM slots. The static
 * Add call puts each text into two queues. One is a pending queue that DoUpdate drains one entry
 * at a time, spaced by a delay. The other is a history queue of at most 15 entries, which the
 * past-log panel shows. For each dequeued entry, _AddLog takes a free slot, slides the visible
 * slots up and animates the new one in from below; DoUpdate then retires a slot once it rises past
 * y 80. DoInit creates the queues and slot states, so Add, Clear and QueueCnt dereference null
 * until it has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;

/// <summary>
/// ログを表示するウィンドウです。
/// </summary>
public class Window_Log : Singleton< Window_Log> {
    /// <summary>
    /// Sizes array_text and array_log in DoInit; array_root_log and array_label_text are indexed by
    /// the same slot index, so they need at least this many entries.
    /// </summary>
    private const int TEXT_ROW_NUM = 4;
    /// <summary>
    /// Cap on the history queue: the 16th Add pushes the count to 16, and the oldest entry is then
    /// removed.
    /// </summary>
    private const int TEXT_LINE_NUM = 15;

    public GameObject[] array_root_log = null;
    public UILabel[] array_label_text = null;

	public UISprite	backFade = null;
	public UILabel	past_label_text = null;
	public GameObject past_log_window = null;

	public GameObject past_root = null;
    public GameObject root = null;
    private int idx_text = 0;
    private string[] array_text = null;

    private LogUnit[] array_log = null;
    /// <summary>
    /// Seconds left before DoUpdate may dequeue the next pending entry; _AddLog resets it to
    /// WAIT_ADD_TIME after each entry it shows.
    /// </summary>
    private float wait_add_log = 0;
    private Queue<string> queue_log = null;
	private Queue<string> queue_log_past = null;
    /// <summary>
    /// Overwritten by every Add call, and read only when an entry is displayed, so the spacing
    /// comes from the most recent Add. For example, Add("a", true) followed by Add("b") spaces both
    /// with 0.15 s.
    /// </summary>
    private float WAIT_ADD_TIME = 0.15f;

    /// <summary>
    /// 引数のログをキューに追加します。
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_is_slow"></param>
    public static void Add( string _text, bool _is_slow = false)
    {
        Singleton<Window_Log>.instance._AddQueue( _text, _is_slow);
    }


    /// <summary>
    /// ログ表示をクリアします。
    /// </summary>
    public static void Clear()
    {
        Singleton<Window_Log>.instance._Clear();
    }


    /// <summary>
    /// ログの文字の色を変更します。
    /// </summary>
    /// <param name="_color"></param>
    public static void SetColor( Color _color)
    {
        Singleton<Window_Log>.instance._SetColor( _color);
    }


    /// <summary>
    /// Counts only entries still waiting to be shown, not the history.
    /// </summary>
    public static int QueueCnt
    {
        get { return Singleton< Window_Log>.instance.queue_log.Count; }
    }


    /// <summary>
    /// History and pending queues receive the same text; only the pending copy is consumed by
    /// DoUpdate.
    /// </summary>
    private void _AddQueue( string _text, bool _is_slow)
    {
        queue_log_past.Enqueue( _text);

        if( queue_log_past.Count > TEXT_LINE_NUM)
        {
            queue_log_past.Dequeue();
        }

        queue_log.Enqueue( _text);

        // The slow flag lengthens the gap after a shown entry from 0.15 s to 0.55 s.
        WAIT_ADD_TIME = _is_slow == true ? 0.55f : 0.15f;
    }



	/// <summary>
	/// Rebuilds the history panel text, oldest entry first with a blank line after each entry. It
	/// then shows the panel, fading the backdrop from 0 to 0.5 alpha over 0.25 s and scaling the
	/// window up from zero.
	/// </summary>
	public void OnClickOpenPastLog()
	{
		Debug.Log( "過去ログ表示");

		past_label_text.text = string.Empty;

		// ToArray returns the entries in dequeue order, so the oldest history entry is printed at
		// the top.
		var a_log_array = new string[ queue_log_past.Count];

		a_log_array = queue_log_past.ToArray();

		for( int i = 0; i < a_log_array.Length; i ++)
		{
			past_label_text.text += a_log_array[ i];
			past_label_text.text += "\n\n";
		}

		past_root.SetActive( true);

		backFade.alpha = 0.0f;
		TweenAlpha ta = TweenAlpha.Begin( backFade.gameObject, 0.25f, 0.5f);
		// With ignoreTimeScale false the fade runs on scaled game time, so a time scale of zero
		// pauses it.
		ta.ignoreTimeScale = false;

        // アニメーション
        past_log_window.transform.SetLocalScale( Vector3.zero);
        iTween.Stop( past_log_window);
        iTween.ScaleTo( past_log_window, iTween.Hash(
            "x", 1.0f,
            "y", 1.0f,
            "time", WindowDefine.COMMON_DIALOG_SPPED,
            "easetype", iTween.EaseType.easeOutBack
        ));
	}


	/// <summary>
	/// Fades the backdrop to 0 over 0.5 s and shrinks the window to zero scale; hiding past_root
	/// and re-showing the live log root is deferred.
	/// </summary>
	public void OnClickCloseBtn()
	{
		TweenAlpha ta_backFade = TweenAlpha.Begin( backFade.gameObject, 0.5f, 0.0f);
		ta_backFade.ignoreTimeScale = false;

        // アニメーション
        iTween.Stop( past_log_window);
        iTween.ScaleTo( past_log_window, iTween.Hash(
            "x", 0.0f,
            "y", 0.0f,
            "time", WindowDefine.COMMON_DIALOG_SPPED,
            "easetype", iTween.EaseType.easeOutSine
        ));


        // Deferred by the shrink duration so the close animation plays before the panel is
        // deactivated.
        TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => {
			past_root.gameObject.SetActive( false);
			root.SetActive( true);
		});
	}


    /// <summary>
    /// Uses the first slot that is neither showing nor leaving. If every slot is busy it returns,
    /// and the text already dequeued by DoUpdate then appears only in the history.
    /// </summary>
    private void _AddLog(string _text)
    {
        if( root.activeSelf == false) {
            root.SetActive( true);
        }
        int choice_idx = -1;
        for (int i = 0; i < array_log.Length; i++) {
            if (array_log[i].is_show || array_log[i].is_out) {
                continue;
            }
            choice_idx = i;
            break;
        }
        if (choice_idx == -1) {
            return;
        }

        // 現在表示しているものは
        // 上に移動
        for (int i = 0; i < array_log.Length; i++) {
            if (array_log[i].is_show == false) {
                continue;
            }
            if (array_log[i].is_out) {
                continue;
            }
            // Each visible slot moves 43 units up from its current y in 0.1 s. A new entry rests
            // at -24 and moves to 19, then 62, then 105, which passes the 80 threshold in
            // DoUpdate. An entry is therefore retired when its third newer entry arrives.
            TweenPosition tp = TweenPosition.Begin( array_root_log[i], 0.1f, new Vector3(0.0f, array_root_log[i].LocalPos().y + 43.0f, 0.0f));
            tp.ignoreTimeScale = false;
        }

        array_log[choice_idx].is_show = true;
        array_log[choice_idx].is_out = false;
        // wait_time is counted down only while is_out is true, and DoUpdate resets it when the
        // slot starts leaving.
        array_log[choice_idx].wait_time = 0.10f;

        // 位置を戻して、位置を合わせる
        array_root_log[choice_idx].transform.SetLocalPositionX(0.0f);
        // Starts 32 units below the resting y of -24 and slides up to it in 0.1 s.
        array_root_log[choice_idx].transform.SetLocalPositionY(-56.0f);
        array_label_text[choice_idx].text = _text;


        // フェードでスッキリ
        TweenAlpha ta = TweenAlpha.Begin( array_root_log[choice_idx], 0.0f, 1.0f);
        ta.ignoreTimeScale = false;

        TweenPosition tp2 = TweenPosition.Begin( array_root_log[choice_idx], 0.1f, new Vector3(0.0f, -24.0f, 0.0f));
        tp2.ignoreTimeScale = false;

        // Starts the spacing delay that holds back the next pending entry.
        wait_add_log = WAIT_ADD_TIME;
    }


    /// <summary>
    /// Empties both queues, including the history shown by the past-log panel. It also frees every
    /// slot and hides the root until the next entry is shown.
    /// </summary>
    private void _Clear()
    {
        idx_text = 0;
        for (int i = 0; i < array_text.Length; i++) {
            array_text[i] = string.Empty;
        }
        RefreshLabel();
        root.SetActive(false);

        // リスト関連
        wait_add_log = 0.0f;
        queue_log.Clear();
		queue_log_past.Clear();
        for (int i = 0; i < array_log.Length; i++) {
            array_log[i].is_show = false;
            array_log[i].is_out = false;
            array_log[i].wait_time = 0.0f;

            // フェードでスッキリ
            TweenAlpha ta = TweenAlpha.Begin( array_root_log[i], 0.0f, 1.0f);
            ta.ignoreTimeScale = false;

            // The final zero-duration tween leaves each slot at alpha 0, and the slot is moved
            // back to the resting y of -24.
            ta = TweenAlpha.Begin( array_root_log[i], 0.0f, 0.0f);
            array_root_log[i].transform.SetLocalPosition(new Vector3(0.0f, -24.0f, 0.0f));
        }
    }


    private void _SetColor( Color _color)
    {
        foreach( UILabel label in array_label_text)
        {
            label.color = _color;
        }
    }

    private void RefreshLabel()
    {
    }

    /// <summary>
    /// Each frame it first advances the slot states, then runs the spacing delay, then shows at
    /// most one pending entry.
    /// </summary>
    public override void DoUpdate()
    {
        for (int i = 0; i < array_log.Length; i++) {
            if (array_log[i].is_out == true) {
                // 表示終了時
                array_log[i].wait_time -= Time.deltaTime;
                // A leaving slot becomes free 0.10 s after it crossed the threshold.
                if (array_log[i].wait_time <= 0.0f) {
                    array_log[i].is_show = false;
                    array_log[i].is_out = false;
                }
            }
            if (array_log[i].is_show == false) {
                continue;
            }
            if (array_log[i].is_out) {
                continue;
            }
            // 一番上まで来たら、消えるアニメーションに入る
            if (array_root_log[i].LocalPos().y > 80.0f) {
                array_log[i].is_out = true;
                array_log[i].wait_time = 0.10f;
            }
        }

        // 追加ウェイト
        if ( wait_add_log > 0.0f)
        {
            wait_add_log -= Time.deltaTime;
            if( wait_add_log <= 0.0f)
            {
                wait_add_log = 0.0f;
            }
            // Returning here only postpones the dequeue; slot retirement above has already run for
            // this frame.
            return;
        }

        // ログのキューから新しいログ追加
        if ( queue_log.Count > 0)
        {
            _AddLog( queue_log.Dequeue());
        }
    }

    /// <summary>
    /// Hides the log root and creates empty queues and TEXT_ROW_NUM free slot states. Every slot
    /// object is then set to alpha 0 at the resting y of -24.
    /// </summary>
    public override void DoInit()
    {
        root.SetActive( false);

        // 初期化
        idx_text = 0;
        array_text = new string[TEXT_ROW_NUM];

        queue_log = new Queue<string>();

        queue_log_past = new Queue<string>();

        array_log = new LogUnit[TEXT_ROW_NUM];
        for (int i = 0; i < array_log.Length; i++) {
            array_log[i] = new LogUnit();
        }

        for (int i = 0; i < array_log.Length; i++) {
            array_log[i].is_show = false;
            array_log[i].is_out = false;
            array_log[i].wait_time = 0.0f;

            // フェードでスッキリ
            TweenAlpha ta = TweenAlpha.Begin( array_root_log[i], 0.0f, 0.0f);
            array_root_log[i].transform.SetLocalPosition(new Vector3(0.0f, -24.0f, 0.0f));
        }
    }


    /// <summary>
    /// Per-slot state. Both flags false means the slot is free. is_show alone means it is visible
    /// and shifting up. Both flags true means it is leaving while wait_time counts down.
    /// </summary>
    public class LogUnit
    {
        public bool is_show;        // ログ表示用
        public bool is_out;
        public bool is_move;        // 移動中
        public float wait_time;     // 表示しているウェイト

        public LogUnit() {
            is_show = false;
            is_out = false;
            is_move = false;
            wait_time = 0.0f;
        }
    }
}
