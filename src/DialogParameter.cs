/*
 * Drives a two-tab parameter dialog. One tab hosts the Layout_Alloc allocation view, and the other
 * shows a scrolling grid of nickname rows that the player can pick from. Open builds the grid from
 * DatabaseManager.NickName while is_nickname_list_init is false, and then refreshes the labels
 * from achievement and save data. It also wires layout_alloc's callbacks to window_parameter and
 * starts on the allocation tab. A row click stores current_id, which OnClickEnterNickname later
 * saves. A notify badge compares the achieved-nickname count with the count saved when the
 * nickname tab was last opened.
 */
using UnityEngine;

//NGUI UI
using System;
using System.Collections.Generic;
using CommonLib;

public class DialogParameter : DialogBase
{
    public GameObject prefab_row;

    public GameObject obj_alloc;
    public GameObject obj_nickname;

    public GameObject obj_status;
    public GameObject obj_notify;

    public UIWidget widget_enter_button_alloc = null;
    public BoxCollider col_enter_button_alloc = null;

    public UIWidget widget_enter_button_nickname = null;
    public BoxCollider col_enter_button_nickname = null;

    public GameObject obj_enter_button_alloc = null;
    public GameObject obj_enter_button_nickname = null;

    public UISprite sp_button_nickname = null;
    public UISprite sp_button_alloc = null;

    public BoxCollider col_button_nickname = null;
    public BoxCollider col_button_alloc = null;

    public Window_Parameter window_parameter = null;
    public Layout_Alloc layout_alloc = null;

    public UIScrollView scroll_view = null;
    public UISprite sp_dummy = null;
    public BoxCollider col_dummy = null;

    public UILabel label_current_nickname = null;
    public UILabel label_current_text = null;

    /// <summary>
    /// Rows in creation order, so the index in this list equals each row's id and its nickname data
    /// id.
    /// </summary>
    List<DialogParameterNicknameRow> list_row = null;

    /// <summary>
    /// Grid origins for the two columns; each pair of entries shares one row, and rows are spaced
    /// row_offset apart downward.
    /// </summary>
    readonly Vector3 pos_start_left = new Vector3(-126.0f, 243.0f, 0);
    readonly Vector3 pos_start_right = new Vector3(139.0f, 243.0f, 0);
    readonly float row_offset = 119.0f;

    /// <summary>
    /// Gates the grid-building block in Open.
    /// </summary>
    bool is_nickname_list_init = false;

    private ExcelData_Nickname.NicknameData nickname_data = null;

    private ExcelData_Nickname excel_data = null;

    /// <summary>
    /// The nickname highlighted in the grid; it is set from the save data in Open and from row
    /// clicks, and is read by OnClickEnterNickname.
    /// </summary>
    private int current_id = -1;

    /// <summary>
    /// Base size of the invisible drag area behind the rows; the height grows when the list is
    /// longer than this.
    /// </summary>
    private readonly float DUMMY_SIZE_WIDTH = 500.0f;
    private readonly float DUMMY_SIZE_HEIGHT = 670.0f;

