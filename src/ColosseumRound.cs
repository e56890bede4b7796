/*
 * Shows the round banner and then lets the battle continue. Init hides the frame and label.
 * Process runs a coroutine that opens the frame, slides the label across and plays the round
 * sound. After about 1.5 s it hides both again and calls RoundProcess(false) on the battle.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
///  Steam闘技場のラウンド表示
/// </summary>
public class ColosseumRound : MonoBehaviour
{
	[SerializeField] private GameObject Frame;
	[SerializeField] private UILabel Label;
	//=====================================================================
	// 初期化
	//=====================================================================
	public void Init()
	{
		//  表示しない //
		Frame.SetActive(false);
		Label.gameObject.SetActive(false);
	}
	//=====================================================================
	// 演出開始
	//=====================================================================
	public void Process() {
		StartCoroutine (_Process ());
    }
    private IEnumerator _Process()
    {
	
		// テキストの更新　画面外に配置//
		Label.text = "ラウンド" + (CommonLib.Singleton<ColosseumBase>.Instance.Battle.round+1);
		
		// The round count is zero-based, so round 0 shows "ラウンド1". The frame starts flat and the
		// label starts off-screen at x 1000, ready for the tweens below.
		Frame.transform.localScale = new Vector3(1f,0f,1f);
		Label.transform.localPosition = new Vector3(1000,Label.transform.localPosition.y,Label.transform.localPosition.z);

		 // 表示 //
		Frame.SetActive(true);
		Label.gameObject.SetActive(true);
		
		// 平たい板をのばす //
		iTween.ScaleTo(Frame,iTween.Hash("y",1,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));

		// テキストを飛ばす //
		iTween.ScaleTo(Label.gameObject,iTween.Hash("y",1,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		// The label slides in to x 60 over 0.3 s, then drifts to -60 over 1 s, then exits to
		// -1000.
		iTween.MoveTo(Label.gameObject,iTween.Hash("x",60,"time",0.3f,"islocal",true,"EaseType",iTween.EaseType.linear));

		// ちびっと待つ //
		yield return new WaitForSeconds (0.3f);

		// 音を再生する //
    	CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumRound);
		
		// テキストを飛ばす //
		iTween.MoveTo(Label.gameObject,iTween.Hash("x",-60,"time",1f,"islocal",true,"EaseType",iTween.EaseType.linear));
		
		// ちびっと待つ //
		yield return new WaitForSeconds (1.0f);
  		
		// //////////////////// 終了処理 //
		
		// 平たい板を縮める //
		iTween.ScaleTo(Frame,iTween.Hash("y",0,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));

		// テキストを縮める //
		iTween.ScaleTo(Label.gameObject,iTween.Hash("y",0,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		// This leaves the label at y scale 0, and the next run's ScaleTo grows it back.
		iTween.MoveTo(Label.gameObject,iTween.Hash("x",-1000,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		
		// ちびっと待つ //
		yield return new WaitForSeconds (0.2f);
		
		// 非表示 //
		Frame.SetActive(false);
		// RoundProcess is called only after both are hidden, so the battle resumes once the banner
		// is gone.
		Label.gameObject.SetActive(false);

		// バトル本体に通知 //
		CommonLib.Singleton<ColosseumBase>.Instance.Battle.RoundProcess(false);
    }
}
