/*
 * Shows modal dialogs from a fixed array of dialog objects, one per Type value, in front of a
 * shared fade sprite. Each public opener calls Open to dim the backdrop and scale its dialog up.
 * It then fills the dialog with data, activates it, and sets its ActClose to Close. Close scales
 * the dialog down and fades the backdrop unless more dialogs are pending. After the animation time
 * it deactivates the dialog and clears is_open. Common messages requested while a dialog is open
 * are queued and replayed one at a time from those delayed close callbacks. DoInit must run before
 * any dialog opens or closes, because it creates the queue and leaves every dialog hidden at zero
 * scale.
 */
using UnityEngine;
using System.Collections;
using CommonLib;
using System.Collections.Generic;
using System;

public class DialogManager : Singleton<DialogManager>
{
    /// <summary>
    /// Each value's position is the index of its dialog in array_root_dialog. The openers use
    /// literal indices 0 to 12 as well as enum casts, so adding or reordering values needs the same
    /// change in the array.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// 通信接続画面
        /// </summary>
        Network_Connect,

        /// <summary>
        /// アイテムの情報とか
        /// </summary>
        Item_Buy,

        /// <summary>
        /// システムの設定
        /// </summary>
        System_Setting,

        /// <summary>
        /// ウェブビュー
        /// </summary>
        Web_View,

        /// <summary>
        /// 売却確認
        /// </summary>
        Sale_Cation,

        /// <summary>
        /// ただ単純なメッセージウィンドウ
        /// </summary>
        Common_Message,

        /// <summary>
        /// ソート設定
        /// </summary>
        Sort_Setting,

        /// <summary>
        /// プレイヤーのパラメータ
        /// </summary>
        Player_Parameter,

        /// <summary>
        /// コロシアムのリザルト
        /// </summary>
        Colosseum_Result,

        /// <summary>
        /// 通常クエストのボーナスなどの情報
        /// </summary>
        Quest_Extra_Bonus,

        /// <summary>
        /// あいさつ結果画面
        /// </summary>
        Greeting_Result,

        /// <summary>
        /// 協力プレイ結果画面
        /// </summary>
        Togerther_Result,

        /// <summary>
        /// 背中押し結果画面
        /// </summary>
        Cheer_Result,

        /// <summary>
        /// ナビゲータ
        /// </summary>
        Navigator,

        /// <summary>
        /// 一括受取ポップアップ
        /// </summary>
        CollectivelyReceive,

        /// <summary>
        /// ベータ版報酬
        /// </summary>
        BetaReward,

        /// <summary>
        /// イベントページ
        /// </summary>
        EventPage,

        /// <summary>
        /// イベント報酬
        /// </summary>
        EventReward,

