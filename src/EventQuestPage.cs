/*
 * Fills one event quest page with its kill count and reward milestones and plays its entry
 * animation. Open initialises each EventQuestItem, fills the graph against the last item's
 * rewardKill, counts the label up from 0, and shows a complete stamp once that target is reached.
 * SetNextPage runs when the dialog slides to this page and fades the enemy sprite and label in
 * from 40 units to the right.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;

public class EventQuestPage : MonoBehaviour
{
	//-------------------------------
	//ページデータ
	//-------------------------------
	[SerializeField]
	private UISprite enemySprite;
	[SerializeField]
	private UILabel enemyLabel;
	[SerializeField]
	private UILabel completeLabel;
	[SerializeField]
	private EventQuestGraph graph;

	/// <summary>
	/// Resting positions captured in Awake; the entry animation starts offset from them and returns
	/// to them.
	/// </summary>
	Vector3 anchorPos_sp = Vector3.zero;
	Vector3 anchorPos_txt = Vector3.zero;



	[SerializeField]
	EventQuestItem[] item;
	[SerializeField]
	UILabel suppressionsNum;

	Coroutine scoreDirection;

	//---------------------------------
	//アクティブ化
	//---------------------------------
	void Awake()
	{
		anchorPos_sp = enemySprite.transform.localPosition;
		anchorPos_txt = enemyLabel.transform.localPosition;
	}

	public void Open (int _kill , int _index ) 
	{

		for(int i = 0 ; i < item.Length ; i ++ )
		{
			item[i].Init(_index,_kill);
		}
		// The last item must hold the largest rewardKill, because it sets both the graph's full
		// value and the completion threshold. For example, 35 kills against 50 fills 0.7.
		graph.SetScore(_kill ,item[item.Length-1].rewardKill );

		//倒した数の表示アニメーションを止める
		iTween.Stop(gameObject);
		//ValueToを使用して、倒した数が0からスタートして、完了した倒した数になるまでテキストの文字を設定していく
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",_kill,"time",0.5f,"onUpdate","UpdateScoreDisplay"));

		//最後の報酬キル数以上倒していたら
		if (item[item.Length - 1].rewardKill <= _kill)
		{
			//クアエストコンプリートテキスト表示
			completeLabel.gameObject.SetActive(true);
			// After 0.3 s the stamp rotates to 10 degrees, scales to 1 and fades in over 0.5 s,
			// starting from the 160-degree, 0.8-scale, zero-alpha state that SetNextPage sets.
			TaskManager.WaitAfterExec(0.3f, () =>
			{
				iTween.RotateTo(completeLabel.gameObject, iTween.Hash("time", 0.5f, "z", 10));
				iTween.ScaleTo(completeLabel.gameObject, iTween.Hash("time",0.5f,"x" , 1.0f , "y" , 1.0f , "easetype" , iTween.EaseType.easeInOutExpo));
				//トゥイーンアルファ設定。アルファ値を指定時間でしてくれる
				TweenAlpha.Begin(completeLabel.gameObject, 0.5f, 1f);
			});
		}
	}

	void UpdateScoreDisplay(float val)
	{
		// Rounds the tweened value to a whole number for display.
		suppressionsNum.text = val.ToString("0");
	}

	//--------------------------------
	//アニメーション
	//--------------------------------
	public void SetNextPage ()
	{
		StartCoroutine(_SetNextPage());
	}

	IEnumerator _SetNextPage ()
	{
		// 初期化
		//*敵の画像アルファ値0.0f//Exベヒモス
		enemySprite.alpha = 0f;
		//*得た敵の画像ポジションが40px移動している。ExAnchorPos(敵の画像)+40px
		enemySprite.transform.localPosition = anchorPos_sp + new Vector3(40f,0f,0f);
		//*敵の画像テキストアルファ値0.0f//Ex悪魔殺し一覧
		enemyLabel.alpha = 0f;
		//*得た敵の画像テキストポジションが40px移動している。ExTxetAnchorPos(敵の画像テキスト)+40px
		enemyLabel.transform.localPosition = anchorPos_txt + new Vector3(40f,0f,0f);
		//最後のページを見た時"達成!"でアトラス化している。その見た目を隠すためにアルファ値0.0f
		completeLabel.alpha = 0;
		//クアエストコンプリート画像Zが160回転する
		completeLabel.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,160f));
		//サイズは0.8倍に変更する
		completeLabel.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		// The label starts 0.2 s in and the sprite 0.15 s later. Each takes 0.3 s, so the sequence
		// ends about 0.65 s after the start.
		yield return new WaitForSeconds(0.2f);
		//敵の画像テキストのアルファ値を指定時間で1にする
		TweenAlpha.Begin(enemyLabel.gameObject , 0.3f , 1f);
		//敵の画像テキストポジションを指定時間でWithAnchorPos(敵の画像テキストのポジション)に変更する
		TweenPosition.Begin(enemyLabel.gameObject , 0.3f , anchorPos_txt , false);

		//0.15f待ちます
		yield return new WaitForSeconds(0.15f);
		//敵の画像のアルファ値を指定時間で1にする
		TweenAlpha.Begin(enemySprite.gameObject , 0.3f , 1f);
		//敵の画像ポジションを指定時間でWithAnchorPos(敵の画像ポジション)に変更する
		TweenPosition.Begin( enemySprite.gameObject , 0.3f , anchorPos_sp , false );
	}
}
