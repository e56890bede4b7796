/*
 * Shows the game-over dialog and handles its three choices. Open plays the game-over sound, pauses
 * the music, fades in a backdrop, drops the dialog in from y = 1700 and then fades in the buttons.
 * The ad button fades in only while SaveDataManager.IsQuestRetryAds is set. Retrying with orbs
 * spends RETRY_ORB after a server call, retrying by ad clears the ad flag, and retiring records a
 * failure and returns to the home screen.
 */
using UnityEngine;
using CommonLib;

public class Layout_GameOver : MonoBehaviour
{
	public GameObject root_dialog;

	public UIWidget widget_retry;
	public UIWidget widget_giveup;
	public UIWidget widget_ads;
	public UILabel label_orb;

	public UISprite sp_fade;
	public UISprite sp_frame_retry;
	public UILabel label_retry;
	public BoxCollider col_retry;

	private readonly float out_y = 1700f;
	/// <summary>
	/// This has no initializer and is not set in this class, so it stays 0 and the dialog lands at
	/// y = 0.
	/// </summary>
	private readonly float in_y;

	private const int RETRY_ORB = 100;

	public void Open()
	{
		CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Gameover);
		CommonLib.Singleton<AudioManager>.Instance.PauseBgm();

		sp_fade.alpha = 0.01f;
		TweenAlpha tw_alpha = TweenAlpha.Begin(sp_fade.gameObject,WindowDefine.COMMON_DIALOG_SPPED*3,WindowDefine.COMMON_OPEN_FADE_ALPHA);
		tw_alpha.ignoreTimeScale = false;

		root_dialog.transform.SetLocalPositionY(out_y);

		// In units of COMMON_DIALOG_SPPED, the backdrop fade lasts 3, and the slide starts at 5
		// and lasts 5. The buttons start fading in at 10, once the slide has ended.
		TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED*5f,() => {
			TweenPosition tw_position = TweenPosition.Begin(root_dialog,WindowDefine.COMMON_DIALOG_SPPED*5,new Vector3(0f,in_y,0f));
			tw_position.ignoreTimeScale = false;

			tw_position.method = UITweener.Method.BounceIn;//色々試して合ったのがBounce

			// The buttons are hidden when the slide starts so they appear only after the dialog
			// has landed.
			widget_retry.alpha = 0f;
			widget_giveup.alpha = 0f;
			widget_ads.alpha = 0f;

			TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED*5f,() => {
				TweenAlpha tw_alpha_retry = TweenAlpha.Begin(widget_retry.gameObject,WindowDefine.COMMON_DIALOG_SPPED,1f);
				tw_alpha_retry.ignoreTimeScale = false;
				TweenAlpha tw_alpha_giveup = TweenAlpha.Begin(widget_giveup.gameObject,WindowDefine.COMMON_DIALOG_SPPED,1f);
				tw_alpha_giveup.ignoreTimeScale = false;
				if(SaveDataManager.IsQuestRetryAds){
					TweenAlpha tw_alpha_ads = TweenAlpha.Begin(widget_ads.gameObject,WindowDefine.COMMON_DIALOG_SPPED,1f);
					tw_alpha_ads.ignoreTimeScale = false;
				}
			});
		});

		// This runs at once, before the delayed tweens, so the retry button's state is already set
		// when it appears. With fewer than 100 orbs it is grayed out and its collider is disabled,
		// so it can't be pressed.
		label_orb.text = SaveDataManager.Orb.ToString();
		if(SaveDataManager.Orb < RETRY_ORB){
			sp_frame_retry.color = Color.gray;
			label_retry.color = Color.gray;
			col_retry.enabled = false;
		}
		else{
			sp_frame_retry.color = Color.white;
			label_retry.color = Color.white;
			col_retry.enabled = true;
		}
	}

	public void OnClickWatchAdsRetry()
	{
		ScreenManager.TouchBlock(true);
		// Touch stays blocked until one of the two callbacks runs. Both unblock it, but only the
		// first one restarts the quest.
		AdManager.Instance.PlayVideoAd(() => {

			SaveDataManager.IsQuestRetryAds = false;
			CommonLib.Singleton<AudioManager>.Instance.StopSe(0);
			CommonLib.Singleton<AudioManager>.Instance.ResumeBgm();
			AchievementManager.AddAchievementData(AchievementManager.Type.Retry,1);
			MainGameManager.CameraFilterMono = false;
			CommonLib.Singleton<MainGameManager>.Instance.SetRetry();
			ScreenManager.TouchBlock(false);
		},() => {
			ScreenManager.TouchBlock(false);
		});
	}

	public void OnClickRetry()
	{
		// The server is sent the reduced orb count. The local count drops only after the call
		// succeeds, and a failed call loads the title scene instead.
		CommonLib.Singleton<DialogManager>.Instance.StartConnect((_data) => {
			if(!_data.success){
				CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
				return;
			}

			SaveDataManager.Orb -= RETRY_ORB;

			CommonLib.Singleton<AudioManager>.Instance.StopSe(0);
			CommonLib.Singleton<AudioManager>.Instance.ResumeBgm();
			AchievementManager.AddAchievementData(AchievementManager.Type.Retry,1);
			MainGameManager.CameraFilterMono = false;
			CommonLib.Singleton<MainGameManager>.Instance.SetRetry();
		}).CallSetOrb(SaveDataManager.Orb-RETRY_ORB);
	}

	public void OnClickRetire()
	{
		// These two calls run at once. Setting the result, switching the music and moving to the
		// home screen wait until the black fade-in has finished.
		CommonLib.Singleton<MainGameManager>.Instance.DungeonQuit();
		CommonLib.Singleton<AudioManager>.Instance.StopSe(0);
		ScreenManager.FadeIn(0.3f,ScreenManager.FadeColor.Black);
		ScreenManager.WaitFadeAfterExec(() => {
			MainGameManager.QuestResult = MainGameManager.Result.Failure;
			MainGameManager.CameraFilterMono = false;
			CommonLib.Singleton<AudioManager>.Instance.StopBgm(false);
			CommonLib.Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Home,true);
			Scene_Home.SetRoot(Scene_Home.Root.Home);
			CommonLib.Singleton<Scene_Home>.Instance.OnClickHome();
			ScreenManager.FadeOut(0.3f,ScreenManager.FadeColor.Black);
		});
	}
}
