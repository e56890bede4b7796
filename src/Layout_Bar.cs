/*
 * Friend screen with four tabs of other-player rows: candidates, friends, sent requests and
 * received requests. Open resets the help panel, sets the back button and requests the friend list
 * through DialogManager. The reply is stored in friend_data, and the callback then opens the
 * friend tab, or the candidate tab when there are no friends. Each tab handler marks its tab,
 * removes the old rows, adds one row per entry, and resizes a dummy sprite and collider to cover
 * the rows. SetGreet writes a greeted flag back into the stored friend list.
 */
using UnityEngine;
using CommonLib;

public class Layout_Bar : Singleton<Layout_Bar>
{
    /// <summary>
    /// Row i sits at y = 377 + i * (-241), so each row is 241 units below the one before.
    /// </summary>
    const float LIST_START_X = 36.0f;
    const float LIST_START_Y = 377.0f;
    const float LIST_OFFSET_Y = -241.0f;
    /// <summary>
    /// Minimum size of the dummy backdrop; its height grows only when the rows need more than 1010.
    /// </summary>
    const float DUMMY_SIZE_WIDTH = 980.0f;
    const float DUMMY_SIZE_HEIGHT = 1010.0f;

    public GameObject prefab_other_player_row;

    public UISprite[] array_sp_tab;
    public UILabel[] array_label_tab;

    public UIScrollView scroll_view;
    public UISprite sp_dummy;
    public BoxCollider col_dummy;

    public GameObject obj_approval_notify;
    public UILabel label_approval_notify;

    /// <summary>
    /// Filled from the network reply in Open and read by every tab handler and by SetGreet.
    /// </summary>
    public NiftyNetwork.ReturnData.FriendData friend_data;

    [SerializeField]
    private MotionTweenManager motionTweenManager;

    /// <summary>
    /// Values double as indices into array_sp_tab and array_label_tab in SetTab, so the tabs set in
    /// the inspector must follow this order.
    /// </summary>
    public enum RootType
    {
        Candidate = 0,
        Friend = 1,
        Applying = 2,
        Approval = 3,
    }

    RootType root_type = RootType.Candidate;

    [SerializeField]
    GameObject Help;

    [SerializeField]
    UISprite HelpFade;

    //******************************************************************************
    // 初期化
    //******************************************************************************
    public void Open()
    {
        // Help starts hidden at zero scale so OnClickHelp can grow it from nothing.
        Help.transform.localScale = new Vector3(0, 0, 1);
        Help.SetActive(false);
        HelpFade.gameObject.SetActive(false);

        motionTweenManager.StartMotion();

        root_type = RootType.Candidate;

        Scene_Home.Instance.SetBackButton(true, () =>
        {
            Scene_Home.Instance.OnClickHome();
        });

        friend_data.Init();
        // The request is asynchronous; the notification badge below is set without waiting for
        // this reply.
        Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData((NiftyNetwork.ReturnData _data) =>
        {
            // On failure Open runs again from the start, which resets the screen and sends the
            // request once more.
            if( _data.success == false )
            {
                //通信失敗
                Open();
                return;
            }

            friend_data = _data.friendData;

            // With an empty friend list, the candidate tab is shown first.
            if( friend_data.friend.Count == 0 )
                OnClickTabCandidate();
            else
                OnClickTabFriend();

            //初回起動ガイダンス
            if( Singleton<SaveDataManager>.Instance.GetTutorialData(8) <= 0 )
            {
                // The navigator is shown while tutorial slot 8 holds 0 or less; the callback
                // passed here stores 1 there.
                Singleton<DialogManager>.Instance.OpenNavigator(() =>
                {
                    //ガイド判定用データ登録
                    Singleton<SaveDataManager>.Instance.SetTutorialData(8, 1);
                }, ExcelData_Navigator.SceneType.TutorialBar);
            }

        })).CallFriendGetList();


