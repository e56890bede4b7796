/*
 * Shows a sort-setting dialog. Open highlights the current setting and binds each button to
 * OnClickButton with its array index. A click highlights that frame and stores the index as the
 * Sort value immediately, so the button order must match the enum order. Enter only closes.
 */
using UnityEngine;

//NGUI UI;
using System;

public class DialogSortSetting : DialogBase
{
    public UISprite[] array_sp_frame;
    public UIButton[] array_button;

    public void Open()
    {
        for (int i = 0; i < array_sp_frame.Length; ++i)
        {
            array_sp_frame[i].color = i != (int)SystemSettingManager.SortSetting ? Color.white : ColorTable.SortFrameEnable;
        }

        for (int i = 0; i < array_button.Length; ++i)
        {
            EventDelegate ed = new EventDelegate(this, "OnClickButton");
            // Fills the first parameter of OnClickButton with the loop index, so each button
            // passes its own position when clicked.
            EventDelegate.Parameter param = ed.parameters[0];
            param.value = i;
            EventDelegate.Set(array_button[i].onClick, ed);
        }
    }

    public void OnClickButton(int _idx)
    {
        for (int i = 0; i < array_sp_frame.Length; ++i)
        {
            array_sp_frame[i].color = i != _idx ? Color.white : ColorTable.SortFrameEnable;
        }

        SystemSettingManager.SortSetting = (SystemSettingManager.Sort)_idx;
    }

    public void OnClickEnter()
    {
        act_close();
    }
}