        /// <summary>
        /// イベントクエスト
        /// </summary>
        EventPage_Quest,
    }

    public GameObject                   obj_root_dialog;        
    /// <summary>
    /// Must follow Type order. DoUpdate, DoBack and IsShowDialog also walk it in this order.
    /// </summary>
    public DialogBase[]                 array_root_dialog;      
    /// <summary>
    /// Backdrop dimmer shared by all dialogs; its alpha is both set directly by Open and tweened by
    /// Close and CloseFade.
    /// </summary>
    public UISprite                     sp_fade_back;

    /// <summary>
    /// Null until DoInit creates it. Close reads its Count and OpenCommonMessage enqueues into it,
    /// so both need DoInit first.
    /// </summary>
    Queue<CommonQueueData> queue_dialog = null;
    /// <summary>
    /// Holds the arguments of one deferred OpenCommonMessage call so that Close can replay it
    /// unchanged.
    /// </summary>
    public struct CommonQueueData
    {
        public DialogCommonMessage.Type type;
        public string message;
        public Action act_close;
        public Action act_positive;
        public Action act_negative;
    }

    /// <summary>
    /// True from any Open call until the delayed close of the most recently opened dialog;
    /// OpenNavigator never changes it.
    /// </summary>
    bool is_open;
    public bool IsOpen { get { return is_open; } set { is_open = value; } }

    // Counts calls to Open, so a close delay can tell whether another dialog opened after it.
    int open_serial = 0;

    /// <summary>
    /// When set, Close leaves the backdrop dimmed so the next dialog opens without a fade gap;
    /// CloseFade can fade it afterwards.
    /// </summary>
    bool is_disp_chain = false;

    // いま何かダイアログが表示されているかどうか
    public bool IsShowDialog()
    {
        foreach(BaseTask task in array_root_dialog)
        {
            if(task.gameObject.activeSelf)
                return true;
        }

        // A backdrop with alpha above zero counts as shown, so this stays true while a fade-out
        // tween is still running after every dialog is hidden.
        if(sp_fade_back.alpha > 0.0f)
            return true;



        return false;
    }

    /// <summary>
    /// 通信接続の開始
    /// </summary>
    public DialogNetworkConnect StartConnect(NiftyNetwork.CallBackData _callback)
    {
        OpenNetworkConnect(_callback);

        // Index 0 is the Network_Connect dialog, returned so the caller can drive it while the
        // connection runs.
        return (DialogNetworkConnect)array_root_dialog[0];
    }

    void OpenNetworkConnect(NiftyNetwork.CallBackData _callback)
    {
        Open(Type.Network_Connect);

        ((DialogNetworkConnect)array_root_dialog[0]).SetCallBack(_callback);
        array_root_dialog[0].gameObject.SetActive(true);

        array_root_dialog[0].ActClose = () =>
        {
            Close(Type.Network_Connect);
        };
    }

        
    public void OpenItemBuy(ExcelData_Item.ItemData _data)
    {
        Open(Type.Item_Buy);

        ((DialogItemBuy)array_root_dialog[1]).SetData(_data);
        array_root_dialog[1].gameObject.SetActive(true);

        array_root_dialog[1].ActClose = () =>
        {
            Close(Type.Item_Buy);
        };
    }

    public void OpenSystemSetting()
    {
        Open(Type.System_Setting);

        ((DialogSystemSetting)array_root_dialog[2]).SetData();
        array_root_dialog[2].gameObject.SetActive(true);

        array_root_dialog[2].ActClose = () =>
        {
            Close(Type.System_Setting);
        };
    }

    public void OpenWebView(DialogWebView.Type _type)
    {
        Open(Type.Web_View);

        ((DialogWebView)array_root_dialog[3]).OnClickOpen(_type);
        array_root_dialog[3].gameObject.SetActive(true);

        array_root_dialog[3].ActClose = () =>
        {
            Close(Type.Web_View);
        };
    }

    /// <summary>
    /// The sale and cancel actions are handed to the dialog itself; ActClose here only animates it
    /// away.
    /// </summary>
    public void OpenSaleCation(int _cnt
        ,int _price
        , Action _sale
        , Action _cancel)
    {
        Open(Type.Sale_Cation);

        ((DialogSaleCation)array_root_dialog[4]).Set(
            _cnt
            , _price
            , _sale
            , _cancel);

        array_root_dialog[4].gameObject.SetActive(true);

        array_root_dialog[4].ActClose = () =>
        {
            Close(Type.Sale_Cation);
        };
    }

    public void OpenCommonMessage(DialogCommonMessage.Type _type
        , string _message
        , Action _close
        , Action _positive = null
        , Action _negative = null)
    {
        // Only common messages wait their turn. While any dialog is open, the call is stored and
        // returns. The delayed part of Close replays it once is_open has cleared.
        if(is_open)
        {
            CommonQueueData queue_data = new CommonQueueData();
            queue_data.type = _type;
            queue_data.act_close = _close;
            queue_data.act_positive = _positive;
            queue_data.act_negative = _negative;
            queue_data.message = _message;
            queue_dialog.Enqueue(queue_data);

            return;
        }

        Open(Type.Common_Message);

        ((DialogCommonMessage)array_root_dialog[5]).Set(
            _type
            , _message
            , _positive
            , _negative);

        array_root_dialog[5].gameObject.SetActive(true);

        // Close runs first. CloseWait then holds _close until is_open is false at the end of a
        // frame.
        array_root_dialog[5].ActClose = () =>
        {
            Close(Type.Common_Message);

            // If a message is queued, the delayed close reopens it in the same call that cleared
            // is_open. By the end of that frame is_open is true again, so this _close waits until
            // the whole queue has been shown and closed.
            CloseWait(_close);

        };
    }

    public void OpenSortSetting(Action _close)
    {
        Open(Type.Sort_Setting);

        ((DialogSortSetting)array_root_dialog[6]).Open();

        array_root_dialog[6].gameObject.SetActive(true);

        array_root_dialog[6].ActClose = () =>
        {
            // _close runs before the scale-down starts, while the dialog is still active. The
            // result dialogs instead pass _close to Close, so it runs after the animation delay.
            _close();

            Close(Type.Sort_Setting);

        };
    }

    public void OpenPlayerParameter(Action _close)
    {
        Open(Type.Player_Parameter);

        ((DialogParameter)array_root_dialog[7]).Open();

        array_root_dialog[7].gameObject.SetActive(true);

        array_root_dialog[7].ActClose = () =>
        {
            _close();

            Close(Type.Player_Parameter);

        };
    }

    public void OpenOutTimeColosseumResult(Action _close)
    {
        Open(Type.Colosseum_Result);

        ((DialogColosseumResult)array_root_dialog[8]).Open();

        array_root_dialog[8].gameObject.SetActive(true);

        array_root_dialog[8].ActClose = () =>
        {
            // Passing _close to Close delays it until the dialog is deactivated and any queued
            // message has been opened.
            Close(Type.Colosseum_Result,_close);
        };
    }

    public void OpenGreetingResult(Action _close)
    {
        Open(Type.Greeting_Result);

        ((DialogGreetingResult)array_root_dialog[10]).Open();

        array_root_dialog[10].gameObject.SetActive(true);

        array_root_dialog[10].ActClose = () =>
        {
            Close(Type.Greeting_Result,_close);
        };
    }

    public void OpenTogertherResult(Action _close)
    {
        Open(Type.Togerther_Result);

        ((DialogTogertherResult)array_root_dialog[11]).Open();

        array_root_dialog[11].gameObject.SetActive(true);

        array_root_dialog[11].ActClose = () =>
        {
            Close(Type.Togerther_Result, _close);
        };
    }
    public void OpenCheerResult(Action _close)
    {
        Open(Type.Cheer_Result);

        ((DialogCheerResult)array_root_dialog[12]).Open();

        array_root_dialog[12].gameObject.SetActive(true);

        array_root_dialog[12].ActClose = () =>
        {
            Close(Type.Cheer_Result, _close);
        };
    }

    public void OpenQuestExtraBonus(Action _close , bool _init_flg)
    {
        Open(Type.Quest_Extra_Bonus);

        // true runs the dialog's Init, false runs its ReOpen; the rest of the opening is the same
        // either way.
        if (_init_flg) ((DialogQuestExtraBonus)array_root_dialog[9]).Init();
        else ((DialogQuestExtraBonus)array_root_dialog[9]).ReOpen();

        array_root_dialog[9].gameObject.SetActive(true);

        array_root_dialog[9].ActClose = () =>
        {
            _close();

            Close(Type.Quest_Extra_Bonus);
        };
    }

    public void OpenNavigator(Action _close , ExcelData_Navigator.SceneType _scene)
    {
        // Unlike the other openers, this skips Open. Scale is set to one at once, and the backdrop
        // and is_open are not touched.
        array_root_dialog[(int)Type.Navigator].transform.SetLocalScaleToOne();

        array_root_dialog[(int)Type.Navigator].gameObject.SetActive(true);

        ((DialogNavigator)array_root_dialog[(int)Type.Navigator]).Open(_scene);

        // Closing only runs _close. There is no scale-down and no deactivation here, and the
        // dialog stays outside the queue and fade handling.
        array_root_dialog[(int)Type.Navigator].ActClose = () =>
        {
            _close();
        };
    }

    public void OpenCollectivelyReceive(Action _close, List<string> _list_str)
    {
        Open(Type.CollectivelyReceive);

        // Here the dialog is activated before its Open receives the strings, while most openers
        // fill data first.
        array_root_dialog[(int)Type.CollectivelyReceive].gameObject.SetActive(true);

        ((DialogCollectivelyReceive)array_root_dialog[(int)Type.CollectivelyReceive]).Open(_list_str);

        array_root_dialog[(int)Type.CollectivelyReceive].ActClose = () =>
        {
            Close(Type.CollectivelyReceive, _close);
        };
    }

    public void OpenBetaReward()
    {
        Open(Type.BetaReward);

        ((DialogBeta)array_root_dialog[(int)Type.BetaReward]).Open();

        array_root_dialog[(int)Type.BetaReward].gameObject.SetActive(true);

        array_root_dialog[(int)Type.BetaReward].ActClose = () =>
        {
            Close(Type.BetaReward);
        };
    }

    public void OpenEventPage(DialogEventPage.Type _type)
    {
        Open(Type.EventPage);

        ((DialogEventPage)array_root_dialog[(int)Type.EventPage]).OnClickOpen(_type);

        array_root_dialog[(int)Type.EventPage].gameObject.SetActive(true);

        array_root_dialog[(int)Type.EventPage].ActClose = () =>
        {
            Close(Type.EventPage);
        };
    }

    public void OpenEventReward(string _message , Action _close)
    {
        Open(Type.EventReward);

        ((DialogEventReward)array_root_dialog[(int)Type.EventReward]).Set(_message);

        array_root_dialog[(int)Type.EventReward].gameObject.SetActive(true);

        array_root_dialog[(int)Type.EventReward].ActClose = () =>
        {
            Close(Type.EventReward, _close);
        };
    }

    public void OpenEventPageQuest()
    {
        Open(Type.EventPage_Quest);

        ((DialogEventPageQuest)array_root_dialog[(int)Type.EventPage_Quest]).OnClickOpen();

        array_root_dialog[(int)Type.EventPage_Quest].gameObject.SetActive(true);

        array_root_dialog[(int)Type.EventPage_Quest].ActClose = () =>
        {
            Close(Type.EventPage_Quest);
        };
    }

    /// <summary>
    /// Sets is_open and advances open_serial before any animation, so a pending close delay can
    /// tell that a newer dialog has appeared.
    /// </summary>
    void Open(Type _type)
    {
        is_open = true;
        open_serial++;

        // A fade-out started by an earlier Close may still be running. Disabling it stops the
        // tween from overwriting the alpha set on the next line.
        TweenAlpha running_fade = sp_fade_back.GetComponent<TweenAlpha>();
        if (running_fade != null) running_fade.enabled = false;
        sp_fade_back.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
        // Dialogs rest at scale zero after DoInit or a Close, so this tween grows them to one with
        // an overshooting ease over COMMON_DIALOG_SPPED.
        array_root_dialog[(int)_type]._CommonOpen();
        iTween.ScaleTo(array_root_dialog[(int)_type].gameObject
            , iTween.Hash("x", 1.0f
                , "y", 1.0f
                , "time", WindowDefine.COMMON_DIALOG_SPPED
                , "easetype", iTween.EaseType.easeOutBack));
    }

    void Close(Type _type,Action _act = null)
    {
        array_root_dialog[(int)_type]._CommonClose();
        iTween.ScaleTo(array_root_dialog[(int)_type].gameObject
            , iTween.Hash("x", 0.0f
                , "y", 0.0f
                , "time", WindowDefine.COMMON_DIALOG_SPPED
                , "easetype", iTween.EaseType.easeInBack));

        // The backdrop fades only when nothing is queued and no chain is set; otherwise the dim
        // stays for the dialog that follows.
        if (queue_dialog.Count <= 0 && !is_disp_chain)
        {
            var af = TweenAlpha.Begin(sp_fade_back.gameObject , WindowDefine.COMMON_OPEN_FADE_SPEED,
                WindowDefine.COMMON_CLOSE_FADE_ALPHA);

            af.ignoreTimeScale = false;
        }


        // Example: Open A sets the serial to 1 and Close A captures 1. If B opens during the
        // delay, the serial becomes 2, so A's callback sees 1 ≠ 2 and leaves is_open true for B.
        int close_serial = open_serial;

        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
            {
                // Deactivation waits for the scale-down to finish, which takes the same
                // COMMON_DIALOG_SPPED time.
                array_root_dialog[(int)_type].gameObject.SetActive(false);

                if (close_serial == open_serial) is_open = false;

                // The !is_open check stops a queued message from opening on top of a dialog that
                // opened during the delay.
                if(!is_open && queue_dialog.Count > 0)
                {
                    CommonQueueData queue_data = queue_dialog.Dequeue();

                    OpenCommonMessage(
                        queue_data.type
                        , queue_data.message
                        , queue_data.act_close
                        , queue_data.act_positive
                        , queue_data.act_negative);
                }

                // _act runs last, after any queued message has already been reopened.
                if (_act != null)_act();
            });
    }

    /// <summary>
    /// Only Close reads this flag, and it does not reset it, so the caller must clear it again.
    /// </summary>
    public void ChainSet(bool _is_enable)
    {
        is_disp_chain = _is_enable;
    }

    /// <summary>
    /// Runs the same backdrop fade as Close, but without checking the queue or the chain flag.
    /// </summary>
    public void CloseFade()
    {
        var af = TweenAlpha.Begin(sp_fade_back.gameObject, WindowDefine.COMMON_OPEN_FADE_SPEED, 
            WindowDefine.COMMON_CLOSE_FADE_ALPHA);

        // With ignoreTimeScale false, the fade follows Time.timeScale, so it stalls while the game
        // is paused at scale zero.
        af.ignoreTimeScale = false;
    }

    /// <summary>
    /// Runs _act once no dialog is open; see the coroutine below for the timing.
    /// </summary>
    public void CloseWait(Action _act)
    {
        StartCoroutine(_CloseWait(_act));
    }
    IEnumerator _CloseWait(Action _act)
    {
        // If nothing is open when started, the loop never yields and _act runs at once inside
        // StartCoroutine. Otherwise the loop checks again at each frame end.
        while(is_open)
        {
            yield return new WaitForEndOfFrame();
        }

        if (_act != null) _act();
    }

    public override void DoUpdate()
    {
        // Only active dialogs are updated. Dialogs whose close delay has passed are inactive and
        // skipped.
        foreach (DialogBase task in array_root_dialog)
        {
            // get active
            if (task.gameObject.activeSelf)
                task.DoUpdate();

        }
    }

    public override void DoInit()
    {
        queue_dialog = new Queue<CommonQueueData>();

        foreach(BaseTask task in array_root_dialog)
        {
            // Each dialog is initialised, then shrunk to zero and hidden, which is the resting
            // state that Open scales up from.
            task.DoInit();
            task.transform.SetLocalScaleToZero();
            task.gameObject.SetActive(false);
        }
    }

	public override bool DoBack()
	{
		// Checks dialogs in array order and stops at the first active one that handles back, so a
		// lower index wins when several are open.
		foreach(BaseTask task in array_root_dialog)
		{
			if(task.gameObject.activeSelf && task.DoBack())
			{
				return true;
			}
		}

		return false;
	}
}
