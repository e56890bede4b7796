using UnityEngine;

/// <summary>
/// Shows the players who cheered this player since the last login, one name a row, and what the
/// cheers gave at login: 100 friend points and one colosseum ticket each.
/// </summary>
public class DialogCheerResult : DialogBase
{
    public UILabel label_fp;

    public UILabel label_ticket;

    /// <summary>
    /// Names beyond the number of rows are not shown.
    /// </summary>
    public CheerResultRow[] array_row;

    public void Open()
    {
        int cnt = SaveDataManager.temp_cheer_cnt;

        label_fp.text = StringTable.DIALOG_CHEER_FP.Replace("<fp>", (cnt * 100).ToString());
        label_ticket.text = StringTable.DIALOG_CHEER_TICKET.Replace("<ticket>", cnt.ToString());

        var list_name = SaveDataManager.temp_list_cheer_name;
        for (int i = 0; i < array_row.Length; ++i)
        {
            bool is_use = list_name != null && i < list_name.Count;

            array_row[i].gameObject.SetActive(is_use);
            if (is_use)
                array_row[i].label_name.text = list_name[i];
        }

        // Cleared so the batch is shown once.
        SaveDataManager.temp_cheer_cnt = 0;
    }

    public void OnClickClose()
    {
        act_close();
    }
}
