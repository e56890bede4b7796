/*
 * Hosts five UniWebView instances, one per Type, indexed by the enum value. OnClickOpen loads the
 * page unless it already loaded successfully, then polls Open every second. The poll shows the
 * view once the load-complete handler has marked it loaded, or closes the dialog after more than
 * ten checks. loadFlg is set while a load is in flight and cleared one second after completion;
 * while it is set, OnClickOpen, OnClickClose and DoBack do nothing.
 */
using UnityEngine;
using System.Collections;
using CommonLib;
using System.Collections.Generic;

public class DialogWebView : DialogBase
{
    public UniWebView webViewTest;

    [SerializeField]
    private UniWebView[] webViewList;
    /// <summary>
    /// Per-view success flags, allocated in DoInit; a true entry makes later opens skip Load, while
    /// false makes the next open load again.
    /// </summary>
    private bool[] loadFlgList;

    public enum Type
    {
        Info = 0,
        Help = 1,
        Agreement = 2,
        Gacha = 3,
        DungeonEvent = 4,
    }

    private Type openType;
    private bool initFlg = false;

    private bool loadFlg = false;

    /// <summary>
    /// Counts Open polls for the current opening; OnClickOpen resets it to 0.
    /// </summary>
    private int openCheckCount = 0;

    /// <summary>
    /// Allocates the flags on the first call only; DoInit must run before OnClickOpen, which
    /// indexes loadFlgList.
    /// </summary>
    public override void DoInit()
    {
        if (!initFlg)
        {
            initFlg = true;

            loadFlgList = new bool[webViewList.Length];

            
            for (int i = 0; i < loadFlgList.Length; i++)
                loadFlgList[i] = false;

        }
    }

    /// <summary>
    /// Margins are authored for a 1080x1920 reference and scaled by Screen.height / 1920; on a
    /// 2160-pixel-high screen the factor is 1.125, so 99.6 becomes 112.05.
    /// </summary>
    private void Load()
    {
        float margin_left_test = 136.8f; // 下のみ端末座標で調整する左のマージン
        float margin_up_test = 397.5f; // 下のみ端末座標で調整する上のマージン
        float margin_left = 99.6f; // 下のみ端末座標で調整する左のマージン
        float margin_up = 99.6f; // 下のみ端末座標で調整する上のマージン

        // 端末座標から、viewの描画座標での場座標を求める
        Vector2 sc = new Vector2(1080, 1920);

        Vector2 size = new Vector2(Screen.width, Screen.height);
        Vector2 vec_diff;
        vec_diff.y = size.y / sc.y;

        margin_left_test *= vec_diff.y;
        margin_up_test *= vec_diff.y;
        
        margin_left *= vec_diff.y;
        margin_up *= vec_diff.y;


        // 上下５％削らた部分の外側空間を求めて、座標に反映ｓ
        float f = ScreenManager.UI_Root.manualHeight * ScreenManager.Aspect - ScreenManager.UI_Root.manualWidth;
        if (f > 0)
        {
            float rev_y = ((float)Screen.height / ScreenManager.UI_Root.manualHeight);
            float palam_x = Screen.width / (ScreenManager.UI_Root.manualWidth * rev_y);

            float palam_size_x = ScreenManager.UI_Root.manualWidth * palam_x - ScreenManager.UI_Root.manualWidth;
            palam_size_x *= rev_y;

            margin_left += palam_size_x / 2;
            margin_up += palam_size_x / 2;
        }

        // Only the completion handler for the type being opened is attached.
        if (openType == Type.Info)
            webViewList[0].OnLoadComplete += OnLoadComplete_Info;
        if (openType == Type.Help)
            webViewList[1].OnLoadComplete += OnLoadComplete_Help;
        if (openType == Type.Agreement)
            webViewList[2].OnLoadComplete += OnLoadComplete_Agreement;

        if (openType == Type.Gacha)
            webViewList[3].OnLoadComplete += OnLoadComplete_Gacha;

        if (openType == Type.DungeonEvent)
            webViewList[4].OnLoadComplete += OnLoadComplete_DungeonEvent;

        // The margins are truncated to int before being set as the insets of the chosen view.
        webViewList[(int)openType].insets = new UniWebViewEdgeInsets((int)margin_left_test, (int)margin_left, (int)margin_up_test, (int)margin_up);
        webViewList[(int)openType].Load();
    }

