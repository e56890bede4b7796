/*
 * Shows a stack of short skill notices that slide in from the side, rise as newer ones arrive,
 * then fade out. Callers enqueue text through the static Add. Window_SkillLog.DoUpdate ticks every
 * SkillLogUnit itself and takes one queued entry per frame, only when no unit is still sliding in
 * and some slot is fully transparent. A slot counts as free purely because its root widget's alpha
 * is 0. _AddLog writes each unit's wait and move_pos, and the unit's own update consumes them.
 * DoInit creates the queue, so Add relies on it having run.
 */
#pragma warning disable 168, 219, 414
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CommonLib;
using PlayerManager = CommonLib.Singleton<global::PlayerManager>;
using ItemManager = CommonLib.Singleton<global::ItemManager>;

/// <summary>
/// ログ一つのクラス
/// </summary>
public class SkillLogUnit : BaseTask
{
	public UILabel label;
	public bool is_move;
    public float move_pos;
    public float wait;



    /// <summary>
    /// 更新
    /// </summary>
    public override void DoUpdate()
    {
        var p = transform.localPosition;
        // Units still right of x 0 are mid slide-in and do nothing; once at or past 0 they stop
        // counting as moving.
        if (p.x > 0) {
            return;
        }

        is_move = false;
        // Rises toward move_pos at 500 units per second and snaps to it on overshoot.
        if (transform.localPosition.y < move_pos) {
            transform.SetLocalPositionY(transform.localPosition.y + 500 * Time.deltaTime);
            if (transform.localPosition.y > move_pos) {
                transform.SetLocalPositionY(move_pos);
            }
        }

        if (wait > 0) {
            wait -= Time.deltaTime;

            // move_pos reaches 220 after four pushes of 55, and at that point the remaining wait
            // is cut to zero.
            if (move_pos >= 220) {
                wait = 0;   // 2行以上の表示はしない
            }

            // When the one-second wait ends, the unit drifts up 55 and fades to alpha 0 in 0.2 s;
            // ignoreTimeScale false makes both tweens follow Time.timeScale.
            if (wait <= 0) {
                TweenPosition pos = TweenPosition.Begin(gameObject, 0.2f, new Vector3(gameObject.LocalPos().x, gameObject.LocalPos().y + 55, 0));
                pos.ignoreTimeScale = false;
                TweenAlpha alpha = TweenAlpha.Begin(gameObject, 0.2f, 0.0f);
                alpha.ignoreTimeScale = false;
            }
        }
    }
}

public class Window_SkillLog : CommonLib.Singleton<Window_SkillLog> 
{
    /// <summary>ログデータ</summary>
    private struct LogData {
        public string text;
        public bool is_friend;
    }

    /// <summary>全ログの親オブジェクト（アルファと座標を操作するのに必要）</summary>
    public UIWidget [] array_root_widget;
    /// <summary>フレーム（色を変えるのに必要）</summary>
    public UISprite [] array_sp_frame;

    /// <summary>全ログ</summary>
    public SkillLogUnit [] array_log;
    /// <summary>ログの見出し</summary>
    public UIWidget widget_caption;



    /// <summary>待機中のログリスト</summary>
    private Queue<LogData> queue_log;

    /// <summary>移動速度</summary>
    private readonly float MOVE_X_SPEED = 0.2f;
    /// <summary>移動量</summary>
    private readonly float out_x = 355f;
    /// <summary>移動量</summary>
    private readonly float in_x ;
    /// <summary>移動量</summary>
    private readonly float move_y = 100f;
    /// <summary>移動量</summary>
    private readonly float def_y ;

    /// <summary>見出し消失予定時間</summary>
    private float time_caption_alpha;
    /// <summary>消えるまで待機か</summary>
    private bool is_wait;
    /// <summary>ログ追加中中か</summary>
    private bool is_add_log;



    /// <summary>
    /// ログ追加
    /// </summary>
    public static void Add(string _text, bool _is_friend = false)
    {
        // The static entry points forward to the singleton instance; a log is only queued here and
        // shown later by DoUpdate.
        Singleton<Window_SkillLog>.instance._AddQueue(_text, _is_friend);
    }
    /// <summary>
    /// クリア（画面遷移時にはリセットしないとまずい）
    /// </summary>
    public static void Clear()
    {
        Singleton<Window_SkillLog>.instance._Clear();
    }


