/*
 * Replaces a UIButton's click handling with scale feedback and an optional delay. Start takes the
 * first onClick delegate and clears the list, so this component alone invokes it. OnPress scales
 * Normal and HomeObj buttons up while held and back on release. OnClick plays the touch SE and
 * runs ClickExecute. Update repeats the delegate while the button is held.
 */
using UnityEngine;
using System.Collections;
using CommonLib;

/*-----------------------
//ボタン共通設定処理
-------------------------*/
public class ButtonBaseAnim : MonoBehaviour {

	//アニメーションの形式
	public enum AnimType {
		Normal,
		NoneScale,
		Battle,
		HomeObj,
	}//AnimType

	//評価に追従するSE
	public bool is_common_se = true;
	//ボタン毎のSE設定
	public AudioManager.SE se_type = AudioManager.SE.Touch;
	//呼び先が遷移先などの場合の専用のフラグ
	public bool is_wait_ease;
	//縮小するか
	public bool is_down_scale = true;
	//アニメーションの形式
	public AnimType anim_type;
	//プレスしている間繰り返しアクションを起こすかどうか
	public bool is_press_exec;
	//繰り返し実行する間隔
	public float press_interval = 0.1f;

	//アニメスピード
	private float tween_ease_speed = 0.02f;
	/// <summary>
	/// Duration of the HomeObj and Battle bounce tweens.
	/// </summary>
	private float BASE_EASE_SPEED = 0.5f;
	/// <summary>
	/// Total delay before a wait-ease click runs its delegate.
	/// </summary>
	private float INPUT_EASE_SPEED = 0.30f;

	//ボタンに登録されたイベント
	private EventDelegate list_ed;
	public bool is_press {get; private set;}

	//クリック処理を実行中か
	private bool is_input_permit;
	private UIButton button;

	/// <summary>
	/// Countdown until the next held-press repeat.
	/// </summary>
	float wait_inverval;

	private void OnPress(bool _is_down){
		switch(anim_type){
		case AnimType.Normal:
		case AnimType.HomeObj:
			// The else branch also runs on press when is_down_scale is false, so the button tweens
			// to scale 1.
			if(_is_down && is_down_scale){
				//1.1f
				iTween.Stop(gameObject);
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", tween_ease_speed, "easetype", iTween.EaseType.linear));
			}else{
				iTween.Stop(gameObject);
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", tween_ease_speed, "easetype", iTween.EaseType.linear));
			}
			break;
		}

		is_press = _is_down;
		if(is_press){
			// Each new press restarts the full interval before the first repeat.
			wait_inverval = press_interval;
		}

	}//OnPress

	//クリック時の処理
	private void OnClick(){
		if(is_common_se){
			Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Touch);
		}
		switch(anim_type){
		case AnimType.Normal:
		case AnimType.NoneScale:
			//専用スケールの物はイベントで実施を行う
			if(!is_input_permit && list_ed != null){
				is_input_permit = true;
				StartCoroutine(ClickExecute());
			}
			break;

		case AnimType.HomeObj:
			iTween.Stop(gameObject);
			// The scale jumps to 1.05 and eases back to 1 with overshoot.
			gameObject.transform.SetLocalScale(new Vector3(1.05f, 1.05f, 1.0f));
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", BASE_EASE_SPEED, "easetype", iTween.EaseType.easeOutBack));
			StartCoroutine(ClickExecute());
			break;

		case AnimType.Battle:
			iTween.Stop(gameObject);
			gameObject.transform.SetLocalScale(new Vector3(0.8f, 0.8f, 1.0f));
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", BASE_EASE_SPEED, "easetype", iTween.EaseType.easeOutElastic));
			StartCoroutine(ClickExecute());
			break;
		}

	}//OnClick

	private IEnumerator ClickExecute(){
		//時間を待たずに実行する場合
		if(!is_wait_ease){
			list_ed.Execute();
		}

		// With is_wait_ease set, the delegate runs after 0.02 s plus (0.30 - 0.02) s, which is
		// 0.30 s after the click.
		yield return new WaitForSeconds(tween_ease_speed);
		//ウェイトがかかる場合
		if(is_wait_ease){
			yield return new WaitForSeconds(INPUT_EASE_SPEED - tween_ease_speed);
			list_ed.Execute();
		}

		//コールバック呼び出し終了後入力を許可する
		is_input_permit = false;
	}

	void OnEnable(){
		iTween.Stop(gameObject);
		StopCoroutine("ClickExecute");
		gameObject.transform.SetLocalScaleToOne();
		is_input_permit = false;
	}

	void Update(){
		if(is_press && is_press_exec){
			wait_inverval -= Time.deltaTime;
			if(wait_inverval <= 0){
				// With press_interval 0.1, the first repeat comes after 0.1 s and later repeats
				// every 0.05 s.
				wait_inverval = press_interval / 2f;
				list_ed.Execute();
			}
		}
	}

	// Use this for initialization
	void Start () {
		button = GetComponent<UIButton>();
		var bt_evs = button.onClick;
		wait_inverval = press_interval;

		//ボタンのイベントリストがあれば取得を行う
		if(bt_evs != null && bt_evs.Count > 0){
			// Only the first delegate is kept; Clear drops the rest.
			list_ed = GetComponent<UIButton>().onClick[0];
			GetComponent<UIButton>().onClick.Clear();
		}
	}//Start
}