    public void Open()
    {
        if (is_nickname_list_init == false)
        {
            list_row = new List<DialogParameterNicknameRow>();

            //初期化
            foreach (Transform child in scroll_view.transform)
            {
                // The child named exactly "_dummy" is the drag-area sprite and is kept; every
                // other child is an old row and is destroyed.
                if (string.Compare(child.name, "_dummy") == 0)
                {
                    continue;
                }

                GameObject.Destroy(child.gameObject);
            }

            excel_data = DatabaseManager.NickName;

            for (int i = 0; i < excel_data.GetDataCnt(0); ++i)
            {
                GameObject obj = NGUITools.AddChild(scroll_view.gameObject, prefab_row);
                DialogParameterNicknameRow script = obj.GetComponent<DialogParameterNicknameRow>();

                // Even indices go to the left column and odd ones to the right, and integer
                // division gives the row. For example, i = 5 lands in the right column at y = 243
                // - 119 * 2 = 5, level with i = 4 on the left.
                if (i % 2 == 0)
                {
                    obj.transform.SetLocalPosition(
                        pos_start_left.x,
                        pos_start_left.y - row_offset * (i / 2),
                        pos_start_left.z);
                }
                else
                {
                    obj.transform.SetLocalPosition(
                        pos_start_right.x,
                        pos_start_right.y - row_offset * (i / 2),
                        pos_start_right.z);
                }

                script.id = i;
                // The click handler shows the clicked nickname's caption. It enables the enter
                // button only if that nickname is achieved and its OrignName differs from the
                // player's current nickname. Unachieved nicknames show the unknown caption with
                // the button dimmed and disabled.
                script.act_click = (int _id) =>
                {
                    nickname_data = DatabaseManager.NickName.GetDataAtId(_id);

                    if (AchievementManager.IsNicknameAchieve(_id))
                    {
                        label_current_nickname.text = StringTable.DIALOG_NICKNAME_CAPTION.Replace("<nickname>", nickname_data.Name);

                        if (SystemCalc.CheckMatch(PlayerManager.Nickname, nickname_data.OrignName))
                        {
                            widget_enter_button_nickname.alpha = 0.5f;
                            col_enter_button_nickname.enabled = false;
                        }
                        else
                        {
                            widget_enter_button_nickname.alpha = 1.0f;
                            col_enter_button_nickname.enabled = true;
                        }
                    }
                    else
                    {
                        label_current_nickname.text = StringTable.DIALOG_NICKNAME_CAPTION.Replace("<nickname>", StringTable.DIALOG_NICKNAME_UNKNOWN);
                        widget_enter_button_nickname.alpha = 0.5f;
                        col_enter_button_nickname.enabled = false;
                    }

                    label_current_text.text = nickname_data.text;

                    for (int n = 0; n < list_row.Count; ++n)
                    {
                        // Highlights only the clicked row; this works because row ids match their
                        // list indices.
                        list_row[n].sp_frame.color = _id != n ? Color.white : ColorTable.SortFrameEnable;
                    }

                    current_id = _id;
                };

                list_row.Add(script);
            }

			// Each entry adds half a row (59.5) of height, and the expression reduces to the
			// larger of 670 and 59.5 times the count. For example, 30 entries give 1785, while 10
			// entries give 595, which stays at 670.
			float dummy_size_height = DUMMY_SIZE_HEIGHT < Mathf.Abs(row_offset / 2.0f) * (excel_data.GetDataCnt(0)) ?
				DUMMY_SIZE_HEIGHT + (Mathf.Abs(row_offset / 2.0f) * (excel_data.GetDataCnt(0)) - DUMMY_SIZE_HEIGHT)
				: DUMMY_SIZE_HEIGHT;

            sp_dummy.SetRect(0, 0, DUMMY_SIZE_WIDTH, dummy_size_height);
            sp_dummy.transform.SetLocalPositionX(0);
            // Lowers the sprite's centre by half the extra height so the added length extends
            // downward; a height of 1785 gives y = -557.5.
            sp_dummy.transform.SetLocalPositionY(-((dummy_size_height - DUMMY_SIZE_HEIGHT) / 2.0f));
			// The collider gets the same size as the sprite, so dragging works over the whole list
			// length.
			col_dummy.size = new Vector3 (DUMMY_SIZE_WIDTH, dummy_size_height);
        }

        AchievementManager.CalcNickname();

        // Each Open resets the highlighted nickname to the saved selection, discarding any
        // unconfirmed click from an earlier visit.
        current_id = SaveDataManager.NicknameId;
        nickname_data = DatabaseManager.NickName.GetDataAtId(current_id);

        if (AchievementManager.IsNicknameAchieve(current_id))
        {
            label_current_nickname.text = StringTable.DIALOG_NICKNAME_CAPTION.Replace("<nickname>", nickname_data.Name);
        }
        else
        {
            label_current_nickname.text = StringTable.DIALOG_NICKNAME_CAPTION.Replace("<nickname>", StringTable.DIALOG_NICKNAME_UNKNOWN);
        }

        label_current_text.text = nickname_data.text;

        // Refreshes every row on each Open. An achieved row shows its name in white, with the new
        // mark shown unless its OrignName is recorded as confirmed. An unachieved row is grey,
        // shows the unknown text and has no new mark.
        for (int i = 0; i < list_row.Count; ++i)
        {
            if (AchievementManager.IsNicknameAchieve(i))
            {
                list_row[i].label.text = excel_data.GetDataAtId(i).Name;
                list_row[i].label.color = Color.white;
                list_row[i].sp_new.enabled = !Singleton<SaveDataManager>.Instance.IsCheckNicknameConfirmed(excel_data.GetDataAtId(i).OrignName);
            }
            else
            {
                list_row[i].label.text = StringTable.DIALOG_NICKNAME_UNKNOWN;
                list_row[i].label.color = Color.gray;
                list_row[i].sp_new.enabled = false;
            }

            list_row[i].sp_frame.color = current_id != i ? Color.white : ColorTable.SortFrameEnable;
        }

        window_parameter.RefreshData();

        obj_nickname.SetActive(false);

        // The dialog always opens on the allocation tab, with the nickname panel hidden.
        obj_alloc.SetActive(true);
        layout_alloc.Set();

        layout_alloc.act_fx = () =>
        {
            window_parameter.Fx(layout_alloc.list_adds);
        };

        layout_alloc.act_refresh = () =>
        {
            window_parameter.RefreshData(layout_alloc);
        };

        // Layout_Alloc reports whether an allocation can be entered. Stopping iTween first keeps a
        // running tween from overwriting the alpha set here: 1.0 with the collider on, or 0.5 with
        // it off.
        layout_alloc.act_alloc = (bool _is_enter)=>
        {
            if (_is_enter)
            {
                col_enter_button_alloc.enabled = true;
                iTween.Stop(obj_enter_button_alloc);
                widget_enter_button_alloc.alpha = 1.0f;
            }
            else
            {
                col_enter_button_alloc.enabled = false;
                iTween.Stop(obj_enter_button_alloc);
                widget_enter_button_alloc.alpha = 0.5f;
            }
        };

        obj_enter_button_alloc.SetActive(true);
        // The allocation enter button starts invisible and unclickable, and fades to the dimmed
        // 0.5 alpha once the dialog's grow time has passed.
        var tw_alpha = TweenAlpha.Begin(obj_enter_button_alloc, 0.0f, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        col_enter_button_alloc.enabled = false;
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            tw_alpha = TweenAlpha.Begin(obj_enter_button_alloc, WindowDefine.DIALOG_CLOSE_BUTTON, 0.5f);
        });

