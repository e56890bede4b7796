/*
 * A loading overlay shows an ad, a progress bar and a bouncing enemy picture, and then lets the
 * player continue. Show resets the screen and starts the _Progress coroutine. Close stores the
 * continue action, and the stored action is what lets _Progress's clock start counting. Update
 * fills the bar toward the elapsed fraction of a random 3–4 second wait. Once the bar is full, the
 * start button unlocks, and OnClickStart runs the stored action and hides the overlay.
 */
using System;
using System.Collections;
using CommonLib;
using UnityEngine;

public class Layout_LoadingAd : CommonLib.Singleton<Layout_LoadingAd>
{
	public enum Type
	{
		Quest,
		Colosseum
	}

	public GameObject obj_root;

	public UITexture tex_ad;

	public UITexture tex_munimuni;

	public UIButton button_text;

	public UILabel label_caption;

	public UILabel label_text_title;

	public UILabel label_text_description;

	public GameObject obj_button_start;

	public TweenScale tw_scale_button_start;

	public UISprite sp_fade;

	public UIProgressBar progress_load;

	public UIWidget widget_button_start;

	public BoxCollider col_button;

	public Action act_check;

	public TextScroll scroll_title;

	public TextScroll scroll_discription;

	private Action act_start;

	private readonly float def_y = 691f;

	private readonly float JUMP_SCALE = 10f;

	private readonly int BOUND_SETTING = 2;

	private bool is_load;

	private float wait_time;

	private float time;

	private float add_frame;

	private float wait_frame;

	private float move_y;

	private float jump_wait;

	private int bound_cnt;

	private Type type;

	public void OnClickCheck()
	{
		// The ad action runs after a 0.4 second delay rather than at once.
		StartCoroutine(_OnClickCheck());
	}

	public void OnClickStart()
	{
		// Runs the action passed to Close. The button only becomes clickable after _Progress has
		// finished, and that can only happen once Close has set this action.
		act_start();
		obj_root.SetActive(false);
		tw_scale_button_start.enabled = false;
	}

