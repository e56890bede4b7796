/*
 * Runs the screen-wide UI layer: a full-screen sprite that is faded by alpha tweens, an FPS
 * readout, and a loading overlay with a random tip, a random sample image and an animated dot
 * caption. Every static member reaches the single instance through the singleton base. DoUpdate
 * refreshes the FPS label and the dots each frame. FadeIn and FadeOut raise is_fading, and
 * TaskManager clears it after the tween; WaitFadeAfterExec polls that flag before running a
 * callback. SetLoadTips shows or hides the overlay and routes through TouchBlock, which raises the
 * touch-blocking sprite and turns off back-key input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// スクリーン関連処理管理
/// </summary>
public class ScreenManager : CommonLib.Singleton<ScreenManager>
{
	// フェードカラー定義
	public enum FadeColor
	{
		Black,
		White,
	}

	public const float FADE_SPEED = 0.3f;			// フェード速度
	public UISprite sp_fade;						// フェードスプライト
	public UILabel label_fps;                       // FPS表示用

    public UIRoot ui_root;                          // UIルート取得
    public UISprite sp_touch_dummy;					// タッチダミー用スプライト
	public UIPanel panel_root;                      // ルートパネル
	public GameObject obj_loading_tips;				// 読込Tips用

	public UILabel label_tips;						// Tipsラベル
	public UILabel label_load;                      // 読込中ラベル

	public UITexture tex_sample;					// サンプルテクスチャ

	// プロパティ定義
	public static UIPanel PanelRoot {
		get { return instance.panel_root; }
	}
	public static UIRoot UI_Root {
		get { return instance.ui_root; }
	}
	public static float Aspect {
		get { return instance.aspect; }
	}
	public static bool IsFading {
		get { return instance.is_fading; }
	}
    // タイトル起動中フラグ格納変数
    public static bool IsTitleExec
    {
        get { return instance.is_title_exec; }
        set { instance.is_title_exec = value; }
    }

	private float aspect;						// アスペクト比
	private bool is_fading = false;				// フェード中かどうか

    /// <summary>
    /// Ring buffer of per-second frame counts, written at log_idx. Slots start at zero, so the
    /// average reads low at first: 60 frames in the first second shows avg 12 (60 / 5).
    /// </summary>
    private int[] array_fps_log = new int[5];   // FPSのログ情報格納先
    private bool is_title_exec = true;          // タイトル起動中フラグ

	private float tips_time = 0.0f;				// 読込中表示更新用経過時間
	private int tips_time_idx = 0;				// 読込中表示のドット数


    //--------------------------------------------------
    /// <summary>
    /// 処理更新
    /// </summary>
    //--------------------------------------------------
	private int count = 0;
	private float time = 0.0f;
	private int log_idx = 0;
	public override void DoUpdate()
	{
        this.time += Time.deltaTime;
        this.count++;
        // The clock is reset to zero instead of having one second subtracted, so any time beyond
        // one second is dropped from the next sample.
        if (this.time >= 1.0f)
        {
            this.array_fps_log[this.log_idx] = this.count;
            this.log_idx = (this.log_idx + 1) % this.array_fps_log.Length;
            int average = 0;
            foreach (int sample in this.array_fps_log)
            {
                average += sample;
            }
            average /= this.array_fps_log.Length;
            this.label_fps.text = "FPS:" + this.count + " avg:" + average;
            this.time = 0f;
            this.count = 0;
        }

		if (this.obj_loading_tips.activeSelf)
		{
			this.tips_time += Time.deltaTime;
			if (this.tips_time >= 0.5f)
			{
				this.tips_time = 0.0f;
				// Cycles through 0–3 every half second, so the caption gains one to three dots and
				// then returns to none.
				this.tips_time_idx = (this.tips_time_idx + 1) % 4;

				this.label_load.text = StringTable.TIPS_LOAD_CAPTION;
				for (int i = 0; i < this.tips_time_idx; ++ i)
				{
					this.label_load.text += ".";
				}
			}
		}
	}

	//--------------------------------------------------
    /// <summary>
    /// 起動処理
    /// </summary>
    //--------------------------------------------------
	private void Awake()
	{
		base.Awake();

		// Computed once at startup, so later changes to the window size do not update Aspect.
		this.aspect = (float)Screen.width / (float)Screen.height;

		// フェードスプライトの配置調整
		var rect = sp_fade.GetComponent<UIRect>();
		var pos = rect.transform.localPosition;
		// The sprite width needed at the real aspect, minus the designed width. With manualHeight
		// 720, a 16:9 screen (1280) and manualWidth 960, the difference is 320, so the sprite is
		// widened to 1282 with a 2-pixel margin.
		float aspect_diff = this.ui_root.manualHeight * this.aspect - this.ui_root.manualWidth;
		if (aspect_diff > 0.0f)
		{
			rect.SetRect(0, 0, this.ui_root.manualHeight * this.aspect + 2.0f, this.sp_fade.height + 2);
			// The position saved before SetRect is written back, so only the size changes.
			rect.transform.localPosition = pos;
		}

		// The overlay and the touch block start hidden until SetLoadTips or TouchBlock turns them
		// on.
		this.obj_loading_tips.SetActive(false);
		this.sp_touch_dummy.enabled = false;
	}

	//--------------------------------------------------
    /// <summary>
    /// フェード終了後にアクションエグゼキューター
    /// </summary>
    //--------------------------------------------------
	public static void WaitFadeAfterExec(System.Action _act)
	{
		instance.StartCoroutine(_WaitFadeAfterExec(_act));
	}
	private static IEnumerator _WaitFadeAfterExec(System.Action _act)
	{
		// After the flag clears, it waits one more end of frame before the callback runs.
		while (instance.is_fading)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();

		_act();
	}

	//--------------------------------------------------
    /// <summary>
    /// フェードイン
    /// </summary>
    //--------------------------------------------------
	public static void FadeIn(float _duration = ScreenManager.FADE_SPEED, ScreenManager.FadeColor _color = ScreenManager.FadeColor.Black)
	{
		switch (_color)
		{
		case ScreenManager.FadeColor.Black:
			// Alpha starts at 0 and is tweened to 1, so the fade ends with the screen fully
			// covered by the chosen color.
			instance.sp_fade.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			break;
		case ScreenManager.FadeColor.White:
			instance.sp_fade.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			break;
		}

		TweenAlpha tweener = TweenAlpha.Begin(instance.sp_fade.gameObject, _duration, 1.0f);
		tweener.ignoreTimeScale = false;

		instance.is_fading = true;
		// The flag stays up 0.1 seconds longer than the tween, so waiters start only after the
		// tween has finished.
		TaskManager.WaitAfterExec(_duration + 0.1f, () => {
			instance.is_fading = false;
		}
		);
	}

	//--------------------------------------------------
    /// <summary>
    /// フェードアウト
    /// </summary>
    //--------------------------------------------------
	public static void FadeOut(float _duration = ScreenManager.FADE_SPEED, ScreenManager.FadeColor _color = ScreenManager.FadeColor.Black)
	{
		switch (_color)
		{
		case ScreenManager.FadeColor.Black:
			// Alpha starts at 1 and is tweened to 0, which uncovers the screen.
			instance.sp_fade.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			break;
		case ScreenManager.FadeColor.White:
			instance.sp_fade.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			break;
		}

		TweenAlpha tweener = TweenAlpha.Begin(instance.sp_fade.gameObject, _duration, 0.0f);
		tweener.ignoreTimeScale = false;

		instance.is_fading = true;
		TaskManager.WaitAfterExec(_duration + 0.1f, () => {
			instance.is_fading = false;
		}
		);
	}

	//--------------------------------------------------
    /// <summary>
    /// ロードチップス静止切り替え
    /// </summary>
    //--------------------------------------------------
	public static void SetLoadTips(bool _is_enable, System.Action _act = null)
	{
		if (_is_enable)
		{
			// Random.Range with ints excludes the upper bound, so the image suffix is 1, 2 or 3.
			instance.tex_sample.mainTexture = null;
			instance.tex_sample.mainTexture = Resources.Load("Image/CommonBack/tips_sample0" + Random.Range(1,4)) as Texture2D;
			instance.obj_loading_tips.SetActive(true);
			instance.tips_time = 0.0f;
			instance.tips_time_idx = 0;

			// The tip id is drawn from 0 up to one less than the data count.
			var tips_data = DatabaseManager.Tips.GetTipsDataAtId(Random.Range(0, DatabaseManager.Tips.GetDataCnt(0)));
			instance.label_tips.text = tips_data.text;
		}
		else
		{
			instance.obj_loading_tips.SetActive(false);
		}

		// Touch blocking follows the overlay state, and the callback runs right away in the same
		// call.
		TouchBlock(_is_enable);

		if (_act != null)
		{
			_act();
		}
	}

	//--------------------------------------------------
    /// <summary>
    /// タッチ制御ON/OFF切り替え
    /// </summary>
    //--------------------------------------------------
	public static void TouchBlock(bool _is_enable)
	{
		instance.sp_touch_dummy.enabled = _is_enable;
		// Back-key input is accepted only while the block is off.
		InputManager.IsBackKeyAccept = !_is_enable;
	}

	//--------------------------------------------------
    /// <summary>
    /// 停止フェード
    /// </summary>
	//--------------------------------------------------
	public static void StopFade()
	{
		// Returns early when no fade is running; otherwise it tweens alpha to 0 in 0.01 seconds
		// and clears the flag at once.
		if (!ScreenManager.IsFading)
		{
			return;
		}

		TweenAlpha tweener = TweenAlpha.Begin(instance.sp_fade.gameObject, 0.01f, 0.0f);
		tweener.ignoreTimeScale = false;

		instance.is_fading = false;
	}
}
