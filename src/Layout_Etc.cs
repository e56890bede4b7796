/*
 * Handles the buttons of a miscellaneous menu screen. It shares a fixed invitation text through
 * LINE or Twitter, opens the settings, help and terms dialogs, and launches a mail client or
 * browser. Open starts the serialized tween motion and sets the back button to return home. Both
 * share handlers build the same text from the player's name and a StringTable URL, and the support
 * handler fills a mailto link with device and build details. Returning to the title passes through
 * a confirm dialog, then a black fade, a BGM change and a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLib;

/// <summary>
/// エトセトラ画面のレイアウト情報
/// </summary>
public class Layout_Etc : Singleton<Layout_Etc>
{
    // ホームページＵＲＬ
    private const string LORMERIO_HOMEPAGE = "http://www.studio-homepage.example/";

    // サポートメールアドレス
    private const string SUPPORT_MAIL_ADDRESS = "userhelp@studio-support.example";

    // 改行
    private const string NEW_LINE_STRING = "\n";

    /// <summary>
    /// Assigned in the Inspector; Open calls StartMotion on it with no null check, so it has to be
    /// set before Open runs.
    /// </summary>
    [SerializeField]
    private MotionTweenManager motionTweenManager;

    /// <summary>
    /// 開く際の処理
    /// </summary>
    public void Open()
    {
        // モーションを開始
        motionTweenManager.StartMotion();

        // Registers a back button whose callback returns to the home screen.
        Scene_Home.Instance.SetBackButton(true, () =>
        {
            Scene_Home.Instance.OnClickHome();
        });
    }

    /// <summary>
    /// LINEボタン押下
    /// </summary>
    public void OnClickLineButton()
    {
        // ｼｪｱ文章を作る
        string body = string.Empty;
        // Builds the share text line by line with Environment.NewLine, whose value differs by
        // platform. The finished text is URL-escaped as UTF-8 before it is appended to the share
        // link.
        body = "【お手軽RPG】クラスターバトル" + System.Environment.NewLine;
        body = body + "【" + PlayerManager.Name + "】でプレイ中!" + System.Environment.NewLine;
        body = body + "一緒に冒険に出かけよう!!" + System.Environment.NewLine;
        body = body + System.Environment.NewLine;
        body = body + "アプリURL : " + StringTable.SHARE_URL_ANDROID;

        // LINEで共有する
        Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(body, System.Text.Encoding.UTF8));
    }

    /// <summary>
    /// TWITTERボタン押下
    /// </summary>
    public void OnClickTwitterButton()
    {
        // ｼｪｱ文章を作る
        string body = string.Empty;
        // Builds the same text as the LINE share, but it is passed to Twitter.Post unescaped,
        // along with two empty strings.
        body = "【お手軽RPG】クラスターバトル" + System.Environment.NewLine;
        body = body + "【" + PlayerManager.Name + "】でプレイ中!" + System.Environment.NewLine;
        body = body + "一緒に冒険に出かけよう!!" + System.Environment.NewLine;
        body = body + System.Environment.NewLine;
        body = body + "アプリURL : " + StringTable.SHARE_URL_ANDROID;

        // Twitterで共有する
        Twitter.Post(body, string.Empty, string.Empty);
    }

    /// <summary>
    /// サウンドボタン押下
    /// </summary>
    public void OnClickSetting()
    {
        DialogManager.Instance.OpenSystemSetting();
    }

    /// <summary>
    /// ヘルプボタン押下
    /// </summary>
    public void OnClickHelp()
    {
        DialogManager.Instance.OpenWebView(DialogWebView.Type.Help);
    }

    /// <summary>
    /// サポートボタン押下
    /// </summary>
    public void OnClickSupport()
    {
        // タイトル
        string subject = StringTable.MAIL_SUBJECT_INQUIRY;

        // 本文
        string body = NEW_LINE_STRING + NEW_LINE_STRING + StringTable.MAIL_SYSTEM_CATION + NEW_LINE_STRING;
        // Appends diagnostic fields below the caution text, each ending with a "\n": the
        // NiftyNetwork user ID, device model, OS, build version and system language.
        body = body + "userID   : " + NiftyNetwork.Instance.GetUserId() + NEW_LINE_STRING;
        body = body + "device   : " + SystemInfo.deviceModel + NEW_LINE_STRING;
        body = body + "os       : " + SystemInfo.operatingSystem + NEW_LINE_STRING;
        body = body + "version  : " + BuildSetting.version + NEW_LINE_STRING;
        body = body + "language : " + Application.systemLanguage.ToString() + NEW_LINE_STRING;

        // Escaping runs only after the body is complete, so newlines become %0A and characters
        // such as & or ? cannot break the mailto query. The subject is escaped the same way.
        body = System.Uri.EscapeDataString(body);
        subject = System.Uri.EscapeDataString(subject);

        // メーラーを開く
        Application.OpenURL("mailto:" + SUPPORT_MAIL_ADDRESS + "?subject=" + subject + "&body=" + body);
    }

    /// <summary>
    /// 利用規約ボタン押下
    /// </summary>
    public void OnClickAgreement()
    {
        DialogManager.Instance.OpenWebView(DialogWebView.Type.Agreement);
    }

    /// <summary>
    /// ホームページボタン押下
    /// </summary>
    public void OnClickLormeRio()
    {
        // Opens the fixed homepage constant in the external browser.
        Application.OpenURL(LORMERIO_HOMEPAGE);
    }

    /// <summary>
    /// タイトルボタン押下
    /// </summary>
    public void OnClickTitle()
    {
        // Opens a confirm dialog with three callbacks; only the second loads the title scene, and
        // the other two do nothing.
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Confirm, StringTable.LAYOUT_ETC_LOAD_TITLE_CONFIRM,
            () => { },
            () =>
            {
                // タイトルシーンを読み込む
                LoadTitleScene();
            },
            () => { }
        );
    }

    /// <summary>
    /// タイトルシーンを読み込む
    /// </summary>
    public void LoadTitleScene()
    {
        // 画面をフェード
        ScreenManager.FadeIn(0.3f, ScreenManager.FadeColor.Black);
        // Defers the rest until the fade to black finishes, so the screen is covered before the
        // audio changes and the scene switches.
        ScreenManager.WaitFadeAfterExec(() =>
        {
            // 画面のフェードを解除
            ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);

            // BGM再生
            AudioManager.Instance.StopBgm(false);
            // Stops the current BGM first, then starts the title BGM with the second argument set
            // to true.
            AudioManager.Instance.PlayBgm(AudioManager.BGM.Title, true);

            // Loads the scene by name, so a scene called Title must be in the build settings. The
            // default single load mode replaces the current scene.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
        });
    }
}
