/*
 * Open puts the pending count in place of <cnt>, shows ten times that count as points (3 gives
 * "30"), then zeroes the count so the result is shown only once.
 */
using UnityEngine;

public class DialogTogertherResult : DialogBase
{

    public UILabel label_message;

    public UILabel label_fp;

    public void Open()
    {

        label_message.text = StringTable.DIALOG_TOGERTHER_MESSAGE.Replace("<cnt>", SaveDataManager.temp_togerther_cnt.ToString());

        label_fp.text = ( SaveDataManager.temp_togerther_cnt * 10 ).ToString();
        
        SaveDataManager.temp_togerther_cnt = 0;

    }


    public void OnClickClose()
    {
        act_close();
    }
}
