/*
 * Plays the end-of-battle result screen for the colosseum and hands control back to the home
 * screen. Init resets the effects, frame, plus markers and boss-point rows. Then either Process
 * (normal and colosseum-event results) or ProcessEventBoss (boss event) runs a timed coroutine.
 * That coroutine stores the result on ColosseumBase, works out the gold reward, plays the win or
 * lose effect and animates the score rows. Both coroutines keep waitFlg true until their last
 * animation is queued, so OnClickReturn ignores the close button until then. OnClickReturn reports
 * the outcome through NiftyNetwork, and its callback fades to black and calls ReturnEnd, which
 * credits the gold, restores the BGM and returns home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;
/// <summary>
/// 　Steam闘技場のリザルト
/// </summary>
public class ColosseumResult:MonoBehaviour 
{
	/// <summary>
	/// Init shrinks the frame to zero scale, and the coroutines grow it back to full size once the
	/// result effect has moved up.
	/// </summary>
	[SerializeField]private GameObject Frame;

	[SerializeField]private GameObject WinEffect;
	[SerializeField]private GameObject LoseEffect;
	[SerializeField]private UILabel WinLabel;
	[SerializeField]private UILabel LoseLabel;
	[SerializeField]private UILabel PointLabel;
	[SerializeField]private UILabel RewardLabel;
	
	/// <summary>
	/// These plus markers are shown after the counts change and are pulsed to 1.5 scale and back.
	/// </summary>
	[SerializeField]private GameObject WinLabelPlus;
	[SerializeField]private GameObject LoseLabelPlus;
	[SerializeField]private UILabel PointLabelPlus;

	// 閉じるボタン //
	[SerializeField]private GameObject CloseBt;

    /// <summary>
    /// Holds the latest close-button alpha tween. The delayed callback started in the coroutines
    /// reassigns it.
    /// </summary>
    private TweenAlpha tw_alpha;

	// 通常のリザルト画面 //
	[SerializeField]private GameObject normalObject;
	// ボス襲来イベントのリザルト画面 //
	[SerializeField]private GameObject bossObject;
	// 結果について //
	private bool winFlg;
	// 変更前のボリューム //
	private float defaultBolume;
	//=====================================================================
	//ボス襲来イベント用の変数
	//=====================================================================
	// ダメージ用 //
	[SerializeField]private GameObject damageObject;
	// 体力用 //
	[SerializeField]private GameObject hpObject;
	// 撃破用 //
	[SerializeField]private GameObject killObject;
	// ポイント用 //
	[SerializeField]private GameObject pointObject;
	
	[SerializeField]private UILabel bossDamageLabel;
	[SerializeField]private UILabel bossHpLabel;
	[SerializeField]private UILabel bossKillLabel;
	[SerializeField]private UILabel bossPointLabel;

	/// <summary>
	/// These hold raw battle values that the battle sets before ProcessEventBoss runs.
	/// ProcessEventBoss then rewrites them in place into points, and Init sets them back to zero.
	/// </summary>
	public int damagePoint = 0;
	public int hpPoint = 0;
	public int killPoint = 0;

    /// <summary>
    /// Holds the last value passed by the count-up tween to UpdateScoreDisplay.
    /// </summary>
    private float dispEventPoint = 0.0f;
	
	/// <summary>
	/// Holds the sum of the three boss points. It is computed near the end of ProcessEventBoss and
	/// sent by OnClickReturn in BOSS mode.
	/// </summary>
	private int plusEventPoint = 0;	// 送られるポイント

	/// <summary>
	/// This starts true, so OnClickReturn does nothing until a result coroutine has reached its
	/// end.
	/// </summary>
	private bool waitFlg = true;
	
	/// <summary>
	/// Set by both coroutines, but only added to the saved gold in ReturnEnd, after the network
	/// callback and the fade.
	/// </summary>
	private int getGold = 0;		// もらえるG
	
	//=====================================================================
	// 初期化
	//=====================================================================
	public void Init()
	{
		// エフェクトと枠を見えなくする //		
		WinEffect.SetActive(false);
		LoseEffect.SetActive(false);
		Frame.SetActive(false);
	
		// +1を見えなくする //
		WinLabelPlus.SetActive(false);
		LoseLabelPlus.SetActive(false);
		PointLabelPlus.gameObject.SetActive(false);
		
		// エフェクトの位置を初期化しておく //
		WinEffect.transform.localPosition = new Vector3(0f,0f,0f);
		LoseEffect.transform.localPosition = new Vector3(0f,0f,0f);
		Frame.transform.localScale = new Vector3(0f,0f,0f);
		
		// 各イベントのリザルト画面を非表示にばにらし //
		normalObject.SetActive(false);
		bossObject.SetActive(false);
		
		// ボス襲来ライベントのポイント表示を非表示にばにらし //
		damageObject.SetActive(false);
		hpObject.SetActive(false);
		killObject.SetActive(false);
		pointObject.SetActive(false);
		
		// ポインハチを0にしておく //
		damagePoint 	= 0;
		hpPoint 		= 0;
		killPoint 		= 0;
	}
	//=====================================================================
	// リザルト開始
	//=====================================================================
	public void Process(bool _winFlg){StartCoroutine(_Process(_winFlg));}
	/// <summary>
	/// Timeline: wait 1 s, show the effect and play its sound, wait 2.3 s, raise the effect over
	/// 0.5 s, wait 0.3 s, show the frame and close button, wait 0.8 s, then bump the count.
	/// </summary>
	private IEnumerator _Process(bool _winFlg)
	{
		waitFlg = true;
		
		// 通常リザルトを表示し、ボスリザルトを非表示にばにらし //
		normalObject.SetActive(true);
		bossObject.SetActive(false);
	
		CommonLib.Singleton<ColosseumBase>.Instance.Battle.Fast.Normal();
		
		// BGMの音量を下げる //
		Singleton<AudioManager>.Instance.SetBgmVolumeTemporary(SystemSettingManager.VolumeBgm/4.0f);
		
		// The BGM was just lowered to a quarter of the setting (0.8 becomes 0.2). ReturnEnd
		// restores it with SetBgmVolume.
		winFlg = _winFlg;

		// もらえるGを計算する //
		if(winFlg)
		{
			// Win gold grows with player level: level 10 gives 1000 + 10 × 50 = 1500. A loss
			// always gives 200.
			getGold = 1000 + PlayerManager.BaseStatus.level * 50;
			RewardLabel.text = getGold + "獲得！";
            CommonLib.Singleton<ColosseumBase>.Instance.colosseumResult = ColosseumBase.Result.Win;
		}
		else
		{
			getGold = 200;
			RewardLabel.text = getGold + "獲得！";
            CommonLib.Singleton<ColosseumBase>.Instance.colosseumResult = ColosseumBase.Result.Lose;
        }

		// ポイントはバトル終了後に加算してラベルを更新するので後で描画の処理を行う
		if(Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.COLOSSEUM)
		{
			// In COLOSSEUM mode only the event point total is visible; every other mode shows the
			// win and loss counts instead.
			WinLabel.gameObject.SetActive(false);
			LoseLabel.gameObject.SetActive(false);
			PointLabel.gameObject.SetActive(true);
		}
		else
		{
			WinLabel.gameObject.SetActive(true);
			LoseLabel.gameObject.SetActive(true);
			PointLabel.gameObject.SetActive(false);
		}
		// All three labels are filled whichever are visible, using the saved values from before
		// this battle.
		WinLabel.text = SaveDataManager.ColosseumWinCnt + "勝";
		LoseLabel.text = SaveDataManager.ColosseumLoseCnt + "敗";
		PointLabel.text = SaveDataManager.ColosseumEvent5PointCnt.ToString() + "P";
		
		// 少しだけ待つ //
		yield return new WaitForSeconds(1.0f);
		
		// エフェクト再生 //
		if(winFlg)
		{
			WinEffect.SetActive(true);
			
			Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumWin);
		}
		else
		{
			LoseEffect.SetActive(true);
			
			Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumLose);
		}

		// ちびっと待つ //
		yield return new WaitForSeconds(2.3f);

		// アニメーションで上に移動させる //
		if(winFlg == true)
		{
			// The effect rises to local y 340 over 0.5 s, leaving room for the frame that appears
			// below it.
			iTween.MoveTo(WinEffect,iTween.Hash("y",340,"time",0.5f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
		}
		else
		{
			iTween.MoveTo(LoseEffect,iTween.Hash("y",340,"time",0.5f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
		}
		
		// またちびっと待つ //
		yield return new WaitForSeconds(0.3f);
		
		// ちょっとしてから ==================================

		// 枠を表示する //
		iTween.ScaleTo(Frame,iTween.Hash("x",1,"y",1,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		Frame.SetActive(true);
		
		// 閉じるボタンのアニメーションをする //
        tw_alpha = TweenAlpha.Begin(CloseBt, 0.0f, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () => {
            tw_alpha = TweenAlpha.Begin(CloseBt, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f);
        });

        // ちびっと待つ //
        yield return new WaitForSeconds(0.8f);
		
		// もろもろを増やす //
    	Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Touch);

        if(Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.COLOSSEUM)
        {
            // 光らせる //
            PointLabelPlus.gameObject.SetActive(true);
            // The label shows the saved total plus the event point for this result, so 120 saved
            // and a win shows 120 + EVENT_WIN_POINT. SaveDataManager is not written here.
            if(winFlg)
            {
                PointLabelPlus.text = "+" + NiftyNetwork.EVENT_WIN_POINT;
				PointLabel.text = (SaveDataManager.ColosseumEvent5PointCnt + NiftyNetwork.EVENT_WIN_POINT).ToString() + "P";
			}
			else
			{
                PointLabelPlus.text = "+" + NiftyNetwork.EVENT_LOSE_POINT;
				PointLabel.text = (SaveDataManager.ColosseumEvent5PointCnt + NiftyNetwork.EVENT_LOSE_POINT).ToString() + "P";
            }
			iTween.ScaleTo(PointLabelPlus.gameObject,iTween.Hash("x",1.5f,"y",1.5f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
			
			// ちびっと待つ //
			yield return new WaitForSeconds(0.2f);
		
			// もとに戻す //
			iTween.ScaleTo(PointLabelPlus.gameObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
        }
        // 勝利 //
        else if(winFlg)
		{
			// 光らせる //
			WinLabelPlus.SetActive(true);
			// This shows the next win count, but the saved win count itself is left unchanged.
			WinLabel.text = (SaveDataManager.ColosseumWinCnt + 1) + "勝";
			iTween.ScaleTo(WinLabelPlus,iTween.Hash("x",1.5f,"y",1.5f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
			
			// ちびっと待つ //
			yield return new WaitForSeconds(0.2f);
		
			// もとに戻す //
			iTween.ScaleTo(WinLabelPlus,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
		}
		else
		{
			// 光らせる //
			LoseLabelPlus.SetActive(true);
			LoseLabel.text = (SaveDataManager.ColosseumLoseCnt + 1) + "敗";
			iTween.ScaleTo(LoseLabelPlus,iTween.Hash("x",1.5f,"y",1.5f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
			
			// ちびっと待つ //
			yield return new WaitForSeconds(0.2f);
		
			// もとに戻す //
			iTween.ScaleTo(LoseLabelPlus,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
		}

		// Cleared only after the last pulse has started, so the close button works once the
		// updated count is on screen.
		waitFlg = false;
	}

	//=====================================================================
	// イベントボス用のリザルト開始
	//=====================================================================
	public void ProcessEventBoss(bool _winFlg){StartCoroutine(_ProcessEventBoss(_winFlg));}
	/// <summary>
	/// This is the boss variant. It turns raw damage and remaining HP into points, adds kill points
	/// and raises the boss level on a BOSS-mode win. It then plays the same effect timeline,
	/// reveals each point row and counts up the total.
	/// </summary>
	private IEnumerator _ProcessEventBoss(bool _winFlg)
	{
		waitFlg = true;
		
		// 通常リザルトを非表示、ボスリザルトを表示 //
		normalObject.SetActive(false);
		bossObject.SetActive(true);
	
		CommonLib.Singleton<ColosseumBase>.Instance.Battle.Fast.Normal();
		
		// BGMの音量を下げる //
		Singleton<AudioManager>.Instance.SetBgmVolumeTemporary(SystemSettingManager.VolumeBgm/4.0f);
		
		winFlg = _winFlg;

		// Damage becomes damage² / 1000, rounded up: 500 gives 250000 × 0.001 = 250, and 20 gives
		// 0.4, which rounds up to 1.
		float work = damagePoint;
		work *= work*0.001f;
		damagePoint = Mathf.CeilToInt(work);
		if(damagePoint == 0 && work > 0)damagePoint = 1;
		
		// Zero or negative HP gives no HP points. Otherwise the same squaring applies, so 100
		// gives 10.
		if(hpPoint <= 0)
		{
			hpPoint = 0;
		}
		else
		{
			work = hpPoint;
			work *= work*0.001f;
			hpPoint = Mathf.CeilToInt(work);
		}

		if(winFlg)
		{
			// Kill points are twice the stored boss level (1 if unset). The level is read before
			// the increment below, so a win at level 3 gives 6.
			killPoint = 2 * PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL,1);
		}
		else
		{
			killPoint = 0;
		}

		// もらえるGを計算する //
		if(winFlg)
		{
			getGold = 1000 + PlayerManager.BaseStatus.level * 50;
			RewardLabel.text = getGold + "獲得！";
            CommonLib.Singleton<ColosseumBase>.Instance.colosseumResult = ColosseumBase.Result.Win;
		}
		else
		{
			getGold = 200;
			RewardLabel.text = getGold + "獲得！";
           CommonLib.Singleton<ColosseumBase>.Instance.colosseumResult = ColosseumBase.Result.Lose;
        }
						 
		// ボスを討伐したならばボスの階層を+1する
		if(CommonLib.Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS && winFlg == true)
		{
			// The boss level is capped at 999 and kept in PlayerPrefs, so the next win's kill
			// points use the raised level.
			int bossLevel = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL,1);
			bossLevel++;
			if(bossLevel > 999){bossLevel = 999;}
			PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL,bossLevel);
		}
		
		// 少しだけ待つ //
		yield return new WaitForSeconds(1.0f);
		
		// エフェクト再生 //
		if(winFlg)
		{
			WinEffect.SetActive(true);
			
			Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumWin);
		}
		else
		{
			LoseEffect.SetActive(true);
			
			Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumLose);
		}
		
		// ちびっと待つ //
		yield return new WaitForSeconds(2.3f);

		// アニメーションで上に移動させる //
		if(winFlg == true)
		{
			iTween.MoveTo(WinEffect,iTween.Hash("y",340,"time",0.5f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
		}
		else
		{
			iTween.MoveTo(LoseEffect,iTween.Hash("y",340,"time",0.5f,"islocal",true,"EaseType",iTween.EaseType.easeOutQuad));
		}
		
		// またちびっと待つ //
		yield return new WaitForSeconds(0.3f);
		
		// ちょっとしてから ==================================
		
		// 枠を表示する //
		iTween.ScaleTo(Frame,iTween.Hash("x",1,"y",1,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.linear));
		Frame.SetActive(true);
		
		// 閉じるボタンのアニメーションをする //
        tw_alpha = TweenAlpha.Begin(CloseBt, 0.0f, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () => {
            tw_alpha = TweenAlpha.Begin(CloseBt, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f);
        });

        // 最大値上限を設ける //
		if(damagePoint > 1000)damagePoint = 1000;
		if(hpPoint > 1000)hpPoint = 1000;
		if(killPoint > 1000)killPoint = 1000;
						
		// ちびっと待つ //
		yield return new WaitForSeconds(0.8f);
		
		// もろもろを増やす //
    	Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Touch);
		
		// ダメージ //
		damageObject.SetActive(true);
		damageObject.transform.localScale = new Vector3(1.5f,1.5f,1f);
		iTween.ScaleTo(damageObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
		bossDamageLabel.text = "+" + damagePoint;
		
		// ちびっと待つ //
		yield return new WaitForSeconds(0.3f);
		
		// The HP and kill rows appear only when non-zero, and their 0.3 s waits are skipped with
		// them. The damage row and the total row are always shown.
		if(hpPoint > 0)
		{
			// 体力 //
			hpObject.SetActive(true);
			hpObject.transform.localScale = new Vector3(1.5f,1.5f,1f);
			iTween.ScaleTo(hpObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
			bossHpLabel.text = "+" + hpPoint;
			
			// ちびっと待つ //
			yield return new WaitForSeconds(0.3f);
		}
		
		if(killPoint > 0)
		{
			// 撃破 //
			killObject.SetActive(true);
			killObject.transform.localScale = new Vector3(1.5f,1.5f,1f);
			iTween.ScaleTo(killObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
			bossKillLabel.text = "+" + killPoint;
			
			// ちびっと待つ //
			yield return new WaitForSeconds(0.3f);
		}
		
		// 合計 //
		pointObject.SetActive(true);
		pointObject.transform.localScale = new Vector3(1.5f,1.5f,1f);
		iTween.ScaleTo(pointObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"islocal",true,"EaseType",iTween.EaseType.easeInQuad));
		// The total row first shows the saved point count. The tween below then counts it up.
		bossPointLabel.text = string.Empty + SaveDataManager.ColosseumEvent5PointCnt;
		
		// ちびっと待つ //
		yield return new WaitForSeconds(0.8f);
		
		// ボスに送ったポインは1回にまとめて送っているので、ここで取得して計算しておく
		plusEventPoint = damagePoint + hpPoint + killPoint;
		
		// ValueTo tweens from the saved total to saved + plusEventPoint over 1 s. On each update
		// iTween calls UpdateScoreDisplay by name on this GameObject, so that method's name must
		// stay as it is.
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",SaveDataManager.ColosseumEvent5PointCnt,
				"to",SaveDataManager.ColosseumEvent5PointCnt + plusEventPoint,
				"time",1.0f,
				"onUpdate","UpdateScoreDisplay",
				"EaseType",iTween.EaseType.linear
			)
		);
		
		// Cleared right after the count-up starts, so the player may close the screen while it is
		// still counting.
		waitFlg = false;
	}

	//=====================================================================
	// イベントボス用にスコアの値を変更
	//=====================================================================
	void UpdateScoreDisplay(float newPoint)
	{
		dispEventPoint = newPoint;
		// The cast truncates, so 120.9 is shown as 120.
		bossPointLabel.text = string.Empty + (int)dispEventPoint;
	}

	//=====================================================================
	// リザルト画面終了
	//=====================================================================
	public void OnClickReturn()
	{
		// Ignores clicks while a result coroutine is still running.
		if(waitFlg)return;
		
		CommonLib.Singleton<ColosseumBase>.Instance.Battle.Fast.Normal();
		
        // In BOSS mode the summed points go out through CallEventSendBossPoint; every other mode
        // sends winFlg and the rival's userId through CallColosseumWinLose. Both callbacks stop
        // the BGM, fade to black over 0.3 s and then call ReturnEnd.
        CommonLib.Singleton<ColosseumBase>.Instance.Battle.UI.EndMove();
        
		// 通信復帰 //
		if(Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			// 結果と今回得たポイントを送る
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData(
				(NiftyNetwork.ReturnData _data) =>
				{
					CommonLib.Singleton<ColosseumBase>.Instance.Battle.Fast.Normal();

					// 負けた場合は失敗数を増やす
					if(!winFlg)
					{
						// 失敗数を増やす
						int failedCount = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LOSE,0);
						// The loss count in PlayerPrefs grows only on BOSS losses. Wins raise the
						// defeated count instead.
						failedCount++;
						PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LOSE,failedCount);
					}
					else // 勝っても失敗数は増やさないが、ロードは行うのでそれに伴う処理
					{
						// 倒した数を増やす
						int defeatedCount = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_WIN,0);
						defeatedCount++;
						PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_WIN,defeatedCount);
					}
					
					CommonLib.Singleton<AudioManager>.Instance.StopBgm(false);
					
					ScreenManager.FadeIn(0.3f,ScreenManager.FadeColor.Black);
					// ReturnEnd runs only after the fade to black finishes, so the screen change
					// happens behind it.
					ScreenManager.WaitFadeAfterExec(() =>
					{
						ReturnEnd();
					});
				}
			)).CallEventSendBossPoint(plusEventPoint);
		}
		else
		{
			CommonLib.Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData(
				(NiftyNetwork.ReturnData _data) =>
				{
					// In this branch no PlayerPrefs counters change; the win or loss is passed in
					// the call itself.
					CommonLib.Singleton<ColosseumBase>.Instance.Battle.Fast.Normal();
					
					CommonLib.Singleton<AudioManager>.Instance.StopBgm(false);
					
					ScreenManager.FadeIn(0.3f,ScreenManager.FadeColor.Black);
					ScreenManager.WaitFadeAfterExec(() =>
					{
						ReturnEnd();
					});
				}
			)).CallColosseumWinLose(winFlg,Singleton<ColosseumBase>.Instance.Battle.RivalData.userId);
    	}
	}

	//=====================================================================
	// 終了処理
	//=====================================================================
	public void ReturnEnd()
	{
		// もらったG処理 //
		SaveDataManager.Gold = SaveDataManager.Gold + getGold;

		// ホームのBGMを再生する //
		Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Home , true);

		// ホームに戻る //
		Scene_Home.SetRoot(Scene_Home.Root.Home);
		// By this point getGold has been added to the saved gold and the home BGM has started. The
		// route is set to Home before OnClickHome switches screens.
		Singleton<Scene_Home>.Instance.OnClickHome();

		// This undoes the 0.3 s black fade started in OnClickReturn's callback.
		ScreenManager.FadeOut(0.3f,ScreenManager.FadeColor.Black);
		
		// 浮く動きを止める //
		if(Singleton<ColosseumBase>.Instance.Battle.MyData.team == 5)
		{
            // On team-5 characters, only the iTween named "move" is stopped; any other tweens on
            // them keep running.
            iTween.Stop(Singleton<ColosseumBase>.Instance.Battle.Anime.My.Chara.gameObject , "move");
		}
		if(Singleton<ColosseumBase>.Instance.Battle.RivalData.team == 5)
		{
            iTween.Stop(Singleton<ColosseumBase>.Instance.Battle.Anime.Rival.Chara.gameObject , "move");
		}

		// Both characters go back to the Normal animation. After that, the BGM volume lowered by
		// the coroutines is restored.
		Singleton<ColosseumBase>.Instance.Battle.Anime.My.Animation(ColosseumPlayerAnime.AnimeKind.Normal);
		Singleton<ColosseumBase>.Instance.Battle.Anime.Rival.Animation(ColosseumPlayerAnime.AnimeKind.Normal);

		// BGMの音量を元に戻す //
		Singleton<AudioManager>.Instance.SetBgmVolume();
	}
}
