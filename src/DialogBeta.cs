using UnityEngine;

/// <summary>
/// Lists the beta rewards: one for playing the beta and one for clearing it.
/// </summary>
public class DialogBeta : DialogBase
{
    public UILabel label_normal_reward;

    public UILabel label_clear_reward;

    public void Open()
    {
        label_normal_reward.text = StringTable.BETA_NORMAL_REWARD;
        label_clear_reward.text = StringTable.BETA_CLEAR_REWARD;
    }

    public void OnClickClose()
    {
        act_close();
    }
}
