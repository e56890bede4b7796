/*
 * Debug test panel whose public Click methods are wired to buttons and forward to the
 * NiftyNetwork, DialogManager and AdManager singletons. Update runs a once-per-second stamina
 * tick: it asks NiftyNetwork for a heal amount, adds it to the stamina count kept in PlayerPrefs,
 * clamps it and reports back, then refreshes two labels every frame. Most server requests go
 * through DialogManager.StartConnect with CallBackData as the result handler and pass fixed test
 * object ids.
 */
using UnityEngine;

public class NetworkTest : MonoBehaviour
{
    [SerializeField]
    private int    PRESENT_NUM     = 0;             // プレゼント個数
    [SerializeField]		
    private string PRESENT_TARGET  = string.Empty; // プレゼントを受け取る相手
    [SerializeField]
    private string AAAAAAA = "空白";
    [SerializeField]		
    private string BBBBBBB = "空白";
    [SerializeField]
    private string PRESENT_CODE    = string.Empty; // プレゼントコード
    [SerializeField]
    private string PRESENT_DATE    = string.Empty; // プレゼント期間
    [SerializeField]
    private string PRESENT_MESSAGE = string.Empty; // プレゼントメッセージ
    [SerializeField]
    private DialogWebView.Type webViewType = DialogWebView.Type.Help;

	/// <summary>
	/// Seconds accumulated since the last stamina tick; Update resets it to zero after each tick,
	/// so time past one second is dropped rather than carried over.
	/// </summary>
	private float intervalTime = 0.0f;
	/// <summary>
	/// PlayerPrefs key holding the local stamina count; Update, ClickStaminaMinus and StaminaPlus
	/// all read or write this same key.
	/// </summary>
	private string DEFINE_STAMINA = "DEFINE_STAMINA_TEST3";
	/// <summary>
	/// Upper bound for the stored stamina; StaminaPlus clamps to it and Update compares against it
	/// to choose the flag passed to StaminaHealed.
	/// </summary>
	private int STAMINA_MAX = 100;

	#region テスト関数
	void Start()
	{
	}

	void Update()
	{
		this.intervalTime += Time.deltaTime;
		// With a 0.4 s frame time the check passes on the third frame (1.2 s), and the timer then
		// restarts from zero.
		if(this.intervalTime >= 1.0f)
		{
			int stamina = CommonLib.Singleton<NiftyNetwork>.Instance.StaminaHeal();
			// A non-positive amount means nothing to apply, so neither the stored value nor
			// StaminaHealed is touched on that tick.
			if(stamina > 0)
			{
				Debug.Log("aasasas");
				StaminaPlus(stamina);

				// スタミナが規定値であるか
				int valuePlayer = UnityEngine.PlayerPrefs.GetInt(this.DEFINE_STAMINA);
				// Read back after StaminaPlus has clamped: a stored 95 with a heal of 10 becomes
				// 100 and StaminaHealed gets true, while 80 with 10 becomes 90 and gets false.
				if(valuePlayer >= this.STAMINA_MAX)
				{
					CommonLib.Singleton<NiftyNetwork>.Instance.StaminaHealed(stamina, true);
				}
				else
				{
					CommonLib.Singleton<NiftyNetwork>.Instance.StaminaHealed(stamina, false);
				}

			}
			this.intervalTime = 0.0f;
		}

		// Refreshed every frame, outside the one-second tick, so both labels must be assigned in
		// the inspector for Update to run through.
		this.staminaText.text = "x" + UnityEngine.PlayerPrefs.GetInt(this.DEFINE_STAMINA);

		this.clockText.text = CommonLib.Singleton<NiftyNetwork>.Instance.StaminaWaitingTime();

	}

	public void ClickStartStamina()
	{
		CommonLib.Singleton<NiftyNetwork>.Instance.CallDebugStaminaStart();
	}

	/// <summary>
	/// Keeps the stored count from going below zero, but StaminaDown is still called on
	/// NiftyNetwork when the count is already zero.
	/// </summary>
	public void ClickStaminaMinus()
	{
		int value = UnityEngine.PlayerPrefs.GetInt(this.DEFINE_STAMINA);
		if(value > 0)
		{
			UnityEngine.PlayerPrefs.SetInt(this.DEFINE_STAMINA, value-1);
		}

		CommonLib.Singleton<NiftyNetwork>.Instance.StaminaDown();
	}

	/// <summary>
	/// Adds heal to the stored stamina and caps the sum at STAMINA_MAX before writing it back; 98
	/// plus 5 is stored as 100.
	/// </summary>
	private void StaminaPlus(int heal)
	{
		// スタミナ取得
		int valuePlayer = UnityEngine.PlayerPrefs.GetInt(this.DEFINE_STAMINA);
		valuePlayer = valuePlayer + heal;
		// スタミナがあふれるかチェック
		if(valuePlayer > this.STAMINA_MAX)
		{
			valuePlayer = this.STAMINA_MAX;
		}
		UnityEngine.PlayerPrefs.SetInt(this.DEFINE_STAMINA, valuePlayer);
	}