        // The active tab's button is highlighted and its collider is turned off so it cannot be
        // selected again; the other tab's button stays clickable.
        sp_button_nickname.color = Color.white;
        col_button_nickname.enabled = true;

        sp_button_alloc.color = ColorTable.SortFrameEnable;
        col_button_alloc.enabled = false;

        scroll_view.ResetPosition();

        // The badge shows only when more nicknames are achieved now than the count stored by
        // OnClickNickname.
        obj_notify.SetActive(SaveDataManager.NicknameCnt < GetCurrentNicknameCnt());
    }

    /// <summary>
    /// Switches to the nickname tab. The highlight and collider states of the tab buttons swap, and
    /// the nickname panel scales in over 0.2 seconds. The enter button stays disabled until a row
    /// click enables it. Storing and saving the achieved count here is what clears the notify badge
    /// on later Opens.
    /// </summary>
    public void OnClickNickname()
    {
        sp_button_nickname.color = ColorTable.SortFrameEnable;
        col_button_nickname.enabled = false;

        sp_button_alloc.color = Color.white;
        col_button_alloc.enabled = true;


        obj_enter_button_nickname.SetActive(true);
        var tw_alpha = TweenAlpha.Begin(obj_enter_button_nickname, 0.0f, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            tw_alpha = TweenAlpha.Begin(obj_enter_button_nickname, WindowDefine.DIALOG_CLOSE_BUTTON, 0.5f);
        });

        obj_alloc.SetActive(false);
        obj_nickname.SetActive(true);

        obj_nickname.transform.SetLocalScaleToZero();
        iTween.ScaleTo(
            obj_nickname,
            iTween.Hash(
                "x", 1.0f, "y", 1.0f,
                "time", 0.2f,
                "easetype", iTween.EaseType.easeOutBack));

        scroll_view.ResetPosition();

        col_enter_button_nickname.enabled = false;

        SaveDataManager.NicknameCnt = GetCurrentNicknameCnt();
        Singleton<SaveDataManager>.Instance.Save();

        obj_notify.SetActive(false);
    }

    /// <summary>
    /// Counts achieved nicknames by walking the data by index and checking each entry's own id; the
    /// result is 0 when none are achieved. The locals shadow the fields of the same names.
    /// </summary>
    public int GetCurrentNicknameCnt()
    {
        int result = 0;

        ExcelData_Nickname excel_data = DatabaseManager.NickName;
        ExcelData_Nickname.NicknameData nickname_data = null;
        for (int i = 0; i < excel_data.GetDataCnt(0); ++i)
        {
            nickname_data = excel_data.GetDataAtIdx(i);

            if (AchievementManager.IsNicknameAchieve(nickname_data.id))
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Does nothing unless the highlighted nickname is achieved. Otherwise it saves the nickname as
    /// the player's selection and refreshes the parameter window. It then disables the enter button
    /// if PlayerManager.Nickname now matches the selected name.
    /// </summary>
    public void OnClickEnterNickname()
    {
        if (AchievementManager.IsNicknameAchieve(current_id))
        {
            SaveDataManager.NicknameId = current_id;
            window_parameter.RefreshData();

            if (SystemCalc.CheckMatch(PlayerManager.Nickname, DatabaseManager.NickName.GetDataAtId(current_id).Name))
            {
                widget_enter_button_nickname.alpha = 0.5f;
                col_enter_button_nickname.enabled = false;
            }
            else
            {
                widget_enter_button_nickname.alpha = 1.0f;
                col_enter_button_nickname.enabled = true;
            }
        }
    }

    /// <summary>
    /// Returns to the allocation tab with the same button-state swap as Open, re-runs
    /// layout_alloc.Set and scales the panel in over 0.2 seconds.
    /// </summary>
    public void OnClickAlloc()
    {
        sp_button_nickname.color = Color.white;
        col_button_nickname.enabled = true;

        sp_button_alloc.color = ColorTable.SortFrameEnable;
        col_button_alloc.enabled = false;

        var tw_alpha = TweenAlpha.Begin(obj_enter_button_alloc, 0.0f, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        col_enter_button_alloc.enabled = false;
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            tw_alpha = TweenAlpha.Begin(obj_enter_button_alloc, WindowDefine.DIALOG_CLOSE_BUTTON, 0.5f);
        });

        obj_nickname.SetActive(false);

        obj_alloc.SetActive(true);
        layout_alloc.Set();

        obj_alloc.transform.SetLocalScaleToZero();
        iTween.ScaleTo(
            obj_alloc,
            iTween.Hash(
                "x", 1.0f, "y", 1.0f,
                "time", 0.2f,
                "easetype", iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// Commits the allocation and disables the enter button. It plays a second sound at 0.5
    /// seconds. Touch input is blocked until 2.5 seconds have passed, at which point a third sound
    /// plays, input is unblocked and the parameter window is refreshed with a null layout.
    /// </summary>
    public void OnClickEnterAlloc()
    {
        layout_alloc.Enter();
        Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Status);
        col_enter_button_alloc.enabled = false;
        iTween.Stop(obj_enter_button_alloc);
        widget_enter_button_alloc.alpha = 0.5f;
        TaskManager.WaitAfterExec(0.5f, () =>
        {
            Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Arrow);
        });

        //痺れ事故セーフ
        //ロックアクリルBOX保険
        ScreenManager.TouchBlock(true);
        TaskManager.WaitAfterExec(2.5f, () =>
        {
            Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Spup);
            ScreenManager.TouchBlock(false);
            window_parameter.RefreshData(null);
        });
    }

    /// <summary>
    /// Both enter buttons are deactivated before act_close.
    /// </summary>
    public void OnClickClose()
    {
        //ボタン消えないのでここで消しておく
        obj_enter_button_alloc.SetActive(false);
        obj_enter_button_nickname.SetActive(false);
        act_close();
    }

    public override bool DoBack()
    {
        // The back action takes the same path as the close button, so the enter buttons are hidden
        // here too.
        OnClickClose();
        return true;
    }
}