	public void Show()
	{
		// Dims the start button and turns off its collider so it can't be pressed until _Progress
		// unlocks it.
		widget_button_start.alpha = 0.5f;
		col_button.enabled = false;
		obj_root.SetActive(true);
		progress_load.value = 0f;
		wait_time = 0f;
		time = 0f;
		ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);
		// Clearing the action holds the progress clock still until Close is called again.
		act_start = null;
		is_load = false;
		StartCoroutine(_Progress());
		tex_ad.width = 600;
		tex_ad.height = 360;
		((Texture2D)tex_ad.mainTexture).wrapMode = TextureWrapMode.Repeat;
		scroll_title.Init(true);
		scroll_discription.Init(false);
		// The bar fills at a random rate between 0.05 and 0.45 per second, and Update picks a new
		// rate every 0.3 to 1 seconds.
		add_frame = UnityEngine.Random.Range(0.05f, 0.45f);
		wait_frame = UnityEngine.Random.Range(0.3f, 1f);
		tex_munimuni.mainTexture = null;
		// Picks one of five enemy pictures, each with a matching mask texture.
		switch (UnityEngine.Random.Range(0, 5))
		{
		case 0:
			tex_munimuni.mainTexture = (Texture2D)Resources.Load("Image/Enemy/enemy_10");
			tex_munimuni.material.SetTexture("_Mask", (Texture2D)Resources.Load("Image/Enemy/enemy_10Mask"));
			break;
		case 1:
			tex_munimuni.mainTexture = (Texture2D)Resources.Load("Image/Enemy/enemy_11");
			tex_munimuni.material.SetTexture("_Mask", (Texture2D)Resources.Load("Image/Enemy/enemy_11Mask"));
			break;
		case 2:
			tex_munimuni.mainTexture = (Texture2D)Resources.Load("Image/Enemy/enemy_12");
			tex_munimuni.material.SetTexture("_Mask", (Texture2D)Resources.Load("Image/Enemy/enemy_12Mask"));
			break;
		case 3:
			tex_munimuni.mainTexture = (Texture2D)Resources.Load("Image/Enemy/enemy_13");
			tex_munimuni.material.SetTexture("_Mask", (Texture2D)Resources.Load("Image/Enemy/enemy_13Mask"));
			break;
		case 4:
			tex_munimuni.mainTexture = (Texture2D)Resources.Load("Image/Enemy/enemy_14");
			tex_munimuni.material.SetTexture("_Mask", (Texture2D)Resources.Load("Image/Enemy/enemy_14Mask"));
			break;
		}
		tex_munimuni.transform.SetLocalPositionY(def_y);
		// The picture starts one upward jump from its resting height.
		move_y = JUMP_SCALE;
		jump_wait = 0f;
		bound_cnt = 0;
		obj_button_start.transform.SetLocalScaleToOne();
		tw_scale_button_start.enabled = false;
	}

	public void SetType(Type _type)
	{
		type = _type;
		switch (type)
		{
		case Type.Quest:
			label_caption.text = StringTable.LAYOUT_QUEST_AD_LOADING_START;
			break;
		case Type.Colosseum:
			label_caption.text = StringTable.LAYOUT_COLOSSEUM_AD_LOADING_START;
			break;
		}
	}

	public void Close(Action _action)
	{
		// Setting this action is what lets _Progress's clock start advancing.
		act_start = _action;
		Debug.Log((object)"読み込み完了->Close");
	}

	private IEnumerator _Progress()
	{
		wait_time = UnityEngine.Random.Range(3f, 4f);
		time = 0f;
		// The clock only moves in one-second steps while an action is set; until then it waits
		// frame by frame. For example, with wait_time 3.5 and Close already called, time goes 1,
		// 2, 3, and then 4 in the branch above, which ends the loop.
		while (wait_time > time)
		{
			if (wait_time < time + 1f)
			{
				yield return (object)new WaitForSeconds(1f);
				time += 1f;
			}
			else if (act_start != null)
			{
				yield return (object)new WaitForSeconds(1f);
				time += 1f;
			}
			else
			{
				yield return (object)new WaitForEndOfFrame();
			}
		}
		// Waits for Update to finish filling the bar, since the clock can pass wait_time before
		// the bar shows it.
		while (progress_load.value < 1f)
		{
			yield return (object)new WaitForEndOfFrame();
		}
		is_load = true;
		widget_button_start.alpha = 1f;
		col_button.enabled = true;
		tw_scale_button_start.enabled = true;
		switch (type)
		{
		case Type.Quest:
			label_caption.text = StringTable.LAYOUT_QUEST_AD_LOADING_END;
			break;
		case Type.Colosseum:
			label_caption.text = StringTable.LAYOUT_COLOSSEUM_AD_LOADING_END;
			break;
		}
	}

	private IEnumerator _OnClickCheck()
	{
		yield return (object)new WaitForSeconds(0.4f);
		if (act_check != null)
		{
			act_check();
		}
	}

	public void SetAdClickEvent(Action _event)
	{
		act_check = _event;
	}

	private int mHouseAdNo;

	public void SetHouseAdClickListener(int _no)
	{
		mHouseAdNo = _no;
		// The delegate reads mHouseAdNo when it runs, so a later call here changes which ad opens.
		act_check = delegate { AdClick(mHouseAdNo);  };
	}

	public void AdClick(int _no)
	{
		// Numbers 0 and 1 each open a store page in English or Japanese; any other number does
		// nothing.
		switch (_no)
		{
		case 0:
			if (AdManager.Instance.IsEnglishLanguage())
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.turnworldcenter&hl=en");
			}
			else
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.turnworldcenter&hl=jp");
			}
			Debug.Log((object)"turnworldcenter");
			break;
		case 1:
			if (AdManager.Instance.IsEnglishLanguage())
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.strike_gate_dx&hl=en");
			}
			else
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.strike_gate_dx&hl=jp");
			}
			Debug.Log((object)"strike_gate");
			break;
		}
	}

	private void Update()
	{
		wait_frame -= Time.deltaTime;
		if (wait_frame <= 0f)
		{
			add_frame = UnityEngine.Random.Range(0.05f, 0.45f);
			wait_frame = UnityEngine.Random.Range(0.3f, 1f);
		}
		// The target is time / wait_time. With wait_time 3.5 and time 2, the bar grows only while
		// it is below about 0.571, and it never goes above 1.
		if (progress_load.value < 1f / wait_time * time)
		{
			progress_load.value += add_frame * Time.deltaTime;
			if (progress_load.value > 1f)
			{
				progress_load.value = 1f;
			}
		}
		// While the picture is resting, it counts down and then relaunches with the full jump
		// speed.
		if (jump_wait > 0f)
		{
			jump_wait -= Time.deltaTime;
			if (jump_wait <= 0f)
			{
				move_y = JUMP_SCALE;
			}
			return;
		}
		// Gravity is three times the jump speed per second. The height changes by move_y each
		// frame, so the arc depends on the frame rate.
		move_y -= JUMP_SCALE * 3f * Time.deltaTime;
		tex_munimuni.transform.SetLocalPositionY(tex_munimuni.transform.localPosition.y + move_y);
		if (tex_munimuni.transform.localPosition.y <= def_y)
		{
			tex_munimuni.transform.SetLocalPositionY(def_y);
			// Bounces up to BOUND_SETTING (2) times, each at half of the reversed speed, then
			// rests for 1 to 2 seconds.
			if (bound_cnt < BOUND_SETTING)
			{
				bound_cnt++;
				move_y = (0f - move_y) * 0.5f;
				return;
			}
			bound_cnt = 0;
			move_y = 0f;
			jump_wait = UnityEngine.Random.Range(1f, 2f);
		}
	}

	private void Awake()
	{
		obj_root.SetActive(false);
	}
}