        //申請通知
        obj_approval_notify.SetActive(Singleton<NiftyNetwork>.Instance.GetFriendReceiveNum() > 0);
        if (obj_approval_notify.activeSelf)
        {
            // The label shows the number only when the badge is active, that is, when the count is
            // above zero.
            label_approval_notify.text = Singleton<NiftyNetwork>.Instance.GetFriendReceiveNum().ToString();
        }
    }

    public void OnClickHelp()
    {
        Help.SetActive(true);
        HelpFade.gameObject.SetActive(true);

        // Help fades to full alpha while iTween scales it up with an overshooting ease; the fade
        // sprite takes its alpha at once.
        var tw = TweenAlpha.Begin(Help, WindowDefine.COMMON_OPEN_FADE_SPEED, 1.0f);
        tw.ignoreTimeScale = false;
        HelpFade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
        iTween.ScaleTo(Help, iTween.Hash("x", 1.0f, "y", 1.0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeOutBack));
    }

    public void ClickHelpClose()
    {
        iTween.ScaleTo(Help, iTween.Hash("x", 0.0f, "y", 0.0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeInBack));
        var tw = TweenAlpha.Begin(Help, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
        tw.ignoreTimeScale = false;
        // Both objects are deactivated only after the close animation time, so the shrink and fade
        // stay visible.
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            Help.SetActive(false);
            HelpFade.gameObject.SetActive(false);
        });
    }

    //******************************************************************************
    // 候補
    //******************************************************************************
    public void OnClickTabCandidate()
    {
        SetTab(RootType.Candidate);

        foreach (Transform n in scroll_view.transform)
        {
            // The child named _dummy is kept because it sets the scrollable area; every other
            // child is a row left from the previous tab.
            if (string.Compare(n.name, "_dummy") == 0)
                continue;
            Destroy(n.gameObject);
        }

        int count = 0;
        for (int i = 0; i < friend_data.friendCandidate.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(scroll_view.gameObject, prefab_other_player_row);
            OtherPlayer_List_Row script_row = obj.GetComponent<OtherPlayer_List_Row>();

            // For example, the third row (i = 2) is placed at y = 377 + 2 * (-241) = -105.
            obj.transform.SetLocalPosition(LIST_START_X, LIST_START_Y + (i * LIST_OFFSET_Y), 0);

            script_row.SetData(friend_data.friendCandidate[i], root_type);

            // count is i + 1, so the first row's animation waits one LIST_INTERVAL_TIME and each
            // later row one interval more.
            count++;

            //アニメーション開始
            obj.GetComponent<MotionTween>().StartMotion(count * MotionTween.LIST_INTERVAL_TIME);
        }


        //ダミーの設定、スクロールが機能するように
        float height = (DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * count) ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * count - DUMMY_SIZE_HEIGHT);
        // The height above stays 1010 until the rows need more: 4 rows need 964, giving 1010; 5
        // rows need 1205, giving 1010 + (1205 - 1010) = 1205.
        sp_dummy.SetRect(0, 0, DUMMY_SIZE_WIDTH, height);
        sp_dummy.transform.SetLocalPositionX(-50);
        // The sprite moves down by half its extra height, so the growth goes downward; a height of
        // 1205 gives y = -97.5.
        sp_dummy.transform.SetLocalPositionY(-((height - DUMMY_SIZE_HEIGHT) / 2));

        // The collider takes the same width and height; its z size is 0 because the two-argument
        // Vector3 constructor sets z to 0.
        col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, height);
    }

    //******************************************************************************
    // フレンド
    //******************************************************************************
    public void OnClickTabFriend()
    {
        SetTab(RootType.Friend);

        foreach (Transform n in scroll_view.transform)
        {
            if (string.Compare(n.name, "_dummy") == 0)
                continue;
            Destroy(n.gameObject);
        }

        int count = 0;
        for (int i = 0; i < friend_data.friend.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(scroll_view.gameObject, prefab_other_player_row);
            OtherPlayer_List_Row script_row = obj.GetComponent<OtherPlayer_List_Row>();

            obj.transform.SetLocalPosition(LIST_START_X, LIST_START_Y + (i * LIST_OFFSET_Y), 0);

            // Only friend rows also receive their index in friend_data.friend.
            script_row.SetData(friend_data.friend[i], root_type, i);

            count++;
            //アニメーション開始
            obj.GetComponent<MotionTween>().StartMotion(count * MotionTween.LIST_INTERVAL_TIME);
        }


        //ダミーの設定、スクロールが機能するように
        float height = (DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * count) ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * count - DUMMY_SIZE_HEIGHT);
        sp_dummy.SetRect(0, 0, DUMMY_SIZE_WIDTH, height);
        sp_dummy.transform.SetLocalPositionX(-50);
        sp_dummy.transform.SetLocalPositionY(-((height - DUMMY_SIZE_HEIGHT) / 2));
        col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, height);

        // Returns the scroll view to its start, so the new list shows from the first row.
        scroll_view.ResetPosition();
    }

    //******************************************************************************
    // 申請一覧
    //******************************************************************************
    public void OnClickApplying()
    {
        SetTab(RootType.Applying);

        foreach (Transform n in scroll_view.transform)
        {
            if (string.Compare(n.name, "_dummy") == 0)
                continue;
            Destroy(n.gameObject);
        }

        int count = 0;
        // The Applying tab lists friendRequest entries; the Approval tab lists friendReceive
        // entries.
        for (int i = 0; i < friend_data.friendRequest.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(scroll_view.gameObject, prefab_other_player_row);
            OtherPlayer_List_Row script_row = obj.GetComponent<OtherPlayer_List_Row>();

            obj.transform.SetLocalPosition(LIST_START_X, LIST_START_Y + (i * LIST_OFFSET_Y), 0);

            script_row.SetData(friend_data.friendRequest[i], root_type);
            count++;
            //アニメーション開始
            obj.GetComponent<MotionTween>().StartMotion(count * MotionTween.LIST_INTERVAL_TIME);
        }


        //ダミーの設定、スクロールが機能するように
        float height = (DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * count) ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * count - DUMMY_SIZE_HEIGHT);
        sp_dummy.SetRect(0, 0, DUMMY_SIZE_WIDTH, height);
        sp_dummy.transform.SetLocalPositionX(-50);
        sp_dummy.transform.SetLocalPositionY(-((height - DUMMY_SIZE_HEIGHT) / 2));

        col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, height);

        scroll_view.ResetPosition();
    }

    //******************************************************************************
    // 承認一覧
    //******************************************************************************
    public void OnClickApproval()
    {
        SetTab(RootType.Approval);

        foreach (Transform n in scroll_view.transform)
        {
            if (string.Compare(n.name, "_dummy") == 0)
                continue;
            Destroy(n.gameObject);
        }

        int count = 0;
        for (int i = 0; i < friend_data.friendReceive.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(scroll_view.gameObject, prefab_other_player_row);
            OtherPlayer_List_Row script_row = obj.GetComponent<OtherPlayer_List_Row>();

            obj.transform.SetLocalPosition(LIST_START_X, LIST_START_Y + (i * LIST_OFFSET_Y), 0);

            script_row.SetData(friend_data.friendReceive[i], root_type);
            count++;
            //アニメーション開始
            obj.GetComponent<MotionTween>().StartMotion(count * MotionTween.LIST_INTERVAL_TIME);
        }


        //ダミーの設定、スクロールが機能するように
        float height = (DUMMY_SIZE_HEIGHT > Mathf.Abs(LIST_OFFSET_Y) * count) ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (Mathf.Abs(LIST_OFFSET_Y) * count - DUMMY_SIZE_HEIGHT);
        sp_dummy.SetRect(0, 0, DUMMY_SIZE_WIDTH, height);
        sp_dummy.transform.SetLocalPositionX(-50);
        sp_dummy.transform.SetLocalPositionY(-((height - DUMMY_SIZE_HEIGHT) / 2));
        col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, height);

        //申請通知
        obj_approval_notify.SetActive(Singleton<NiftyNetwork>.Instance.GetFriendReceiveNum() > 0);
        // The badge is refreshed on this tab as well, using the count NiftyNetwork returns now.
        if (obj_approval_notify.activeSelf)
        {
            label_approval_notify.text = Singleton<NiftyNetwork>.Instance.GetFriendReceiveNum().ToString();
        }

        scroll_view.ResetPosition();
    }

    void SetTab(RootType _type)
    {
        root_type = _type;
        for (int i = 0; i < array_sp_tab.Length; i++)
        {
            // The selected tab uses sprite tab_02 with white text; the others use tab_01 with the
            // disabled color.
            array_sp_tab[i].spriteName = (i == (int)root_type) ? "tab_02" : "tab_01";
        }

        for (int i = 0; i < array_label_tab.Length; i++)
        {
            array_label_tab[i].color = (i == (int)root_type) ? Color.white : ColorTable.TabDisable;
        }
    }

    public void SetGreet(int _index)
    {
        // The element is copied out, flagged and written back at the same index, so the stored
        // list keeps the greeted flag.
        NiftyNetwork.ReturnData.UserData data = friend_data.friend[_index];
        data.isGreeted = true;
        friend_data.friend[_index] = data;
    }
}
