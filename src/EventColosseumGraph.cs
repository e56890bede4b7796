/*
 * Animates one team's bar in a colosseum ranking graph and then shows its rank number above it.
 * SetScore starts a coroutine that resets the bar, tweens it from 0 to the score over one second,
 * reveals the rank sprite, and pulses the bar grey when this graph's index equals the player's
 * team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;


public class EventColosseumGraph : MonoBehaviour
{

	//---------------------------------
	//インスペクタ登録
	//---------------------------------
	[SerializeField]
	private int index;//チームインデックス
	[SerializeField]
	private UISlider graph;
	private float value;
	[SerializeField]
	private UISprite numSprite;
	[SerializeField]
	private UISprite gaugeSprite;

	private TweenColor tw;

	//---------------------------------
	//初期化
	//---------------------------------
	public void Init()
	{
		value = 0;
		graph.value = value;

		numSprite.gameObject.SetActive(false);

		// Stops an earlier grey pulse so that a repeated SetScore starts from a plain bar.
		if(tw != null) tw.enabled = false;
	}

	//---------------------------------
	//グラフゲージ操作
	//---------------------------------
	public void SetScore(float _score,int _num)
	{
		StartCoroutine(_SetScore(_score,_num));
	}

	//---------------------------------
	//コルーチン
	//---------------------------------
	IEnumerator _SetScore(float _score,int _num)
	{
		//表該当初期化
		Init();

		yield return new WaitForSeconds(0.1f);

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", _score, "time", 1.0f, "onUpdate", "UpdateScoreDisplay", "EaseType", iTween.EaseType.easeOutQuad));

		// Ranks are revealed in turn: rank 1 waits 1.18 s and rank 3 waits 1.54 s.
		yield return new WaitForSeconds(1f + _num * 0.18f);

		numSprite.gameObject.SetActive(true);
		numSprite.spriteName = "num_"+_num;
		numSprite.color = new Color(1.0f,1.0f,1.0f,0.0f);
		TweenAlpha.Begin(numSprite.gameObject, 0.1f, 1f);
		// The score is a 0–1 fraction scaled to 810 units of height. Above 0.08 the number drops
		// 70 units, so 0.5 puts it at 405 − 70 = 335.
		numSprite.transform.localPosition = new Vector3(0f, _score * 810f, 0f);
		if(_score > 0.08f)
		{
			numSprite.transform.localPosition = new Vector3(0f, numSprite.transform.localPosition.y - 70f, 0f);
		}

		yield return new WaitForSeconds(0.5f);

		if(PlayerManager.TeamCode == index)
		{
			// 色変更
			tw = TweenColor.Begin(gaugeSprite.gameObject, 0.6f, new Color32(160, 160, 160, 255));
			// Time.timeScaleの影響を受ける設定
			tw.ignoreTimeScale = false;
			tw.style = UITweener.Style.PingPong;
		}
	}

	void UpdateScoreDisplay(float newScore)
	{
		graph.value = newScore;
	}
}