    /// <summary>
    /// Each completion handler records success at its own index, then starts LoadEnd whether the
    /// load succeeded or not.
    /// </summary>
    void OnLoadComplete_Info(UniWebView webView, bool success, string errorMessage)
    {
        loadFlgList[0] = success;
        LoadEnd();
    }

    void OnLoadComplete_Help(UniWebView webView, bool success, string errorMessage)
    {
        loadFlgList[1] = success;
        LoadEnd();
    }

    void OnLoadComplete_Agreement(UniWebView webView, bool success, string errorMessage)
    {
        loadFlgList[2] = success;
        LoadEnd();
    }

    void OnLoadComplete_Gacha(UniWebView webView, bool success, string errorMessage)
    {
        loadFlgList[3] = success;
        LoadEnd();
    }
    void OnLoadComplete_DungeonEvent(UniWebView webView, bool success, string errorMessage)
    {
        loadFlgList[4] = success;
        LoadEnd();
    }


    /// <summary>
    /// The "OpenEraser" message path opens a fixed store page in the external browser; other paths
    /// are ignored.
    /// </summary>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        switch (message.path)
        {
               // URL取得
            case "OpenEraser":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");
                break;
        }
    }

    public void OnClickOpen( Type _type )
    {
        if (loadFlg)
            return;

        openType = _type;
        openCheckCount = 0;

        if (!loadFlgList[(int)_type])
        {
            Load();
            loadFlg = true;
        }

        // Open runs at once and then every second until it cancels itself.
        this.InvokeRepeating("Open" , 0f, 1f );
    }

    // 表示チェック
    private void Open()
    {
        // 待機開放
        if (openCheckCount > 10)
        { 
            loadFlg = false;
            OnClickClose();
            CancelInvoke("Open");
        }

        if (loadFlgList[(int)openType])
        {

            webViewList[(int)openType].HideToolBar(false);
            webViewList[(int)openType].Show(false, UniWebViewTransitionEdge.None, 0.4f);
            CancelInvoke("Open");
        }

        openCheckCount++;

    }


    /// <summary>
    /// Before closing, the view is hidden and a scroll-to-top script is injected and run, so the
    /// next Show starts at the top.
    /// </summary>
    public void OnClickClose()
    {
        if (!loadFlg)
        {
            CancelInvoke("Open");

            webViewList[(int)openType].Hide(false, UniWebViewTransitionEdge.None, 0.4f);

            webViewList[(int)openType].AddJavaScript("function GoToTop() {  window.scrollTo(0, 0);}");
            webViewList[(int)openType].EvaluatingJavaScript("GoToTop()");
            act_close();
        }

    }

    /// <summary>
    /// Pausing the app hides and closes the view the same way, without checking loadFlg.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            webViewList[(int)openType].Hide(false, UniWebViewTransitionEdge.None, 0.4f);
            webViewList[(int)openType].AddJavaScript("function GoToTop() {  window.scrollTo(0, 0);}");
            webViewList[(int)openType].EvaluatingJavaScript("GoToTop()");
            act_close();
        }
    }

    public void LoadEnd()
    {

        this.StartCoroutine(_LoadEnd());
    }

    /// <summary>
    /// loadFlg is cleared one second after the load completes, not at the moment it completes.
    /// </summary>
    IEnumerator _LoadEnd()
    {
        yield return new WaitForSeconds(1.0f);

        loadFlg = false;
    }



	public override bool DoBack()
	{
		if (!loadFlg)
		{
			OnClickClose();
		}

		return true;
	}
}
