using UnityEngine;
using CommonLib;
using static ExcelData_Item;

/// <summary>
/// Buy dialog for one shop item: the player sets how many with plus and minus, then buys. Items
/// priced in gold are paid locally; items priced in orbs are paid through the server first.
/// </summary>
public class DialogItemBuy : DialogBase
{
    public UILabel label_name;
    public UILabel label_message;
    public UILabel label_cnt;
    public UILabel label_total;
    public UISprite sp_currency;

    ExcelData_Item.ItemData data;

    int cnt = 1;
    int cnt_max = 1;

    public void SetData(ExcelData_Item.ItemData _data)
    {
        data = _data;
        cnt = 1;

        // The count is limited by the free slots of the item's kind. The shop row lets a buy
        // through when the slots are exactly full, so at least one can always be chosen.
        int free = IsEquipCategory(data.category)
            ? SaveDataManager.ItemEquipSlotMax - SaveDataManager.ItemEquipSlotCurrent
            : SaveDataManager.ItemConsumeSlotMax - SaveDataManager.ItemConsumeSlotCurrent;
        cnt_max = Mathf.Max(1, free);

        label_name.text = data.name;

        // Same icons as the shop row.
        sp_currency.spriteName = data.buy_type == BuyType.JEWEL ? "dp_coin" : "Jewel";

        Refresh();
    }

    int TotalPrice { get { return data.price_buy * cnt; } }

    string CurrencyName
    {
        get { return data.buy_type == BuyType.JEWEL ? StringTable.DIALOG_BUY_ITEM_JW : StringTable.DIALOG_BUY_ITEM_DP; }
    }

    void Refresh()
    {
        string price = TotalPrice.ToString() + CurrencyName;

        label_cnt.text = cnt.ToString();
        label_total.text = StringTable.DIALOG_BUY_ITEM_TOTAL + price;
        label_message.text = StringTable.LAYOUT_ITEM_BUY_CATION
            .Replace("<item>", data.name)
            .Replace("<num>", cnt.ToString())
            .Replace("<price>", price);
    }

    public void OnClickPlus()
    {
        if (cnt < cnt_max)
            cnt++;

        Refresh();
    }

    public void OnClickMinus()
    {
        if (cnt > 1)
            cnt--;

        Refresh();
    }

    public void OnClickBuy()
    {
        int total = TotalPrice;
        int num = cnt;
        DialogManager dm = Singleton<DialogManager>.Instance;

        switch (data.buy_type)
        {
            case BuyType.JEWEL:
                if (SaveDataManager.Gold < total)
                {
                    // Opened while this dialog is still up, so the manager queues it and shows it
                    // once this one has closed.
                    dm.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.SHORTAGE_JW, () => { });
                    act_close();
                    return;
                }

                SaveDataManager.Gold -= total;
                AddItems(num);
                act_close();
                break;

            case BuyType.IAB_CURRENCY:
                if (SaveDataManager.Orb < total)
                {
                    dm.OpenCommonMessage(DialogCommonMessage.Type.Shortage_Currency, StringTable.SHORTAGE_DP,
                        () => { },
                        () =>
                        {
                            Singleton<Scene_Home>.Instance.OnClickShop();
                            Singleton<Layout_Shop>.Instance.OnClickBuyCurrency();
                        },
                        null);
                    act_close();
                    return;
                }

                // Orbs live on the server: the new total is sent first, and the orbs are spent
                // and the items given only when it is accepted. The chain keeps the backdrop up
                // from this dialog through the connection.
                dm.ChainSet(true);
                act_close();

                dm.StartConnect((NiftyNetwork.ReturnData _data) =>
                {
                    if (!_data.success)
                    {
                        Singleton<Layout_Etc>.Instance.LoadTitleScene();
                        return;
                    }

                    SaveDataManager.Orb -= total;
                    AddItems(num);

                    dm.ChainSet(false);
                    dm.CloseFade();
                }).CallSetOrb(SaveDataManager.Orb - total);
                break;
        }
    }

    void AddItems(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            ItemManager.Add(data.id);
        }

        Singleton<SaveDataManager>.Instance.Save();
    }

    public void OnClickClose()
    {
        act_close();
    }

    public override bool DoBack()
    {
        OnClickClose();

        return true;
    }
}
