/*
 * Fills one row of a shop item list. SetData stores the item, creates an ItemUnit child on the
 * first call and reuses it after that, then writes the name, price, currency icon and highest stat
 * into the labels. SetData must run before the other methods, because SetBackEffect, OnClickBuy
 * and OnClickDetail read the stored item or unit. OnClickBuy compares slot counts and opens either
 * a slot dialog or the buy dialog.
 */
using UnityEngine;
using CommonLib;
using static ExcelData_Item;

/// <summary>
/// アイテム一覧(ハード課金)Row.
/// </summary>
public class Shop_ItemList_Row : MonoBehaviour
{
    /// <summary>
    /// ステータス種別.
    /// </summary>
    private enum Status
    {
        /// <summary>
        /// Values start at 0 and follow the order of the stat array built in SetData, so an index
        /// in that array casts straight to this enum.
        /// </summary>
        ATK = 0,    ///< ATK.
        DEF,        ///< DEF.
        MAT,        ///< MAT.
        MDF,        ///< MDF.
        SPD,        ///< SPD.
        _MAX,       ///< 最大値.
    }

    public UILabel  label_name;         ///< NameLabel.
    public UILabel  label_price;        ///< Priceラベル.
    public UILabel  label_status;       ///< Statusラベル.
    public UISprite sp_icon;            ///< アイコンスプライト.

    private ExcelData_Item.ItemData data;                               ///< 表示データ.
    private ItemUnit item_unit;                                         ///< ItemUnit.
    private readonly float offset_icon = 30f;                             ///< アイコンの座標オフセット.
    private readonly Vector3 pos_icon_def = new Vector3(156f, -51f, 0f);  ///< アイコンの基礎座標.
    private readonly Vector3 pos_item_unit = new Vector3(-348f, 0f, 0f);  ///< ItemUnitの座標.

    /// <summary>
    /// データを設定.
    /// </summary>
    /// <param name="_data">アイテムのデータ.</param>
    public void SetData(ExcelData_Item.ItemData _data)
    {
        data = _data;

        // ItemUnit生成.
        if (item_unit == null)
        {
            // The unit is created only once, so a row given new data keeps and reuses the same
            // child object.
            GameObject obj = PrefabManager.CreateInstance(gameObject, PrefabManager.LIST_ITEM_UNIT);
            obj.transform.SetLocalPosition(pos_item_unit);
            item_unit = obj.GetComponent<ItemUnit>();
        }
        item_unit.SetData(_data);
        // Turns off the unit's col after each SetData call, so the copy shown in this row stays
        // disabled.
        item_unit.col.enabled = false;

        // 表示セット.
        label_name.text = _data.name;
        // Only these two buy types set the price and icon; any other type leaves the text and
        // sprite from earlier data.
        switch (data.buy_type)
        {
            case BuyType.JEWEL:
                label_price.text = _data.price_buy.ToString();
                sp_icon.spriteName = "dp_coin";
                break;

            case BuyType.IAB_CURRENCY:
                label_price.text = _data.price_buy.ToString();
                sp_icon.spriteName = "Jewel";
                break;
        }
        // labelの座標を調整.
        sp_icon.transform.SetLocalPositionX(pos_icon_def.x - offset_icon * label_price.text.Length);

        // ステータスはもっとも高いもの.
        if (data.category == Category.CONSUME)
        {
            label_status.text = string.Empty;
        }
        else
        {
            // Each stat is shown multiplied by 10, so an atk of 7 is written as 70.
            int[] ary = new int[(int)Status._MAX]{ _data.atk * 10, _data.def * 10, _data.mat * 10,
                                                   _data.mdf * 10, _data.spd * 10 };
            int max_idx = 0;
            for (int i = 0; i < (int)Status._MAX; i++)
            {
                // The strict comparison keeps the earlier stat on a tie: if atk and def are both
                // 5, ATK wins, and if all five are 0, ATK with 0 is shown.
                if (ary[i] > ary[max_idx])
                {
                    max_idx = i;
                }
            }
            switch ((Status)max_idx)
            {
                case Status.ATK:
                    label_status.text = StringTable.LAYOUT_ITEM_SHOP_STATUS_ATK.Replace("<num>", ary[max_idx].ToString());
                    break;

                case Status.DEF:
                    label_status.text = StringTable.LAYOUT_ITEM_SHOP_STATUS_DEF.Replace("<num>", ary[max_idx].ToString());
                    break;

                case Status.MAT:
                    label_status.text = StringTable.LAYOUT_ITEM_SHOP_STATUS_MAT.Replace("<num>", ary[max_idx].ToString());
                    break;

                case Status.MDF:
                    label_status.text = StringTable.LAYOUT_ITEM_SHOP_STATUS_MDF.Replace("<num>", ary[max_idx].ToString());
                    break;

                case Status.SPD:
                    label_status.text = StringTable.LAYOUT_ITEM_SHOP_STATUS_SPD.Replace("<num>", ary[max_idx].ToString());
                    break;
            }
        }
    }

    public void SetBackEffect(float _delay)
    {
        // Does nothing until SetData has created the unit.
        if (item_unit != default(ItemUnit))
            item_unit.SetBackEffect(_delay, false);
    }

    public void OnClickBuy()
    {
        // The equip slot check runs first, so when both kinds are over their limit, only the equip
        // message opens. The second callback calls Scene_Home.OnClickShop and the third calls
        // OnClickItem.
        if (SaveDataManager.ItemEquipSlotCurrent > SaveDataManager.ItemEquipSlotMax)
        {
            Singleton<DialogManager>.Instance.OpenCommonMessage(
                DialogCommonMessage.Type.Slot_Select, StringTable.SHOTAGE_ITEM_EQUIP_SLOT,
                () => { return; },
                () => { Singleton<Scene_Home>.Instance.OnClickShop(); },
                () => { Singleton<Scene_Home>.Instance.OnClickItem(); });
        }
        else if (SaveDataManager.ItemConsumeSlotCurrent > SaveDataManager.ItemConsumeSlotMax)
        {
            Singleton<DialogManager>.Instance.OpenCommonMessage(
                DialogCommonMessage.Type.Slot_Select, StringTable.SHOTAGE_ITEM_CONSUME_SLOT,
                () => { return; },
                () => { Singleton<Scene_Home>.Instance.OnClickShop(); },
                () => { Singleton<Scene_Home>.Instance.OnClickItem(); });
        }
        else
        {
            // Opens the buy dialog only when neither slot count is over its maximum.
            Singleton<DialogManager>.Instance.OpenItemBuy(data);
        }
    }

    /// <summary>
    /// Rowをクリックされた際に呼ばれる処理.
    /// </summary>
    public void OnClickDetail()
    {
        ItemManager.OpenDetail(data.id);
    }
}
