using UnityEngine;

/// <summary>
/// Shows the event reward text that EventRewardManager built.
/// </summary>
public class DialogEventReward : DialogBase
{
    public UILabel label_message;

    public void Set(string _message)
    {
        label_message.text = _message;
    }

    public void OnClickClose()
    {
        act_close();
    }
}