    [SerializeField]
    private UILabel staminaText;
    [SerializeField]
    private UILabel clockText;
	[SerializeField]
	public UILabel logText;
    #endregion

    #region プレイヤーデータ削除ボタンが押された
    public void ClickDeleteAll()
    {
        // Removes every PlayerPrefs key, including the stamina count, which then reads as zero on
        // the next Update.
        UnityEngine.PlayerPrefs.DeleteAll();
        Debug.Log("--- DeleteAll ---");
    }
    #endregion

    #region 広告：バナーボタンが押された
    public void ClickBanner()
    {
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
    }
    #endregion

    #region 広告：インステーシャルボタンが押された
    public void ClickInterstitial()
    {
        AdManager.Instance.ShowInterstitial(AdManager.INTERSTITIAL_TYPE.SCENE_CHANGE);
    }
    #endregion

    #region 広告：レクタングルが押された
    public void ClickRectangle()
    {
        AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.BOTTOM, true, false);
    }
    #endregion

    #region WEB VIWE
    public void ClickWebView()
    {
        CommonLib.Singleton<DialogManager>.Instance.OpenWebView(this.webViewType);
    }
    #endregion

    #region サインアップが押された 
    public void ClickSignUp()
    {
    }
    #endregion

    #region ログインが押された
    public void ClickLogin()
    {
    }
    #endregion

    #region オレの固有識別子更新が押された
    public void ClickUpdateUserData()
    {
    }
    #endregion

    #region パーティ検索が押された IDぶちこんで結果を返す
    public void ClickFindParty()
    {
    }
    #endregion

    #region フレンド申請が押された(相手にリクエストを送る)
    public void ClickFriendRequestSend()
    {
        // Opens a connection with CallBackData as the result handler and sends the request for a
        // fixed test object id; the other request buttons below follow the same pattern.
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallFriendRequest("TEST_USER_OBJECT_ID");
    }

	public void ClickGreet()
	{
		CommonLib.Singleton<DialogManager>.Instance.StartConnect(CallBackData).CallGreet("TEST_USER_OBJECT_ID");
	}
    #endregion

    #region フレンド申請が押された(受け入れる)
    public void ClickFriendRequestAccept()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallFriendAccept("TEST_USER_OBJECT_ID");
    }
    #endregion

    #region フレンド申請が押された(拒否る)
    public void ClickFriendRequestRefuse()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallFriendRefuse("TEST_USER_OBJECT_ID");
    }
    #endregion

    #region フレンド申請が押された(キャンセル)
    public void ClickFriendRequestCancel()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallFriendRequestCancel("TEST_USER_OBJECT_ID");
    }
    #endregion

    #region フレンド削除が押された
    public void ClickFriendCancel()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallFriendCancel("TEST_USER_OBJECT_ID");
    }
    #endregion

    #region フレンドリスト取得が押された
    public void ClickFriendGetList()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallFriendGetList();
    }
    #endregion

    #region ご一緒する申請が押された
    public void ClickTogetherSend()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallTogether("TEST_PARTNER_OBJECT_ID", false);
    }
    #endregion

    #region 対戦で勝敗を申請した
    public void ClickColosseumWinLose()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallColosseumWinLose(false, "TEST_USER_OBJECT_ID");
    }
    #endregion

    #region 対戦データを申請した
    public void ClickColosseumData()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallColosseumuData("colosseum");
    }
    #endregion

    #region オーブ取得
    public void ClickGetOrb()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallGetOrb();        
    }
    #endregion

    #region ダミーリクエスト
    public void ClickDummy()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallDummy(1);
    }
    #endregion

    #region プレゼント一覧取得
    public void ClickPresentGetList()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallPresentGetList();
    }
    #endregion

    #region イベント一覧取得
    public void ClickEventGetList()
    {
        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallEventGetData(CommonLib.Singleton<NiftyNetwork>.Instance.debugEventTeam);
    }
    #endregion

    #region プレゼントボタン
    public void ClickSetPresent()
    {
        // The inspector values are written onto the NiftyNetwork singleton first, so they are in
        // place there before CallSetPresent starts the request.
        CommonLib.Singleton<NiftyNetwork>.Instance.PRESENT_DATE = this.PRESENT_DATE;
        CommonLib.Singleton<NiftyNetwork>.Instance.PRESENT_CODE = this.PRESENT_CODE;
        CommonLib.Singleton<NiftyNetwork>.Instance.PRESENT_NUM = this.PRESENT_NUM;
        CommonLib.Singleton<NiftyNetwork>.Instance.PRESENT_TARGET = this.PRESENT_TARGET;
        CommonLib.Singleton<NiftyNetwork>.Instance.PRESENT_MESSAGE = this.PRESENT_MESSAGE;

        CommonLib.Singleton<DialogManager>.Instance.StartConnect(this.CallBackData).CallSetPresent();
    }
    #endregion

    #region コールバック
    /// <summary>
    /// Shared result handler for every StartConnect call here; it only logs a failure and does
    /// nothing on success.
    /// </summary>
    private void CallBackData(NiftyNetwork.ReturnData value)
    {
        if (value.success == false)
        {
            Debug.Log("失敗");
            return;
        }
    }
    #endregion
}
