/*
 * Runs the title intro. Start records where the characters, button and debug object belong, moves
 * them to their start points and hides the logo. AnimationStart then tweens each of them back. The
 * characters slide in one after another, then at three seconds the logo fades in and the button
 * and debug object rise or drop into place.
 */
using UnityEngine;

public class TitleAnimation : MonoBehaviour {
	
	public GameObject[] charaList = null;
	public GameObject[] moveList = null;
	public UITexture logoTexture = null;
	public GameObject buttonObject = null;
	public GameObject debugObject = null;
	private Vector3[] charaToPos = null;
	private Vector3 buttonPos;
	private Vector3 debugPos;
	
	// Use this for initialization
	void Start () {
		InitPos();
	}
	// 初期位置設定
	void InitPos() {
		charaToPos = new Vector3[charaList.Length];
		for (int i = 0; i < charaList.Length; i++) {
			charaToPos[i] = charaList[i].transform.localPosition;
			// moveList needs at least as many entries as charaList, since each character starts at
			// the moveList entry with the same index.
			charaList[i].transform.localPosition = moveList[i].transform.localPosition;
		}
		logoTexture.alpha = 0.0f;
		buttonPos 		 = buttonObject.transform.localPosition;
		debugPos 		 = debugObject.transform.localPosition;
		// Both are moved to x 0, and only y is tweened back later, so they end at x 0 whatever x
		// was recorded.
		buttonObject.transform.localPosition = new Vector3(0, -1200);
		debugObject.transform.localPosition = new Vector3(0, 200);
	}
	
	public void AnimationStart() {
		
		for (int i = 0; i < charaList.Length; i++) {
			// Delays step by 0.2s, so the first character starts at 1.0s and the second at 1.2s,
			// each moving for 0.2s.
			iTween.MoveTo(charaList[i], iTween.Hash(
				"x", charaToPos[i].x,
				"y", charaToPos[i].y,
				"delay", 1.0f + (i * 0.2f),
				"time", 0.2f,
				"islocal", true,
				"EaseType", iTween.EaseType.easeOutQuad
				));
		}
		
		// The zero-duration call first sets the logo alpha to 0, and then a 0.5s fade from 0 to 1
		// is set to begin after 3s.
		TweenAlpha.Begin(logoTexture.gameObject, 0, 0);
		TweenAlpha alpha = TweenAlpha.Begin(logoTexture.gameObject, 0.5f, 1);
		alpha.from = 0;
		alpha.to = 1;
		alpha.delay = 3.0f;
		
		iTween.MoveTo(buttonObject, iTween.Hash(
			"y", buttonPos.y,
			"delay", 3,
			"time", 0.5f,
			"islocal", true,
			"EaseType", iTween.EaseType.easeOutBack
			));
		
		iTween.MoveTo(debugObject, iTween.Hash(
			"y", debugPos.y,
			"delay", 3,
			"time", 0.5f,
			"islocal", true,
			"EaseType", iTween.EaseType.easeOutBack
			));
	}
}
