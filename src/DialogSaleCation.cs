/*
 * Shows a sale confirmation that fills the caption template with the item count and price and
 * stores two callbacks. Each button runs its callback and then closes the dialog, so Set must be
 * called first.
 */
using UnityEngine;

//NGUI UI

public class DialogSaleCation : DialogBase
{
    public UILabel label_cation = null;

    System.Action act_sale = null;
    System.Action act_cancel = null;

    public void Set(int _cnt, int _price, System.Action _sale, System.Action _cancel)
    {
        string cation = StringTable.DIALOG_SALE_CATION;

        cation = cation.Replace("<select>", _cnt.ToString());
        cation = cation.Replace("<price>", _price.ToString());

        label_cation.text = cation;

        act_sale = _sale;
        act_cancel = _cancel;
    }

    public void OnClickClose()
    {
        act_cancel();
        act_close();
    }

    public void OnClickSale()
    {
        act_sale();

        act_close();
    }
}
