using UnityEngine;
using System;
using CommonLib;

/// <summary>
/// The message window that DialogManager.OpenCommonMessage shows. The type picks the buttons;
/// each button closes the dialog and answers with the callback the opener gave for it.
/// </summary>
public class DialogCommonMessage : DialogBase
{
    public enum Type
    {
        /// <summary>
        /// Only the close button.
        /// </summary>
        Simple_Close,

        /// <summary>
        /// One OK button (positive).
        /// </summary>
        OK,
        OK_ONLY,

        /// <summary>
        /// Yes (positive) and no (negative).
        /// </summary>
        Ok,
        YES_NO,
        YES_OR_NO,
        Confirm,
        Stamina_Select,

        /// <summary>
        /// To the shop (positive) and the close button.
        /// </summary>
        SHOP,
        YES_OR_NO_SHOP,
        Shortage_Currency,

        /// <summary>
        /// To the shop (positive), to the inventory (negative) and the close button.
        /// </summary>
        Slot_Select,
        YES_OR_NO_SECOND_WAY,
    }

    public UILabel label_message;

    // One root per button layout; Set shows the one the type uses.
    public GameObject obj_buttons_ok;
    public GameObject obj_buttons_yes_no;
    public GameObject obj_buttons_shop;
    public GameObject obj_buttons_second_way;

    Action act_positive = null;
    Action act_negative = null;

    /// <summary>
    /// Either callback may be null; its button then only closes the dialog.
    /// </summary>
    public void Set(Type _type, string _message, Action _positive, Action _negative)
    {
        label_message.text = _message;

        act_positive = _positive;
        act_negative = _negative;

        bool is_ok = false;
        bool is_yes_no = false;
        bool is_shop = false;
        bool is_second_way = false;

        switch (_type)
        {
            case Type.OK:
            case Type.OK_ONLY:
                is_ok = true;
                break;

            case Type.Ok:
            case Type.YES_NO:
            case Type.YES_OR_NO:
            case Type.Confirm:
            case Type.Stamina_Select:
                is_yes_no = true;
                break;

            case Type.SHOP:
            case Type.YES_OR_NO_SHOP:
            case Type.Shortage_Currency:
                is_shop = true;
                break;

            case Type.Slot_Select:
            case Type.YES_OR_NO_SECOND_WAY:
                is_second_way = true;
                break;
        }

        obj_buttons_ok.SetActive(is_ok);
        obj_buttons_yes_no.SetActive(is_yes_no);
        obj_buttons_shop.SetActive(is_shop);
        obj_buttons_second_way.SetActive(is_second_way);

        // The OK and yes/no layouts close through their own buttons; the others keep the close
        // button, whose fade-in Open has already started.
        if (obj_close != null)
            obj_close.SetActive(_type == Type.Simple_Close || is_shop || is_second_way);
    }

    /// <summary>
    /// OK, yes, or to the shop.
    /// </summary>
    public void OnClickPositive()
    {
        Answer(act_positive);
    }

    /// <summary>
    /// No, or to the inventory.
    /// </summary>
    public void OnClickNegative()
    {
        Answer(act_negative);
    }

    /// <summary>
    /// The close button: the opener's close action is the only answer.
    /// </summary>
    public void OnClickClose()
    {
        Answer(null);
    }

    void Answer(Action _act)
    {
        act_positive = null;
        act_negative = null;

        act_close();

        // The answer runs once the dialog has shrunk away and no dialog is open, right after the
        // opener's close action, which was queued first. A negative answer can so undo what the
        // close action did, as the gacha's touch block needs.
        if (_act != null)
            Singleton<DialogManager>.Instance.CloseWait(_act);
    }

    public override bool DoBack()
    {
        // The player has to answer with a button; the back key does nothing else while the
        // message is up.
        return true;
    }
}
