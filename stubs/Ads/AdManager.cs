// Stand-in for the ad service (AdManager): there are no ads here, so it shows nothing, no video can
// play, and a caller waiting for a video is told on a later frame that none was shown (its cancel callback).
using System;
using System.Globalization;
using StubServices;

public class AdManager
{
	public enum BANNER_POS { TOP, BOTTOM }
	public enum INTERSTITIAL_TYPE { SCENE_CHANGE }

	static AdManager instance;
	public static AdManager Instance { get { return instance ?? (instance = new AdManager()); } }

	public void ShowBanner(BANNER_POS pos, bool show) { }
	public void ShowRectangle(BANNER_POS pos, bool show, bool refresh) { }
	public void ShowInterstitial(INTERSTITIAL_TYPE type) { }
	/// The native ad is drawn into the game's ad loading screen (Layout_LoadingAd): that screen comes up, with no ad in it.
	public void ShowNativeAd(bool show)
	{
		if (!show) return;
		(UnityEngine.Object.FindObjectOfType(UnityEngine.TypeFinder.Find("Layout_LoadingAd")) as UnityEngine.Component)?.SendMessage("Show");
	}
	public void RefreshNativeAd() { }
	public void ShowEnd() { }
	public void AvailableAd() { }
	public void NotAvailableAd() { }

	public bool IsCanPlayVideoAd() { return false; }

	public void PlayVideoAd(Action onComplete, Action onCancel) { NotShown(onCancel); }
	public void PlayVideoAd_OtherTake(Action onComplete, Action onCancel) { NotShown(onCancel); }

	public bool IsEnglishLanguage() { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "ja"; }

	static void NotShown(Action onCancel)
	{
		if (onCancel != null) Later.Run(onCancel);
	}
}
