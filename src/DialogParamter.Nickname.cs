/*
 * Handles a single nickname row: on click, if a handler is set, it clears the row's new mark,
 * records and saves the nickname's OrignName as confirmed, and then passes the row's id to
 * act_click.
 */
using UnityEngine;
using System;
using CommonLib;

public class DialogParameterNicknameRow : MonoBehaviour
{
    public int id = -1;
    public UILabel label = null;
    public UISprite sp_frame = null;
    public UISprite sp_new = null;

    public Action<int> act_click = null;

    public void OnClick()
    {
        if (act_click != null)
        {
            sp_new.enabled = false;
            Singleton<SaveDataManager>.Instance.SetConfirmedNickname(DatabaseManager.NickName.GetDataAtId(id).OrignName);
            Singleton<SaveDataManager>.Instance.Save();
            act_click(id);
        }
    }
}
