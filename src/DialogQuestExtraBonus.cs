/*
 * Offers two one-time bonuses after a quest, doubling gold or experience after a rewarded video
 * ad. Colliders lock the other buttons while an ad plays and restore them on either outcome. The
 * experience bonus is disabled in areas of type EXPERIENCE.
 */
using UnityEngine;

//NGUI UI
using CommonLib;

public class DialogQuestExtraBonus : DialogBase
{
    public GameObject obj_root = null;
    public UIWidget widget_exp = null;
    public BoxCollider col_exp = null;

    public UIWidget widget_gold = null;
    public BoxCollider col_gold = null;

    public BoxCollider col_close = null;

    public UILabel label_gold = null;
    public UILabel label_exp = null;

    public UILabel label_exp_cation = null;

    bool is_close = false;

    public void Init()
    {
        widget_exp.alpha = 1.0f;
        widget_gold.alpha = 1.0f;

        col_exp.enabled = true;
        col_gold.enabled = true;

        label_gold.enabled = false;
        label_exp.enabled = false;

        col_close.enabled = true;

        // is_close blocks repeated close requests until Init or ReOpen clears it.
        is_close = false;

        label_exp_cation.enabled = false;

        if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EXPERIENCE)
        {
            label_exp_cation.enabled = true;

            widget_exp.alpha = 0.5f;

            col_exp.enabled = false;
        }

    }

    public void ReOpen()
    {
        is_close = false;
    }

    public void OnClickGoldBonus()
    {
        col_gold.enabled = false;

        // Remembers whether the experience button was usable so both ad outcomes can restore it,
        // including the disabled state in experience areas.
        var is_enabled = col_exp.enabled;

        col_exp.enabled = false;

        col_close.enabled = false;

        AdManager.Instance.PlayVideoAd(
            () =>
            {
                widget_gold.alpha = 0.5f;

                label_gold.enabled = true;

                // Only a successful ad doubles the gold, and the gold button stays disabled so the
                // bonus is used only once.
                MainGameManager.CurrentGold *= 2;

                col_exp.enabled = is_enabled;

                col_close.enabled = true;
            },
            () =>
            {
                // When the ad does not complete, the gold button becomes clickable again so the
                // player can retry.
                col_gold.enabled = true;

                col_exp.enabled = is_enabled;

                col_close.enabled = true;
            });
    }

    public void OnClickExpBonus()
    {
        col_exp.enabled = false;

        var is_enabled = col_gold.enabled;

        col_gold.enabled = false;

        col_close.enabled = false;

        AdManager.Instance.PlayVideoAd_OtherTake(
            () =>
            {
                widget_exp.alpha = 0.5f;

                label_exp.enabled = true;

                MainGameManager.CurrentExp *= 2;

                col_gold.enabled = is_enabled;

                col_close.enabled = true;
            },
            () =>
            {
                col_exp.enabled = true;

                col_gold.enabled = is_enabled;

                col_close.enabled = true;
            });
    }

    public void OnClickClose()
    {
        if (is_close)
        {
            return;
        }

        is_close = true;

        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            // The clear layout is hidden only when both bonus buttons are disabled, which also
            // happens after the gold bonus in an experience area.
            if (!col_gold.enabled && !col_exp.enabled)
            {
                Singleton<UiMainGame>.Instance.HideClearLayout();
            }

            act_close();
        });
    }

    public override bool DoBack()
    {
        OnClickClose();

        return true;
    }
}
