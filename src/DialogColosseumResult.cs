using UnityEngine;
using CommonLib;

/// <summary>
/// Shows the colosseum battles that other players fought against this player while away: the
/// server's win and loss counts minus the ones already shown.
/// </summary>
public class DialogColosseumResult : DialogBase
{
    public UILabel label_message;

    public UILabel label_result;

    public void Open()
    {
        int win = Mathf.Max(0, SaveDataManager.ColosseumWinCnt - SaveDataManager.LocalWinCnt);
        int lose = Mathf.Max(0, SaveDataManager.ColosseumLoseCnt - SaveDataManager.LocalLoseCnt);

        label_message.text = StringTable.DIALOG_COLOSSEUM_MESSAGE.Replace("<battle_num>", (win + lose).ToString());
        label_result.text = StringTable.DIALOG_COLOSSEUM_RESULT
            .Replace("<win>", win.ToString())
            .Replace("<lose>", lose.ToString());

        // The shown counts become the local ones, so Scene_Home's check passes on the next round
        // of its result chain and each batch is shown only once.
        SaveDataManager.LocalWinCnt = SaveDataManager.ColosseumWinCnt;
        SaveDataManager.LocalLoseCnt = SaveDataManager.ColosseumLoseCnt;
        Singleton<SaveDataManager>.Instance.Save();
    }

    public void OnClickClose()
    {
        act_close();
    }
}
