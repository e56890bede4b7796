/*
 * Shows a modal panel for network requests and relays each request to the NiftyNetwork singleton.
 * Every Call method passes CallBackReturnData as the callback. On success that handler closes this
 * dialog and passes the result to the callback stored by SetCallBack. On failure it reopens the
 * panel with the title button instead of the close button. Open and Close animate the panel's
 * scale and its buttons' alpha, and share open_serial so that a delayed hide from Close cannot
 * hide a panel that has since been reopened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CommonLib;

public class DialogNetworkConnect : DialogBase
{
    /// <summary>
    /// Caller's handler, set through SetCallBack and invoked only from CallBackReturnData on a
    /// successful result; it must be set before any request succeeds, because it is called without
    /// a null check.
    /// </summary>
    NiftyNetwork.CallBackData callBack;

    public DialogBase root_dialog = null;

    public DialogMunirin munidialog = null;

    public GameObject close_bt = null;
    public GameObject title_bt = null;

    //通信時間稼ぎ
    public GameObject obj_buttons_root = null;
    /// <summary>
    /// Holds the most recent alpha tween on the button root so that Close can disable whichever
    /// tween is current.
    /// </summary>
    private TweenAlpha tw_buttons_alpha = null;
    /// <summary>
    /// Incremented on every Open and captured by Close, so that a stale delayed deactivation can
    /// tell the panel was reopened.
    /// </summary>
    private int open_serial = 0;

    public void SetCallBack(NiftyNetwork.CallBackData _callback)
    {
        callBack = _callback;
    }

    /// <summary>
    /// The close argument picks the button set: true shows the close button, and false shows the
    /// title button, which is the case CallBackReturnData uses after a failed request.
    /// </summary>
    public void Open(bool close)
    {
        open_serial++;
        close_bt.SetActive(close);
        title_bt.SetActive(!close);

        // Stops any scale tween still running from Close before restarting from zero, so the
        // shrink and the grow do not fight over the transform.
        iTween.Stop(root_dialog.gameObject, "scale");
        root_dialog.transform.SetLocalScaleToZero ();

        root_dialog.gameObject.SetActive (true);

        iTween.ScaleTo(
            root_dialog.gameObject,
            iTween.Hash(
                "x", 1.0f, "y", 1.0f,
                "time", WindowDefine.COMMON_DIALOG_SPPED,
                "easetype", iTween.EaseType.easeOutBack));

        //ボタン表示
        obj_buttons_root.SetActive (true);
        // A tween with zero duration to alpha 0 makes the buttons invisible at once, while the
        // panel itself grows in.
        tw_buttons_alpha = TweenAlpha.Begin(obj_buttons_root, 0.0f, 0.0f);
        // With ignoreTimeScale off, the button fade follows Time.timeScale instead of real time.
        tw_buttons_alpha.ignoreTimeScale = false;

        //遅延でボタン表示
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
            {
                // Runs after the panel's grow time and fades the buttons to full alpha over
                // DIALOG_CLOSE_BUTTON seconds; the field is reassigned so that a later Close
                // disables this tween rather than the zero-length one.
                tw_buttons_alpha = TweenAlpha.Begin(obj_buttons_root, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f);
            });
    }

    public void Close()
    {
        iTween.Stop(root_dialog.gameObject, "scale");
        iTween.ScaleTo(
            root_dialog.gameObject,
            iTween.Hash(
                "x", 0.0f, "y", 0.0f,
                "time", WindowDefine.COMMON_DIALOG_SPPED,
                "easetype", iTween.EaseType.easeInBack));

        // Deactivation waits for the shrink animation to finish, so the dialog stays visible until
        // it reaches zero scale. It is skipped if the dialog was reopened in the meantime.
        int serial = open_serial;
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
            {
                if (serial == open_serial)
                {
                    root_dialog.gameObject.SetActive(false);
                }
            });

        // Each Close installs a handler on root_dialog that hides it immediately and runs this
        // Close sequence again.
        root_dialog.ActClose = () =>
        {
            Debug.Log("Close");
            root_dialog.gameObject.SetActive(false);
            Close();
        };

        //ボタン隠す
        obj_buttons_root.SetActive (false);
        // Relies on Open having run at least once, because tw_buttons_alpha is assigned only
        // there.
        tw_buttons_alpha.enabled = false;

    }

    public override void DoInit()
    {
        // Keeps the panel hidden from the start, so nothing appears until Open is called after a
        // failure.
        root_dialog.gameObject.SetActive(false);
    }

    public void Retry()
    {
        // The panel is shrunk and its buttons hidden before the request is sent again.
        Close();
        Singleton<NiftyNetwork>.Instance.Retry();
    }

    public void Title()
    {
        Close();
		// Fades the screen over 0.3 seconds; the title scene loads only after WaitFadeAfterExec
		// reports the fade finished, and the reverse fade and title music start in the same
		// callback.
		ScreenManager.FadeIn (0.3f, ScreenManager.FadeColor.Black);
		ScreenManager.WaitFadeAfterExec (() =>
        {
            ScreenManager.FadeOut (0.3f, ScreenManager.FadeColor.Black);

            Singleton<AudioManager>.Instance.StopBgm(false);
            Singleton<AudioManager>.Instance.PlayBgm(AudioManager.BGM.Title, true);
            SceneManager.LoadScene("Title");
        });
    }

    /// <summary>
    /// 時間取得
    /// </summary>
    public void CallTime()
    {
        // Every Call method follows this pattern: it wraps CallBackReturnData in a new
        // CallBackData and forwards its own arguments unchanged to the NiftyNetwork method of the
        // same or similar name.
        Singleton<NiftyNetwork>.Instance.CallTime(new NiftyNetwork.CallBackData(CallBackReturnData));
    }

    /// <summary>
    /// サインアップ
    /// </summary>
    /// <param name="_user_name"></param>
	public void CallSignUp(string _user_name, int _nickname, int _level, int _power, int _team, string _weapon, string _status)
    {
        // Sign-up and login take the same seven player fields in the same order.
        Singleton<NiftyNetwork>.Instance.CallSignUp(new NiftyNetwork.CallBackData(CallBackReturnData), _user_name, _nickname, _level, _power, _team, _weapon, _status);
    }

    /// <summary>
    /// ログイン
    /// </summary>
    /// <param name="_user_name"></param>
	public void CallLogin(string _user_name, int _nickname, int _level, int _power, int _team, string _weapon, string _status)
    {
		Singleton<NiftyNetwork>.Instance.CallLogin(new NiftyNetwork.CallBackData(CallBackReturnData), _user_name, _nickname, _level, _power, _team, _weapon, _status);
    }

    /// <summary>
    /// ユーザデータ更新
    /// </summary>
    /// <param name="_level"></param>
    public void CallUpdateUserData(int _level = -1, int _power = -1, int _team = -1, string _weapon = "")
    {
        // The defaults of -1 and an empty string are forwarded as they are, so callers can omit
        // the fields they do not pass.
        Singleton<NiftyNetwork>.Instance.CallUpdateUserData(new NiftyNetwork.CallBackData(CallBackReturnData), _level, _power, _team, _weapon);
    }

    /// <summary>
    /// パーティ検索
    /// </summary>
    /// <param name="_level"></param>
    public void CallFindParty(int _level)
    {
        Singleton<NiftyNetwork>.Instance.CallFindParty(new NiftyNetwork.CallBackData(CallBackReturnData), _level);
    }

    /// <summary>
    /// フレンド申請
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendRequest(string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallFriendRequest(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id);
    }

    public void CallFriendRequestInput(string _user_name)
    {
        Singleton<NiftyNetwork>.Instance.CallFriendRequestInput(new NiftyNetwork.CallBackData(CallBackReturnData), _user_name);
    }

    /// <summary>
    /// フレンド了承
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendAccept(string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallFriendAccept(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id);
    }

    /// <summary>
    /// フレンド拒否
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendRefuse(string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallFriendRefuse(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id);
    }

    /// <summary>
    /// フレンド申請取消
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendRequestCancel(string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallFriendRequestCancel(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id);
    }

    /// <summary>
    /// フレンド解除
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendCancel(string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallFriendCancel(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id);
    }

    /// <summary>
    /// フレンド申請一覧取得
    /// </summary>
    public void CallFriendGetList()
    {
        Singleton<NiftyNetwork>.Instance.CallFriendGetList(new NiftyNetwork.CallBackData(CallBackReturnData));
    }

    /// <summary>
    /// 対戦相手検索
    /// </summary>
    /// <param name="_level"></param>
    public void CallFindRival(int _level, int _team)
    {
        Singleton<NiftyNetwork>.Instance.CallFindRival(new NiftyNetwork.CallBackData(CallBackReturnData), _level, _team);
    }

    public void CallTogether(string _user_id, bool _exist_flg) // go buddy
    {
        Singleton<NiftyNetwork>.Instance.CallTogether(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id, _exist_flg);
    }

    public void CallCheer(string _user_name) // cheer
    {
        Singleton<NiftyNetwork>.Instance.CallCheer(new NiftyNetwork.CallBackData(CallBackReturnData), _user_name);
    }

    public void CallGreet(string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallGreet(new NiftyNetwork.CallBackData(CallBackReturnData), _user_id);
    }

    /// <summary>
    /// コロシアムの勝敗報告
    /// </summary>
    /// <param name="_win_flg"></param>
    /// <param name="_user_id"></param>
    public void CallColosseumWinLose(bool _win_flg, string _user_id)
    {
        Singleton<NiftyNetwork>.Instance.CallColosseumWinLose(new NiftyNetwork.CallBackData(CallBackReturnData), _win_flg, _user_id);
    }

    public void CallColosseumuData(string _data)
    {
        Singleton<NiftyNetwork>.Instance.CallColosseumuData(new NiftyNetwork.CallBackData(CallBackReturnData), _data);
    }

    /// <summary>
    /// プレイヤーのクーラントを取得
    /// </summary>
    public void CallGetOrb()
    {
        Singleton<NiftyNetwork>.Instance.CallGetOrb(new NiftyNetwork.CallBackData(CallBackReturnData));
    }

    /// <summary>
    /// プレイヤーのクーラントをセット
    /// </summary>
    /// <param name="_orb"></param>
    public void CallSetOrb(int _orb)
    {
        Singleton<NiftyNetwork>.Instance.CallSetOrb(new NiftyNetwork.CallBackData(CallBackReturnData), _orb);
    }

    /// <summary>
    /// プレイヤーのクーラントと時刻をセット
    /// </summary>
    /// <param name="_orb"></param>
    public void CallSetAndTimeOrb(int _orb)
    {
        // Forwards to NiftyNetwork.CallSetOrbAndTime; the word order of the two names differs.
        Singleton<NiftyNetwork>.Instance.CallSetOrbAndTime(new NiftyNetwork.CallBackData(CallBackReturnData), _orb);
    }

    public void CallDummy(int _time)
    {
        Singleton<NiftyNetwork>.Instance.CallDummy(new NiftyNetwork.CallBackData(CallBackReturnData), _time);
    }

    /// <summary>
    /// プレゼント受け取り可能リストを取得
    /// </summary>
    public void CallPresentGetList()
    {
        Singleton<NiftyNetwork>.Instance.CallPresentGetList(new NiftyNetwork.CallBackData(CallBackReturnData));
    }

    public void CallTakeOver(string _takeOverId)
    {
        Singleton<NiftyNetwork>.Instance.CallTakeOver(new NiftyNetwork.CallBackData(CallBackReturnData), _takeOverId);
    }

    public void CallGetTakeOver(string _userId)
    {
        Singleton<NiftyNetwork>.Instance.CallGetTakeOver(new NiftyNetwork.CallBackData(CallBackReturnData), _userId);
    }

    public void CallSetTakeOver(bool _enable)
    {
        Singleton<NiftyNetwork>.Instance.CallSetTakeOver(new NiftyNetwork.CallBackData(CallBackReturnData), _enable);
    }

    //イベント用
    public void CallEventGetData(int _team)
    {
        Singleton<NiftyNetwork>.Instance.CallEventGetData(new NiftyNetwork.CallBackData(CallBackReturnData), _team);
    }

    public void CallEventGetTeamData()
    {
        Singleton<NiftyNetwork>.Instance.CallEventGetTeamData(new NiftyNetwork.CallBackData(CallBackReturnData));
    }

    public void CallEventSendBossPoint(int _point)
    {
        Singleton<NiftyNetwork>.Instance.CallEventSendBossPoint(new NiftyNetwork.CallBackData(CallBackReturnData), _point);
    }

    //ギフト用
    public void CallSetPresent()
    {
        Singleton<NiftyNetwork>.Instance.CallSetPresent(new NiftyNetwork.CallBackData(CallBackReturnData));
    }

    /// <summary>
    /// Only successful results reach the caller's callback: the dialog is closed through act_close
    /// first, then callBack runs. A failed result never calls callBack and instead shows this panel
    /// again with the title button through Open(false).
    /// </summary>
    private void CallBackReturnData(NiftyNetwork.ReturnData value)
    {
        if (value.success)
        {
            act_close();
            //呼び出し元でDestroy
            callBack(value);
        }
        else
        {
            Open(false);
        }
    }
}
