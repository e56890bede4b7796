using UnityEngine;

/// <summary>
/// Shows how many greetings other players sent since the last login, and the friend points they
/// gave (10 each, added at login).
/// </summary>
public class DialogGreetingResult : DialogBase
{
    public UILabel label_message;

    public UILabel label_fp;

    public void Open()
    {
        label_message.text = StringTable.DIALOG_GREETING_MESSAGE.Replace("<cnt>", SaveDataManager.temp_greeting_cnt.ToString());

        label_fp.text = (SaveDataManager.temp_greeting_cnt * 10).ToString();

        // Cleared so the batch is shown once.
        SaveDataManager.temp_greeting_cnt = 0;
    }

    public void OnClickClose()
    {
        act_close();
    }
}
