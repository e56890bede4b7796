using System.Collections;
using UnityEngine;

/// <summary>
///  Steam闘技場の開始演出
/// </summary>
public class ColosseumStart : MonoBehaviour
{
	/// <summary>
	/// Opening of a colosseum battle: both name plates and boards slide in, a "FIGHT" banner
	/// grows and closes, and the battle is told to start its first round.
	/// </summary>
	[SerializeField] private GameObject Frame;
	[SerializeField] private UILabel Label;

	private readonly float ENTRY_WAIT = 1.0f;	// 盤面とネームプレートの登場待ち
	private readonly float SHOW_WAIT = 1.0f;	// 開始表示の時間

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
		ColosseumBattle battle = CommonLib.Singleton<ColosseumBase>.Instance.Battle;

		// ネームプレートと盤面を登場させる //
		battle.UI.InitMove();
		battle.Table.InitMove();

		yield return new WaitForSeconds (ENTRY_WAIT);

		// 平たい板と文字を用意 //
		Label.text = "FIGHT";
		Frame.transform.localScale = new Vector3(1f,0f,1f);
		Label.transform.localScale = Vector3.zero;

		// 表示 //
		Frame.SetActive(true);
		Label.gameObject.SetActive(true);

		// 平たい板をのばす //
		iTween.ScaleTo(Frame,iTween.Hash("y",1,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		// 文字を出す //
		iTween.ScaleTo(Label.gameObject,iTween.Hash("x",1,"y",1,"time",0.3f,"islocal",true,"EaseType",iTween.EaseType.easeOutBack));

		// 音を再生する //
		CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumFight);

		yield return new WaitForSeconds (SHOW_WAIT);

		// //////////////////// 終了処理 //

		// 平たい板と文字を縮める //
		iTween.ScaleTo(Frame,iTween.Hash("y",0,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		iTween.ScaleTo(Label.gameObject,iTween.Hash("x",0,"y",0,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));

		yield return new WaitForSeconds (0.2f);

		// 非表示 //
		Frame.SetActive(false);
		Label.gameObject.SetActive(false);

		// バトル本体に通知 //
		battle.StartProcess(false);
	}
}
