/*
 * Fills a progress bar to score divided by max over one second, capped at full.
 */
using UnityEngine;
using CommonLib;


public class EventQuestGraph : MonoBehaviour
{

	//---------------------------------
	//インスペクタ登録
	//---------------------------------
	[SerializeField]
	private UISlider graph;
	private float value;
	private TweenColor tw;

	//---------------------------------
	//初期化
	//---------------------------------
	public void Init ()
	{
		value = 0;
		graph.value = value;

		if(tw != null) tw.enabled = false;
	}
	
	public void SetScore(float _score,float _max)
	{
		Init();

		// For example, 35 kills of 50 gives 0.7, and 120 of 100 is clamped to 1.0.
		float val = _score/_max;
		if(val > 1.0f)
		{
			val = 1.0f;
		}

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", val, "time", 1.0f, "onUpdate", "UpdateScoreDisplay", "EaseType", iTween.EaseType.easeOutQuad));
	}
	
	/// <summary>
	/// The ValueTo tween calls this by name on each step.
	/// </summary>
	void UpdateScoreDisplay(float newScore)
	{
		graph.value = newScore;
	}
}