    /// <summary>
    /// ログ追加
    /// </summary>
    private void _AddQueue(string _text, bool _is_friend)
    {
        LogData data = new LogData();

        data.text = _text;
        data.is_friend = _is_friend;

        queue_log.Enqueue(data);
    }

    /// <summary>
    /// ログ追加（実処理）
    /// </summary>
    private void _AddLog(LogData _data)
    {
        int i = -1;
        for (int j = 0; j < array_root_widget.Length; j++) {
            // The first fully transparent slot is reused; if none exists, the entry is dropped,
            // though DoUpdate only dequeues while a free slot exists.
            if (array_root_widget[j].alpha == 0) {
                i = j;
                break;
            }
        }

        if (i > -1) {
            int n;
            for (n = 0; n < array_root_widget.Length; n++) {
                // Every visible log still in its wait is pushed up one 55-unit row; after three
                // adds in a row, the oldest has move_pos 110.
                if (array_root_widget[n].alpha > 0 && array_log[n].wait > 0) {
                    array_log[n].move_pos += 55;
                }
            }

            array_root_widget[i].alpha = 1;
            array_root_widget[i].transform.SetLocalPositionX(out_x);
            array_root_widget[i].transform.SetLocalPositionY(def_y);
            array_log[i].label.text = _data.text;
            array_log[i].is_move = true;
            // A wait of 1 gives the unit one second of display once it is in place.
            array_log[i].wait = 1;
            array_log[i].move_pos = 0;

            // Friend entries get the friend frame colour; all others are white.
            array_sp_frame[i].color = _data.is_friend == false ? Color.white : ColorTable.SkillLog_Friend;

            var anim = TweenPosition.Begin(array_root_widget[i].gameObject, MOVE_X_SPEED, new Vector3(in_x, array_root_widget[i].gameObject.LocalPos().y, 0));
            anim.ignoreTimeScale = false;
            // The caption shows fully and holds for one second.
            widget_caption.alpha = 1.0f;
            time_caption_alpha = 1.0f;
        }
    }

    /// <summary>
    /// クリア（画面遷移時にはリセットしないとまずい）
    /// </summary>
    private void _Clear()
    {
        is_add_log = false;
        // Pending entries are discarded along with every visible slot, while the caption is left
        // as it is.
        queue_log.Clear();

        for (int i = 0; i < array_root_widget.Length; i++) {
            array_root_widget[i].alpha = 0;

            array_root_widget[i].transform.SetLocalPositionX(out_x);
            array_root_widget[i].transform.SetLocalPositionY(def_y);
        }
        is_wait = false;
    }






    /// <summary>
    /// 更新
    /// </summary>
	public override void DoUpdate()
    {
        // Both flags start true each frame. Any unit still sliding clears is_add_log, and any free
        // slot clears is_wait.
        is_add_log = true;
        is_wait = true;

        for (int i = 0; i < array_log.Length; i++) {
            array_log[i].DoUpdate();

            if (array_log[i].is_move == true) {
                is_add_log = false;
            }

            if (array_root_widget[i].alpha == 0) {
                is_wait = false;
            }
        }

        // At most one entry is shown per frame, and only after the previous one has finished
        // sliding in.
        if (queue_log.Count > 0 && is_add_log == true && is_wait == false) {
            _AddLog(queue_log.Dequeue ());
        }


        if (is_add_log == true) {
            // While a slide is pending the caption stays put. Afterwards its hold counts down,
            // then alpha drops by one per second and is clamped at 0.
            if (time_caption_alpha > 0) {
                time_caption_alpha -= Time.deltaTime;
                return;
            }
            else if (widget_caption.alpha > 0) {
                widget_caption.alpha -= Time.deltaTime;
                if (widget_caption.alpha < 0) {
                    widget_caption.alpha = 0;
                }
                return;
            }
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void DoInit()
    {
        is_add_log = false;
        // 通知の予約リスト
        queue_log = new Queue<LogData>();
        // 通知ログ
        for (int i = 0; i < array_root_widget.Length; i++) {
            // Every slot starts transparent, so each one counts as free for the first adds.
            array_root_widget[i].alpha = 0;

            array_root_widget[i].transform.SetLocalPositionX(out_x);
            array_root_widget[i].transform.SetLocalPositionY(def_y);
        }
        is_wait = false;
        time_caption_alpha = 0;
        widget_caption.alpha = 0;
    }
}
