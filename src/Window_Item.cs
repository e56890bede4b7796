/*
 * Shows the player's equipment or consumable items in a scrolling grid of 50 pooled cells (10
 * lines of 5) and lets the player focus, check, sell or pick items depending on the mode it was
 * opened in. RefreshInventory loads and sorts the list for the chosen tab and fills the first
 * cells. DoUpdate then recycles whole lines of cells as the scroll view moves, and keeps focus,
 * the single checked item and the slot labels in step. Focused item guids are kept in
 * list_focus_item so that selections survive both tab refreshes and cell recycling; the focus
 * helpers sync that list with the cells.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using CommonLib;


public class Window_Item : Singleton<Window_Item>
{
	public const int MATERIAL_MAX_NUM = 5;	//!< モンスター強化に使える最大素材数.
	private const int ROW_COLUMN_NUM = 5;	//!< 1行の項目数.
	private const int ROW_LINE_NUM = 10;	//!< 行数.
	/// <summary>
	/// Distance between cell centers, used both across columns and down lines, so one step is 187
	/// units.
	/// </summary>
	private const float INVENTORY_OFFSET = 75f + 112f;	//!< インベントリの項目同士の間隔.
	private const float INVENTORY_ITEM_START_X = -383f;	//!< 先頭位置.
	private const float INVENTORY_ITEM_START_Y = 392f;
	private const float FRAME_SIZE = 75f;
	private const int PRICE_SALE = 2;
	/// <summary>
	/// Default size of the drag dummy; its height of 990 is the least the scroll area ever gets.
	/// </summary>
	private static Vector3 DUMMY_DEF_SIZE = new Vector3(980f, 990f, 0f);

	public enum Mode
	{
		HOME,
		QUEST,
		SALE,
		SELECT_STRENGTH,
		SELECT_MATERIAL,
		SELECT_MONSTER,
	}

	public enum Type
	{
		EQUIP,	//!< 装備.
		ITEM,	//!< アイテム.
	}

	[SerializeField]
	public GameObject prefab_item_row;

	[SerializeField]
	public UIScrollView scroll_view;

	[SerializeField]
	public UISprite sp_dummy;

	[SerializeField]
	public BoxCollider col_box_dummy;

	[SerializeField]
	public UISprite[] array_sp_tab = null;

	[SerializeField]
	public UILabel[] array_label_tab = null;

	[SerializeField]
	public UISprite sp_fade_back;

	[SerializeField]
	public GameObject obj_button_close;

	[SerializeField]
	public UISprite sp_detail_button;

	[SerializeField]
	public UILabel label_detail_button;

	[SerializeField]
	public BoxCollider col_detail_button;

	[SerializeField]
	public UILabel label_slot_current;

	[SerializeField]
	public UILabel label_slot_max;


	private Type current_type = Type.EQUIP;	//!< 現在のタイプ.
	private List<string> list_focus_item; //!< フォーカスが当たっているアイテムのリスト.
	private Mode current_mode = Mode.HOME;	//!< 画面の用途.
	private int list_top_idx = 0;	//!< リストの上側時に現在表示している項目のリスト内での位置.
	private int list_bottom_idx = ROW_LINE_NUM - 1; //!< リストの下側時に現在表示している項目のリスト内での位置.
	/// <summary>
	/// Counts how many item lines have been scrolled past the first 10, which picks the item index
	/// used for a recycled line.
	/// </summary>
	private int scroll_idx = 0;	//!< 数えていない項目まで画面外へ行った時のインデックス. 0 = 未使用品まで詰めている.
	/// <summary>
	/// Guid of the single checked cell; empty means nothing is checked and the detail button is
	/// disabled.
	/// </summary>
	private string check_item_guid = string.Empty; //!< 詳細表示中のアイテム.

	private List<Inventory_Item_Row> list_row;  //!< インベントリの項目.
	private List<Item._Data> list_item_current;	//!< 現在の画面に表示している項目一覧.

	/// <summary>
	/// Number of grid lines the current list needs, rounded up, so 23 items give 5 lines.
	/// </summary>
	private int item_line_cnt = 0;
	private bool is_sale = false;


	/// <summary>
	/// Reads the tab through the singleton so static code such as RefreshInventory can use it.
	/// </summary>
	public static Type CurrentType { get { return Singleton<Window_Item>.instance.current_type; } }

	public void OnClickEquipTab()
	{
		Window_Item.RefreshInventory(Type.EQUIP);
	}

	public void OnClickItemTab()
	{
		Window_Item.RefreshInventory(Type.ITEM);
	}

	public void OnClickDetail()
	{
		// The detail view only opens once a cell has been checked.
		if (!string.IsNullOrEmpty(check_item_guid))
		{
			ItemManager.OpenDetail(check_item_guid);
		}
	}


	/************************************************************
	* Focus関連.
	************************************************************/

	/**
	 *	お気に入りロック状態をチェック.
	 *	フォーカスが当たっている状態でお気に入りにしてもUIに反映が出来ないため、
	 *	お気に入り登録状態になる際にフォーカス解除を行う.
	 */
	public void CheckFavoriteFocus()
	{
		// Drops protected items from the focus list and unfocuses their cells; the i-- keeps the
		// loop on the element that moves into slot i after the removal.
		for (int i = 0; i < list_focus_item.Count; i++)
		{
			if (ItemManager.GetItemData(list_focus_item[i]).is_protect)
			{
				foreach (Inventory_Item_Row row in list_row)
				{
					if (row.IsFocus && SystemCalc.CheckMatch(list_focus_item[i], row.CurrentGuid))
					{
						row.SetDisMask(true);
						row.SetFocus(false);
					}
				}
				list_focus_item.Remove(list_focus_item[i]);
				i--;
			}
		}
	}

	/**
	 *	フォーカスが当たっているアイテムのGUIDをリストで取得.
	 *	モンスターのレベルアップ時に素材アイテムを取得するのに使用.
	 */
	public List<string> GetFocusItemGuid()
	{
		// Returns the live list rather than a copy, so changes the caller makes alter this
		// window's focus state.
		return list_focus_item;
	}

	//! 指定したリスト以外のフォーカスを外す.
	public void CancelFocusAtList(List<string> _list)
	{
		bool is_match = false;
		// Keeps only focused guids that also appear in _list; an empty _list clears all focus.
		for (int i = 0; i < list_focus_item.Count; i++)
		{
			// マッチング.
			is_match = false;
			foreach (string guid in _list)
			{
				if (SystemCalc.CheckMatch(guid, list_focus_item[i]))
				{
					is_match = true;
				}
			}

			// マッチしなかったらリストから削除.
			if (!is_match)
			{
				foreach (Inventory_Item_Row row in list_row)
				{
					if (row.IsFocus && SystemCalc.CheckMatch(list_focus_item[i], row.CurrentGuid))
					{
						row.SetFocus(false);
					}
				}
				// After the removal the next guid moves into slot i, so i is stepped back to test
				// it.
				list_focus_item.Remove(list_focus_item[i]);
				i--;
			}
		}
	}

	/************************************************************
	* Public.
	************************************************************/

	//! フォーカス状態のものを初期化.
	public void ResetFocus()
	{
		foreach (Inventory_Item_Row row in list_row)
		{
			if (row.IsFocus)
			{
				// Only the cells are unfocused here; the list is cleared next so that DoUpdate
				// does not focus them again.
				row.SetFocus(false);
			}
		}
		list_focus_item.Clear();
	}

	/**
	 *	インベントリ項目のフォーカス状態からリストを再生成.
	 *	インベントリ項目をスクロールで動かすと破棄生成をして、再生成されてしまうためフォーカスの状態だけリストに保持しておく.
	 */
	public void UpdateFocusList()
	{
		// Only guids held by the 50 pooled cells are added or removed, so focus on items scrolled
		// out of the pool stays in the list.
		foreach (Inventory_Item_Row row in Singleton<Window_Item>.instance.list_row)
		{
			if (row.IsFocus)
			{
				if (!Singleton<Window_Item>.instance.list_focus_item.Contains(row.CurrentGuid))
				{
					Singleton<Window_Item>.instance.list_focus_item.Add(row.CurrentGuid);
				}
				continue;
			}

			foreach (string guid in Singleton<Window_Item>.instance.list_focus_item)
			{
				if (SystemCalc.CheckMatch(row.CurrentGuid, guid))
				{
					// The break right after Remove ends the foreach before it can go on over the
					// changed list.
					Singleton<Window_Item>.instance.list_focus_item.Remove(guid);
					break;
				}
			}
		}
	}

	//! 指定したアイテムにフォーカスを合わせる.
	public void SetFocusItem(string _guid)
	{
		// Only cells that currently hold the guid are focused; the list picks this up on the next
		// UpdateFocusList.
		foreach (Inventory_Item_Row row in list_row)
		{
			if (SystemCalc.CheckMatch(row.CurrentGuid, _guid))
			{
				row.SetFocus(true);
			}
		}
	}

	//! フォーカスされているアイテム数を取得.
	public int GetFocusItemCnt()
	{
		// Syncs the list with the cells first so that the count matches what is on screen.
		UpdateFocusList();
		return list_focus_item.Count;

	}

	//! フォーカスされているアイテムの売値を合計して返す.
	public int GetFocusItemPrice()
	{
		int result = 0;
		// Uses the list as it stands, without syncing; an empty list gives 0.
		foreach (string guid in list_focus_item)
		{
			result += ItemManager.GetItemData(guid).ItemData.price_sell;
		}
		return result;
	}

	//! フォーカスされているアイテムを売却.
	public void SaleFocusItem()
	{
		// ゴールドを追加.
		SaveDataManager.Gold += GetFocusItemPrice();

		foreach (string guid in list_focus_item)
		{
			ItemManager.Sub(guid);
		}
		list_focus_item.Clear();

		foreach (Inventory_Item_Row row in list_row)
		{
			if (row.IsFocus)
			{
				row.SetFocus(false);
			}
		}

		// Rebuilds the grid on the same tab so sold items disappear.
		RefreshInventory(CurrentType);
	}

	//! ウィンドウを閉じる.
	public void Close(Mode _mode = Mode.HOME)
	{
		switch (_mode)
		{
		case Mode.HOME:
		case Mode.SALE:
		case Mode.SELECT_STRENGTH:
		case Mode.SELECT_MATERIAL:
		case Mode.SELECT_MONSTER:
			this.gameObject.SetActive(false);
			break;
		case Mode.QUEST:
			// In quest mode the backdrop fades toward the close alpha and the close button is
			// hidden; every mode deactivates the window.
			TweenAlpha tween = TweenAlpha.Begin(Singleton<Window_Item>.instance.sp_fade_back.gameObject, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
			tween.ignoreTimeScale = false;
			this.gameObject.SetActive(false);
			obj_button_close.SetActive(false);
			break;
		}
	}

	//! ウィンドウを開く.
	public void Open(Mode _mode = Mode.HOME)
	{
		// Set before RefreshInventory because it reads current_mode to choose each cell's select
		// mode.
		current_mode = _mode;

		this.gameObject.SetActive(true);
		switch (_mode)
		{
		case Mode.HOME:
		case Mode.SALE:
			// Home and sale always reopen on the equipment tab, while strength selection keeps the
			// last tab.
			RefreshInventory(Type.EQUIP);
			sp_fade_back.enabled = false;
			is_sale = false;
			break;
		case Mode.SELECT_STRENGTH:
			RefreshInventory(CurrentType);
			sp_fade_back.enabled = false;
			is_sale = false;
			break;
		case Mode.SELECT_MATERIAL:
			// 素材を選択している時はアイテムタブ固定.
			current_type = Type.ITEM;
			RefreshInventory(CurrentType);
			sp_fade_back.enabled = false;
			is_sale = false;
			break;
		case Mode.SELECT_MONSTER:
			// 素材を選択している時はアイテムタブ固定.
			current_type = Type.ITEM;
			RefreshInventory(CurrentType);
			sp_fade_back.enabled = false;
			is_sale = false;
			break;
		case Mode.QUEST:
			// Quest mode alone shows the fading backdrop and close button, opens on the item tab
			// and leaves is_sale unchanged.
			sp_fade_back.enabled = true;
			TweenAlpha tween = TweenAlpha.Begin(Singleton<Window_Item>.instance.sp_fade_back.gameObject, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_OPEN_FADE_ALPHA);
			tween.ignoreTimeScale = false;
			obj_button_close.SetActive(true);
			RefreshInventory(Type.ITEM);
			break;
		}

	}

	//! ソート設定画面を開く.
	public void OnClickSortSetting()
	{
		// Once the sort dialog is done, the grid is rebuilt on the tab that is open.
		DialogManager.Instance.OpenSortSetting(() => RefreshInventory(current_type));
	}

	//! インベントリを更新.
	public static void RefreshInventory(Type _type)
	{
		// Clears the checked cell and resets the recycle indices so that pooled cell n again shows
		// item n.
		Singleton<Window_Item>.instance.check_item_guid = string.Empty;
		ItemManager.ResetSelect();
		// リストの初期位置を変更
		Singleton<Window_Item>.instance.list_top_idx = 0;
		Singleton<Window_Item>.instance.list_bottom_idx = ROW_LINE_NUM - 1;
		Singleton<Window_Item>.instance.scroll_idx = 0;

		for (int i = 0; i < Singleton<Window_Item>.instance.array_sp_tab.Length; i++)
		{
			// Tab array slots follow the Type values, 0 for EQUIP and 1 for ITEM; both arrays are
			// indexed up to the sprite array's length.
			Singleton<Window_Item>.instance.array_sp_tab[i].spriteName = i == (int)_type ? "tab_02" : "tab_01";
			Singleton<Window_Item>.instance.array_label_tab[i].color = i == (int)_type ? Color.white : ColorTable.TabDisable;
		}

		switch (_type)
		{
		case Type.EQUIP:
			Singleton<Window_Item>.instance.list_item_current = ItemManager.GetArrayItemAtEquip();
			break;
		case Type.ITEM:
			Singleton<Window_Item>.instance.list_item_current = ItemManager.GetArrayItemAtConsume();
			break;
		}

		// ソート.
		Singleton<Window_Item>.instance.list_item_current.Sort(Item.CompareByType);

		// スクロールバーの行数を計算.
		Singleton<Window_Item>.instance.item_line_cnt = Singleton<Window_Item>.instance.list_item_current.Count / ROW_COLUMN_NUM;	// この行数まで行う.
		// A partial last line still needs a line: 23 items give 23 / 5 = 4, plus 1 for the
		// remainder of 3.
		if (Singleton<Window_Item>.instance.list_item_current.Count % ROW_COLUMN_NUM > 0)
		{
			Singleton<Window_Item>.instance.item_line_cnt++;
		}

		// 引き継いでいるフォーカス一覧からフォーカスしていない物を除外.
		Singleton<Window_Item>.instance.UpdateFocusList();

		//-- 初期生成分をデータ更新する.
		int row_idx = 0;	// 項目リストは先頭から詰めていく.

		// Rows are filled from the front, so row_idx equals idx here; items beyond the 50 cells
		// are loaded later by DoUpdate as the view scrolls.
		for (int idx = 0; idx < Singleton<Window_Item>.instance.list_row.Count; idx++)
		{
			// Cells with no item are emptied and hidden.
			if (idx >= Singleton<Window_Item>.instance.list_item_current.Count)
			{
				// リストの棚はあるが、データはない.
				Singleton<Window_Item>.instance.list_row[idx].SetData(string.Empty);
				Singleton<Window_Item>.instance.list_row[idx].gameObject.SetActive(false);
				continue;
			}
			ExcelData_Item.ItemData master_data = DatabaseManager.Item.GetItemDataAtId(Singleton<Window_Item>.instance.list_item_current[idx].item_id);


			// データのある棚.
			Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.None);	// リセットを兼ねて
			Singleton<Window_Item>.instance.list_row[row_idx].gameObject.SetActive(true);

			// 表示のみの処理
			Singleton<Window_Item>.instance.list_row[row_idx].SetData(Singleton<Window_Item>.instance.list_item_current[idx].guid);
			Singleton<Window_Item>.instance.list_row[row_idx].SetSortNum();
			Singleton<Window_Item>.instance.list_row[row_idx].SetCheck(SystemCalc.CheckMatch(Singleton<Window_Item>.instance.check_item_guid, Singleton<Window_Item>.instance.list_item_current[idx].guid));
			Singleton<Window_Item>.instance.list_row[row_idx].gameObject.SetActive(true);


			// 選択方法の初期化
			Singleton<Window_Item>.instance.list_row[row_idx].is_select_sale = false;
			Singleton<Window_Item>.instance.list_row[row_idx].is_select_strength = false;
			Singleton<Window_Item>.instance.list_row[row_idx].is_select_material = false;
			Singleton<Window_Item>.instance.list_row[row_idx].is_select_monster_material = false;

			// 操作もできる処理
			switch (Singleton<Window_Item>.instance.current_mode)
			{
			default:
				Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.None);
				break;
			case Mode.SALE:
				Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Buy);
				break;
			case Mode.SELECT_STRENGTH:
				Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Strength_Base);
				break;
			case Mode.SELECT_MATERIAL:
				Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Strength_Material);
				break;
			case Mode.SELECT_MONSTER:
				Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Monster_Enchant_Material);
				break;
			}

			// フォーカス状態の初期化.
			Singleton<Window_Item>.instance.list_row[row_idx].SetFocus(Singleton<Window_Item>.instance.list_item_current[idx].is_select);
			foreach (string guid in Singleton<Window_Item>.instance.list_focus_item)
			{
				if (SystemCalc.CheckMatch(guid, Singleton<Window_Item>.instance.list_item_current[idx].guid))
				{
					Singleton<Window_Item>.instance.list_row[row_idx].SetFocus(true);
				}
			}


			row_idx++;
		}

		// ドラッグ調節用のダミーのサイズを変更.
		int line = Singleton<Window_Item>.instance.item_line_cnt;
		// Height is 187 times the line count once that reaches 990, otherwise 990: 5 lines give
		// 935, so 990, and 12 lines give 2244.
		float height = DUMMY_DEF_SIZE.y <= INVENTORY_OFFSET * line ? (DUMMY_DEF_SIZE.y + ((INVENTORY_OFFSET * line) - DUMMY_DEF_SIZE.y)) : DUMMY_DEF_SIZE.y;
		Singleton<Window_Item>.instance.sp_dummy.SetRect(0, 0, DUMMY_DEF_SIZE.x, height);
		Singleton<Window_Item>.instance.sp_dummy.transform.SetLocalPositionX(0f);
		// Moves the dummy down by half its extra height so its top edge stays put and it grows
		// downward; 2244 gives a y of -627.
		Singleton<Window_Item>.instance.sp_dummy.transform.SetLocalPositionY(-((height-DUMMY_DEF_SIZE.y)/2f));
		// The collider matches the sprite so the drag area covers every line.
		Singleton<Window_Item>.instance.col_box_dummy.size = new Vector3(DUMMY_DEF_SIZE.x, height);

		// 起動時の位置再設定.
		for (int row = 0; row < ROW_LINE_NUM; row++)
		{
			for (int column = 0; column < ROW_COLUMN_NUM; column++)
			{
				Singleton<Window_Item>.instance.list_row[row * ROW_COLUMN_NUM + column].transform.SetLocalPosition(
					INVENTORY_ITEM_START_X + (INVENTORY_OFFSET * column),
					INVENTORY_ITEM_START_Y - (INVENTORY_OFFSET * row),
					0f
				);
			}
		}

		Singleton<Window_Item>.instance.scroll_view.ResetPosition();
		Singleton<Window_Item>.instance.current_type = _type;

		// フォーカスされているものを引き継ぐ.
		foreach (Inventory_Item_Row row in Singleton<Window_Item>.instance.list_row)
		{
			foreach (string guid in Singleton<Window_Item>.instance.list_focus_item)
			{
				if (SystemCalc.CheckMatch(row.CurrentGuid, guid))
				{
					row.SetFocus(true);
				}
			}

			// フォーカスされているものをリストに追加.
			if (row.IsFocus && !Singleton<Window_Item>.instance.list_focus_item.Contains(row.CurrentGuid))
			{
				Singleton<Window_Item>.instance.list_focus_item.Add(row.CurrentGuid);
			}

			// 背景エフェクトを戻す.
			row.SetBackEffect(0f);
		}
	}

	//! 初期化.
	public override void DoInit()
	{
		list_row = new List<Inventory_Item_Row>();
		for (int idx = 0; idx < (ROW_LINE_NUM * ROW_COLUMN_NUM); idx++)
		{
			GameObject obj_row = NGUITools.AddChild(scroll_view.gameObject, prefab_item_row);
			Inventory_Item_Row row = obj_row.GetComponent<Inventory_Item_Row>();
			obj_row.SetActive(false);
			row.DoInit();
			row.SetData(string.Empty);
			obj_row.transform.SetLocalPosition(
				INVENTORY_ITEM_START_X + (INVENTORY_OFFSET * (int)(idx % ROW_COLUMN_NUM)),
				INVENTORY_ITEM_START_Y - (INVENTORY_OFFSET * (int)(idx / ROW_COLUMN_NUM)),
				0
			);
			Singleton<Window_Item>.instance.list_row.Add(row);
		}
	}

	//! 更新.
	public override void DoUpdate()
	{
		// アイテム項目のフォーカスが切り替わっているか監視.
		for (int i = 0; i < list_row.Count; i++)
		{
			list_row[i].DoUpdate();
			// Focus is reapplied from the list each frame, so a focused item stays focused when
			// its cell is refilled.
			foreach (string guid in Singleton<Window_Item>.instance.list_focus_item)
			{
				if (SystemCalc.CheckMatch(list_row[i].CurrentGuid, guid))
				{
					list_row[i].SetFocus(true);
				}
			}
			// A cell that reports a new check becomes the only checked cell, its guid is stored,
			// and its flag is reset so the check is handled once.
			if (list_row[i].IsCheck)
			{
				// チェック状態が変更されていたら解除.
				for (int j = 0; j < list_row.Count; j++)
				{
					list_row[j].SetCheck(i == j);
				}

				this.check_item_guid = list_row[i].CurrentGuid;
				list_row[i].IsCheck = false;
			}
		}


		if (list_row != null)
		{
			// 上方向に到着した際
			if (scroll_view.transform.localPosition.y + list_row[list_top_idx * ROW_COLUMN_NUM].transform.localPosition.y >= 480 && scroll_idx < item_line_cnt - ROW_LINE_NUM)
			{
				for (int col = 0; col < ROW_COLUMN_NUM; col++)
				{
					int row_idx = (list_top_idx * ROW_COLUMN_NUM) + col;
					// Item index is 50 past the scrolled count: with scroll_idx 0 the recycled
					// cells show items 50 to 54.
					int item_idx = 50 + (scroll_idx * ROW_COLUMN_NUM) + col;
					list_row[row_idx].transform.SetLocalPositionY(list_row[list_bottom_idx * ROW_COLUMN_NUM + col].transform.localPosition.y - INVENTORY_OFFSET);

					if (item_idx < list_item_current.Count)
					{
						list_row[row_idx].gameObject.SetActive(true);
						list_row[row_idx].SetData(list_item_current[item_idx].guid);
						list_row[row_idx].SetSortNum();
						switch (Singleton<Window_Item>.instance.current_mode)
						{
						default:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.None);
							break;
						case Mode.SALE:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Buy);
							break;
						case Mode.SELECT_STRENGTH:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Strength_Base);
							break;
						case Mode.SELECT_MATERIAL:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Strength_Material);
							break;
						case Mode.SELECT_MONSTER:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Monster_Enchant_Material);
							break;
						}
						list_row[row_idx].SetFocus(list_item_current[item_idx].is_select);
						list_row[row_idx].SetCheck(SystemCalc.CheckMatch(check_item_guid, list_item_current[item_idx].guid));
					}
					else {
						list_row[row_idx].gameObject.SetActive(false);
					}
				}

				// The old top line is now the bottom and the next pooled line becomes the top,
				// wrapping from 9 to 0.
				list_bottom_idx = list_top_idx;
				list_top_idx = (list_top_idx + 1) % ROW_LINE_NUM;
				scroll_idx++;
			}

			// 下方向に到着した場合はUp処理の逆を行う.
			if (scroll_view.transform.localPosition.y + list_row[list_top_idx * ROW_COLUMN_NUM].transform.localPosition.y < 370 && scroll_idx > 0)
			{
				scroll_idx--;
				for (int col = 0; col < ROW_COLUMN_NUM; col++)
				{
					int row_idx = (list_bottom_idx * ROW_COLUMN_NUM) + col;
					// scroll_idx is lowered first, so going from 1 to 0 refills items 0 to 4.
					int item_idx = (scroll_idx * ROW_COLUMN_NUM) + col;
					list_row[row_idx].transform.SetLocalPositionY(list_row[list_top_idx * ROW_COLUMN_NUM + col].transform.localPosition.y + INVENTORY_OFFSET);

					if (item_idx < list_item_current.Count)
					{
						list_row[row_idx].gameObject.SetActive(true);
						list_row[row_idx].SetData(list_item_current[item_idx].guid);
						list_row[row_idx].SetSortNum();
						switch (Singleton<Window_Item>.instance.current_mode)
						{
						default:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.None);
							break;
						case Mode.SALE:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Buy);
							break;
						case Mode.SELECT_STRENGTH:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Strength_Base);
							break;
						case Mode.SELECT_MATERIAL:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Strength_Material);
							break;
						case Mode.SELECT_MONSTER:
							Singleton<Window_Item>.instance.list_row[row_idx].SetSelectMode(Inventory_Item_Row.SelectMode.Monster_Enchant_Material);
							break;
						}
						list_row[row_idx].SetFocus(list_item_current[item_idx].is_select);
						list_row[row_idx].SetCheck(SystemCalc.CheckMatch(check_item_guid, list_item_current[item_idx].guid));
					}
					else {
						list_row[row_idx].gameObject.SetActive(false);
					}
				}

				list_top_idx = list_bottom_idx;
				// The bottom is the pooled line before the new top, wrapping: a top of 0 gives a
				// bottom of 9.
				list_bottom_idx = (list_top_idx + 9) % ROW_LINE_NUM;
			}
		}


		switch (current_type)
		{
		case Type.EQUIP:
			label_slot_current.text = SaveDataManager.ItemEquipSlotCurrent.ToString();
			label_slot_max.text = SaveDataManager.ItemEquipSlotMax.ToString();
			break;
		case Type.ITEM:
			label_slot_current.text = SaveDataManager.ItemConsumeSlotCurrent.ToString();
			label_slot_max.text = SaveDataManager.ItemConsumeSlotMax.ToString();
			break;
		}

		// The detail button is only lit and clickable while a cell is checked.
		sp_detail_button.color = !string.IsNullOrEmpty(check_item_guid) ? Color.white : Color.gray;
		label_detail_button.color = !string.IsNullOrEmpty(check_item_guid) ? Color.white : Color.gray;
		col_detail_button.enabled = !string.IsNullOrEmpty(check_item_guid);
	}

	void Awake()
	{
		base.Awake();
		// The focus list is made here so that RefreshInventory and the focus helpers can use it;
		// the window and close button start hidden.
		list_focus_item = new List<string>();
		this.gameObject.SetActive(false);
		obj_button_close.SetActive(false);
	}
}
