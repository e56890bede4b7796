using UnityEngine;
using System;
using CommonLib;

/// <summary>
/// Base of the dialogs that DialogManager holds in array_root_dialog. The manager runs their
/// DoInit, DoUpdate and DoBack, calls _CommonOpen and _CommonClose around its scale tweens, and
/// hands each dialog its close action through ActClose; the dialog's buttons call act_close when
/// the player is done with it.
/// </summary>
public class DialogBase : BaseTask
{
    /// <summary>
    /// The close button, if the dialog has one. It is hidden when the dialog opens and fades in
    /// once the dialog has grown, so it cannot be pressed while the dialog is still opening.
    /// </summary>
    public GameObject obj_close = null;

    /// <summary>
    /// Set by whoever opened the dialog; it is not checked for null, so the opener must set it
    /// before any button can be pressed.
    /// </summary>
    protected Action act_close = null;

    public Action ActClose { get { return act_close; } set { act_close = value; } }

    TweenAlpha tw_close_alpha = null;

    bool is_open = false;

    public void _CommonOpen()
    {
        is_open = true;

        if (obj_close == null)
            return;

        obj_close.SetActive(true);

        // A zero-duration tween to alpha 0 hides the button at once.
        tw_close_alpha = TweenAlpha.Begin(obj_close, 0.0f, 0.0f);
        tw_close_alpha.ignoreTimeScale = false;

        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            // A dialog closed before the delay ended keeps its button hidden.
            if (!is_open || obj_close == null)
                return;

            tw_close_alpha = TweenAlpha.Begin(obj_close, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f);
        });
    }

    public void _CommonClose()
    {
        is_open = false;
    }
}
