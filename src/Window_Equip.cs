/*
 * Runs a singleton equipment window with two roots: an equipment grid that shows one item category
 * at a time beside eight equip slots, and a consumable item grid. DoInit builds each grid once as
 * a fixed pool of rows from one prefab (7 by 5 for equipment, 12 by 5 for items). When the view
 * scrolls, rows are recycled by moving the row at one end of the pool to the other end and binding
 * it to the next data line, tracked by list_top_idx, list_bottom_idx and scroll_idx. StartDragItem
 * and EndDragItem wrap a drag: on release, CheckEquipSet hit-tests the drop point against the slot
 * frames and writes the result to PlayerManager before the slots and grid are refreshed. Open
 * keeps a copy of the equipped guids for RewindEquip, and DoUpdate turns the IsCheck flags raised
 * by rows into the single selection held in check_item_guid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CommonLib;

/// <summary>
/// 装備ウィンドウ
/// </summary>
public class Window_Equip : CommonLib.Singleton<Window_Equip> {
	/// <summary>
	/// ドラッグ中のアイテムの居場所
	/// </summary>
	private const float DRAG_ITEM_SCREEN_OUT_Y = -5000; // 画面外に放り出す

	/// <summary>
	/// インベントリ内の並びの数
	/// </summary>
	private const int ROW_COLUMN_NUM = 5;   // 横に並ぶ数
	private const int ROW_LINE_NUM = 7;      // 縦に並ぶ数
	private const int ROW_LINE_NUM_ITEM = 12; // 縦に並ぶ数


	/// <summary>
	/// インベントリ最初の座標
	/// </summary>
	private const float INVENTORY_EQUIP_START_X = -370.0f; // セル１のX,Y座標
	private const float INVENTORY_EQUIP_START_Y = 194.0f;   // セル０のX,Y座標
	private const float INVENTORY_OFFSET = 185.0f;
	/// <summary>
	/// Same layout as the equipment grid, but the first row of the item grid starts at this higher
	/// Y.
	/// </summary>
	private const float INVENTORY_EQUIP_START_Y_ITEM = 635.0f; // セル０のX,Y座標

	/// <summary>
	/// インベントリのドラッグ領域サイズ
	/// </summary>
	private const float DUMMY_SIZE_WIDTH = 940.0f;   // 幅
	private const float DUMMY_SIZE_HEIGHT = 578.0f;  // 高さ
	private const float DUMMY_SIZE_HEIGHT_ITEM = 1450.0f;  // 高さ

	/// <summary>
	/// 装備枠のサイズ
	/// </summary>
	private const float FRAME_SIZE = 80.0f; // 上下左右１セルとして

	/// <summary>
	/// インベントリ列
	/// </summary>

	// weapon,  shield, helmet, armour , Glove,  foots
	// [武器1|武器2|武器3|盾|頭|鎧|手袋|靴] という順番
	public GameObject prefab_item_row;
	public UIPanel panel_root;
	public GameObject obj_close;
	/// <summary>
	/// These three arrays are indexed by (int)RootType in SetRoot, so they must have matching
	/// lengths in RootType order.
	/// </summary>
	public GameObject[] array_obj_root;
	public UISprite[] array_sp_root_tab;
	public UILabel[] array_label_root_tab;
	/// <summary>
	/// One row per equip slot; index i is cast to PlayerManager.EquipType and also reads
	/// PlayerManager.ArrayEquip[i], so the order must match the slot order listed above.
	/// </summary>
	public Inventory_Item_Row[] array_equip_row;
	/// <summary>
	/// Slot frame objects; each frame's local position plus obj_layout_equip's local position gives
	/// the drop target centre used by CheckEquipSet.
	/// </summary>
	public GameObject[] array_obj_frame_root;
	/// <summary>
	/// Category tabs, indexed by (int)ExcelData_Item.Category in CreateInventory, so their order
	/// follows the category enum.
	/// </summary>
	public UISprite[] array_sp_tab;
	public UILabel[] array_label_tab;

	public GameObject obj_layout_equip;
	public Inventory_Item_Drag item_drag;           // ドラッグ中のアイテム（１つだけ）
	public UIScrollView scroll_view;
	public UIScrollView scroll_view_item;
	/// <summary>
	/// Resized in DoInit and CreateInventory to cover every data line, including lines beyond the
	/// pooled rows.
	/// </summary>
	public UISprite sp_dummy;     // ドラッグ領域
	public BoxCollider col_dummy;     // ドラッグ領域（判定）
	public UISprite sp_dummy_item;     // ドラッグ領域
	public BoxCollider col_dummy_item;     // ドラッグ領域（判定）

	public UISprite sp_fade_back;
	public Window_Parameter window_parameter;
	public Layout_Alloc layout_alloc;

	public UISprite sp_detail_button;
	public UILabel label_detail_button;
	public BoxCollider col_detail_button;

	// ダイアログ
	public GameObject root_dialog;
	public GameObject root_list;


	// ルートボタン
	private int list_top_idx;
	private int list_bottom_idx = ROW_LINE_NUM - 1;
	private int scroll_idx;
	private const int array_item_idx_offset = 0;
	// 装備スロット状態
	private bool is_item_equip;
	public UISprite[] array_frame_back_icon;
	public UILabel label_slot_current;
	public UILabel label_slot_max;

	/// <summary>
	/// キャンセルされるかもしれないので戻す場合の予備
	/// </summary>
	private string[] array_equip_back_id;

	/// <summary>
	/// 武器/盾/頭/鎧/小手/足

	/// </summary>
	private List<Inventory_Item_Row> list_row;
	/// <summary>
	/// Sorted items of the current equipment category; item_line_cnt is the number of 5-wide lines
	/// they fill, rounded up.
	/// </summary>
	private List<Item._Data> list_item_current;
	private int item_line_cnt;

	/// <summary>
	/// The same pool, list and line count for the consumable item grid.
	/// </summary>
	private List<Inventory_Item_Row> list_row_item;
	private List<Item._Data> list_item_current_item;
	private int item_line_cnt_item;

	public enum RootType {
		Equip,
		Item,
	}

	/// <summary>
	/// Set only in SetRoot; it decides which grid OnClickSortSetting and RefreshInventory rebuild,
	/// and which slot counters DoUpdate shows.
	/// </summary>
	private RootType current_root_type;


	/// <summary>
	/// While Scene_Home is in its MainGame root, the equipment root stays closed and a message is
	/// shown instead; otherwise the weapon category is built first and then the root is switched.
	/// </summary>
	public void OnClickTabRootEquip() 
	{
		// メインゲーム内中は装備変更不可能
		if(CommonLib.Singleton<Scene_Home>.Instance.CurrentRoot == Scene_Home.Root.MainGame ) {
			DialogCommonMessage.Type type = DialogCommonMessage.Type.Simple_Close;					
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(type, StringTable.EQUIP_OPEN_LIMIT_QUEST, delegate() {
				// NO OP	
			}, null);
			return;
		}

		CreateInventory(ExcelData_Item.Category.WEAPON);
		SetRoot(RootType.Equip);
	}
	/// <summary>
	/// CreateInventoryItem runs before SetRoot, while the item root object may still be hidden;
	/// UpdateScroll_Item moves rows only while that object is active.
	/// </summary>
	public void OnClickTabRootItem() {
		CreateInventoryItem();
		SetRoot(RootType.Item);
	}


	

	/// <summary>
	/// Each category tab rebuilds the equipment grid for that category, which also clears the
	/// selection and scrolls back to the top.
	/// </summary>
	public void OnClickWeaponTab() {
		CreateInventory(ExcelData_Item.Category.WEAPON);
	}
	public void OnClickShieldTab() {
		CreateInventory(ExcelData_Item.Category.SHIELD);
	}
	public void OnClickHelmetTab() {
		CreateInventory(ExcelData_Item.Category.HELMET);
	}
	public void OnClickArmorTab() {
		CreateInventory(ExcelData_Item.Category.ARMOR);
	}
	public void OnClickGauntletTab() {
		CreateInventory(ExcelData_Item.Category.GAUNTLET);
	}
	public void OnClickShoesTab() {
		CreateInventory(ExcelData_Item.Category.SHOES);
	}

	public void OnClickClose(){
		Close();
	}
	/// <summary>
	/// The window refuses to close while any of weapon slots 0 to 2 is empty and shows a message
	/// instead. Otherwise it shrinks the dialog, fades the backdrop, refreshes Window_WeaponSet,
	/// and after the animation time hides the panel and list.
	/// </summary>
	public void Close(){

		if(	string.IsNullOrEmpty(PlayerManager.ArrayEquip[0]) ||
			string.IsNullOrEmpty(PlayerManager.ArrayEquip[1]) ||
			string.IsNullOrEmpty(PlayerManager.ArrayEquip[2])) {
			// 主武器指定が空の場合はメッセージを表示
			DialogCommonMessage.Type type = DialogCommonMessage.Type.Simple_Close;					
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(type, StringTable.LAYOUT_EQUIP_CATION_MAIN_WEAPON, delegate() {
				// NO OP	
			}, null);
		} else {
			// Touch input stays blocked for the whole close animation; the delayed callback below
			// releases it.
			ScreenManager.TouchBlock(true);

			iTween.ScaleTo(root_dialog, iTween.Hash("x", 0.0f, "y", 0.0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeInExpo));
			TweenAlpha tw = TweenAlpha.Begin(sp_fade_back.gameObject, WindowDefine.COMMON_DIALOG_SPPED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
			tw.ignoreTimeScale = false;


			CommonLib.Singleton<Window_WeaponSet>.Instance.RefreshData();

			TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, delegate() {
				// Setting alpha to zero is what DoBack reads as "window closed".
				panel_root.alpha = 0.0f;
				ScreenManager.TouchBlock(false);
				root_list.SetActive(false);
			});
			obj_close.SetActive(false);
		}

		// Stops the close-button fade even when the close was refused.
		if (tw_alpha_button != null) {
			tw_alpha_button.enabled = false;
		}
	}
	/// <summary>
	/// Copies the current equipment for a later rewind, scales the dialog up from 0.01, shows the
	/// panel, fills the slots and the weapon grid, and hides the close button. After the dialog
	/// animation it resets the row effects, sets is_effect_open and fades the close button in.
	/// </summary>
	public void Open(){
		is_effect_open = false;

		// 装備スロット状態
		for (int i = 0; i < 8; ++i)
		{
			array_equip_back_id[i] = PlayerManager.ArrayEquip[i];
		} 


		sp_fade_back.alpha = WindowDefine.EQUIP_OPEN_FADE_ALPHA;
		// ダイアログアニメーション
		CommonLib.TransformExtension.SetLocalScale(root_dialog.transform, new Vector3(0.01f, 0.01f));

		iTween.ScaleTo(root_dialog, iTween.Hash("x", 1.0f, "y", 1.0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeOutExpo));
		panel_root.alpha = 1.0f;
		root_list.SetActive(true);

		SetPlayerEquip();
		CreateInventory(ExcelData_Item.Category.WEAPON);
		SetRoot(RootType.Equip);

		obj_close.SetActive(true);

		
		// A zero-duration tween to alpha 0 hides the close button at once; the delayed callback
		// fades it back in.
		tw_alpha_button = TweenAlpha.Begin(obj_close, 0.0f, 0.0f);
		tw_alpha_button.ignoreTimeScale = false;

		// イベント通過用
		TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, delegate() {

			// Runs once the dialog has finished scaling; from then on is_effect_open makes every
			// later rebuild repeat this reset for all three row sets.
			foreach(Inventory_Item_Row row in array_equip_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in list_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in list_row_item) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}

			is_effect_open = true;
			// ボタンフェードイン
			tw_alpha_button = TweenAlpha.Begin(obj_close, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f);
		});

	}

	/// <summary>
	/// 装備スロット状態を未装備状態に戻す
	/// </summary>
	public void RewindEquip() {
		// Each slot is cleared first, then re-equipped with its saved guid only when
		// ItemManager.CheckGuid accepts it, so a saved guid that fails the check leaves the slot
		// empty.
		for (int i = 0; i < array_equip_back_id.Length; ++i)
		{
			PlayerManager.RemoveEquip((PlayerManager.EquipType)i);
			if(ItemManager.CheckGuid(array_equip_back_id[i])) {
				PlayerManager.SetEquip((PlayerManager.EquipType)i, array_equip_back_id[i], true);
			}
		}
	}


	/// <summary>
	/// Nothing opens with no selection; DoUpdate also disables the detail button's collider in that
	/// case.
	/// </summary>
	public void OnClickDetail() {
		if(!string.IsNullOrEmpty(check_item_guid)){
			ItemManager.OpenDetail(check_item_guid);
		}
	}

	/// <summary>
	/// After the sort dialog, the grid of whichever root is showing is rebuilt, which re-reads and
	/// re-sorts its item list.
	/// </summary>
	public void OnClickSortSetting() {
		CommonLib.Singleton<DialogManager>.Instance.OpenSortSetting(delegate() {
			switch(current_root_type) {
			case RootType.Equip:
				CreateInventory(current_category);
				break;
			case RootType.Item:
				CreateInventoryItem();
				break;
			}
		});
	}

	/// <summary>
	/// UI以外からの制限用
	/// 装備スロット状態を未装備状態に戻す
	/// </summary>
	public void CheckEquipLimit() {
		// Rewinds to the equipment saved by Open when there is no main weapon guid, or when
		// EquipStatus exists and any of weapon slots 0 to 2 is empty; the save runs in every case.
		if(string.IsNullOrEmpty(PlayerManager.MainWeaonGuid)){
			Singleton<Window_Equip>.Instance.RewindEquip();
		}

		if(PlayerManager.EquipStatus != null) {
			if(string.IsNullOrEmpty(PlayerManager.ArrayEquip[0]) ||
			   string.IsNullOrEmpty(PlayerManager.ArrayEquip[1]) ||
			   string.IsNullOrEmpty(PlayerManager.ArrayEquip[2])) {
				Singleton<Window_Equip>.Instance.RewindEquip();
			} 
		}

		CommonLib.Singleton<SaveDataManager>.Instance.Save();

	}

	/// <summary>
	/// ドラッグ開始
	/// </summary>
	public static void StartDragItem(string _guid, bool _is_item_equip) {
		Singleton<Window_Equip>.instance.is_item_equip = _is_item_equip;

		Singleton<Window_Equip>.instance.scroll_view.enabled = false;
		Singleton<Window_Equip>.instance.item_drag.is_drag = true;
		// The guid is resolved to its item record and then to its master data, which the drag
		// sprite uses for display.
		Item._Data data = ItemManager.GetItemData(_guid);
		ExcelData_Item.ItemData excel_item_data = DatabaseManager.Item.GetItemDataAtId(data.item_id);
		Singleton<Window_Equip>.instance.item_drag.Set(_guid, excel_item_data);
		Singleton<Window_Equip>.instance.item_drag.DoUpdate();
	}

	/// <summary>
	/// 外部呼び出し包括関数
	/// </summary>
	public static void Refresh() {
		Window_Equip.SetPlayerEquip();
		Window_Equip.RefreshInventory();
	}


	/// <summary>
	/// ドラッグ終了
	/// </summary>
	public static void EndDragItem() {
		// CheckEquipSet reads the drag sprite's position, so it must run before the sprite is
		// parked off screen two lines below.
		Singleton<Window_Equip>.instance.scroll_view.enabled = true;

		Singleton<Window_Equip>.instance.CheckEquipSet();

		Singleton<Window_Equip>.instance.item_drag.is_drag = false;
		CommonLib.TransformExtension.SetLocalPositionY(Singleton<Window_Equip>.instance.item_drag.transform, DRAG_ITEM_SCREEN_OUT_Y); 

		SetPlayerEquip();
		RefreshInventory();
	}

	/// <summary>
	/// Binds each slot row to its equipped guid, or to an empty string when the slot is empty;
	/// every ArrayEquip entry read here must be non-null because its Length is read.
	/// </summary>
	public static void SetPlayerEquip() {

		// 装備スロット状態
		for (int i = 0; i < Singleton<Window_Equip>.instance.array_equip_row.Length; ++i) {
			// 装備チェック
			if(PlayerManager.ArrayEquip[i].Length > 0) {
				Item._Data data = ItemManager.GetItemData(PlayerManager.ArrayEquip[i]);
				ExcelData_Item.ItemData excel_item_data = DatabaseManager.Item.GetItemDataAtId(data.item_id);
				Singleton<Window_Equip>.instance.array_equip_row[i].SetData(PlayerManager.ArrayEquip[i]);
			} else {
				Singleton<Window_Equip>.instance.array_equip_row[i].SetData(string.Empty);
			}
		}
	}


	/// <summary>
	/// 装備セットアイテムのドロップ品被りチェック
	/// </summary>
	private void CheckEquipSet() {
		for (int i = 0; i < array_equip_row.Length; ++i) {
			Vector3 vec = obj_layout_equip.transform.localPosition + array_obj_frame_root[i].transform.localPosition;
			if(item_drag.transform.localPosition.x >= vec.x - FRAME_SIZE && item_drag.transform.localPosition.x <= vec.x + FRAME_SIZE &&
			   item_drag.transform.localPosition.y >= vec.y - FRAME_SIZE && item_drag.transform.localPosition.y <= vec.y + FRAME_SIZE ) {
				Item._Data data = ItemManager.GetItemData(item_drag.guid);
				ExcelData_Item.ItemData excel_item_data = DatabaseManager.Item.GetItemDataAtId(data.item_id);
				bool check = false;
				switch(excel_item_data.category) {
				case ExcelData_Item.Category.WEAPON:
					if(i == 0 || i == 1|| i == 2) {
						check = true;
					}
					break;
				case ExcelData_Item.Category.SHIELD:
					if(i == 3) {
						check = true;
					}
					break;
				case ExcelData_Item.Category.HELMET:
					if(i == 4) {
						check = true;
					}
					break;
				case ExcelData_Item.Category.ARMOR:
					if(i == 5) {
						check = true;
					}
					break;
				case ExcelData_Item.Category.GAUNTLET:
					if(i == 6) {
						check = true;
					}
					break;
				case ExcelData_Item.Category.SHOES:
					if(i == 7) {
						check = true;
					}
					break;
				}
				if(check) {
					CommonLib.Singleton<AudioManager>.Instance.PlaySe (AudioManager.SE.WeaponSet);

					// Equips, refreshes the slot rows and returns at once, so the unequip branch
					// below is skipped.
					PlayerManager.SetEquip((PlayerManager.EquipType)i, item_drag.guid);
					SetPlayerEquip();
					return;
				}

			}
		}
		// 消耗アイテム装備品ハズし判定
		if(is_item_equip){
			Item._Data data = ItemManager.GetItemData(item_drag.guid);
			if(data.IsEquip) {
				PlayerManager.SetEquip(data.equip_type, string.Empty);
				data.equip_type = PlayerManager.EquipType.None;
				check_item_guid = string.Empty;
				CommonLib.Singleton<AudioManager>.Instance.PlaySe (AudioManager.SE.WeaponSet);
			}
		}
	}
		
	/// <summary>
	/// ルートボタン分け
	/// </summary>
	/// <param name="_type">Type.</param>
	public void SetRoot(RootType _type) {
		list_top_idx = 0;
		scroll_idx = 0;
		for (int i = 0; i < array_obj_root.Length; ++i) {
			array_obj_root[i].SetActive(i == (int)_type);
			array_sp_root_tab[i].spriteName = i != (int)_type ? "tab_01" : "tab_02";
			array_label_root_tab[i].color = i != (int)_type ? ColorTable.TabDisable : Color.white;
		}


		current_root_type = _type;
		switch(_type) {
		case RootType.Equip:
			list_bottom_idx = ROW_LINE_NUM - 1;
			break;
		case RootType.Item:
			list_bottom_idx = ROW_LINE_NUM_ITEM - 1;
			break;
		}

		// イベント通過用
		if(is_effect_open) {
			foreach(Inventory_Item_Row row in array_equip_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in list_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in list_row_item) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
		}

	}

	/// <summary>
	/// インベントリ再表示
	/// </summary>
	public static void RefreshInventory() {
		// The equipment grid is refreshed in place, keeping its scroll position, while the item
		// grid is rebuilt.
		switch(Singleton<Window_Equip>.instance.current_root_type) {
		case RootType.Equip:
			for (int i = 0; i < Singleton<Window_Equip>.instance.list_row.Count; ++i) {				
				Singleton<Window_Equip>.instance.list_row[i].RefreshData();
				Singleton<Window_Equip>.instance.list_row[i].SetSortNum();
			}
			Debug.Log("refresh_inven");
			// 個別ステータス欄更新
			Singleton<Window_Equip>.instance.window_parameter.RefreshData();

			if(Singleton<Window_Equip>.instance.is_effect_open) {
				foreach(Inventory_Item_Row row in Singleton<Window_Equip>.instance.array_equip_row) {
					row.SetBackEffect(0.0f);
					row.SetSortingLayerHome();
				}
				foreach(Inventory_Item_Row row in Singleton<Window_Equip>.instance.list_row) {
					row.SetBackEffect(0.0f);
					row.SetSortingLayerHome();
				}
				foreach(Inventory_Item_Row row in Singleton<Window_Equip>.instance.list_row_item) {
					row.SetBackEffect(0.0f);
					row.SetSortingLayerHome();
				}
			}
			break;
		case RootType.Item:
			// The item grid is rebuilt, not refreshed, because the count may change; SetRoot
			// resets the scroll indices first so the rebuild starts from the home layout.
			Singleton<Window_Equip>.instance.SetRoot(RootType.Item);
			Singleton<Window_Equip>.instance.CreateInventoryItem();
			break;
		}


	}


	/// <summary>
	/// 装備カテゴリーソーティング分け
	/// </summary>
	/// <param name="_category">装備カテゴリー</param>
	public static void CreateInventory(ExcelData_Item.Category _category) {

		Singleton<Window_Equip>.instance.check_item_guid = string.Empty;

		for (int i = 0; i < Singleton<Window_Equip>.instance.array_sp_tab.Length; ++i) {
			Singleton<Window_Equip>.instance.array_sp_tab[i].spriteName = i != (int)_category ? "tab_01" : "tab_02";
			Singleton<Window_Equip>.instance.array_label_tab[i].color = i != (int)_category ? ColorTable.TabDisable : Color.white;
		}
		// リストから取ってくる
		Singleton<Window_Equip>.instance.list_item_current = ItemManager.GetArrayItem(_category);
		Singleton<Window_Equip>.instance.list_item_current.Sort(Item.CompareByType);

		// スクロールビューの行数計算
		Singleton<Window_Equip>.instance.item_line_cnt = Singleton<Window_Equip>.instance.list_item_current.Count / ROW_COLUMN_NUM;
		if(Singleton<Window_Equip>.instance.list_item_current.Count % ROW_COLUMN_NUM > 0) {
			Singleton<Window_Equip>.instance.item_line_cnt++;
		}


		// 全リストを好きな位置に放って、
		for (int i = 0; i < Singleton<Window_Equip>.instance.list_row.Count; ++i) {
			Singleton<Window_Equip>.instance.list_row[i].gameObject.SetActive(false);
			// Cell i goes to column i % 5 and row i / 5 of the home layout, starting at (-370,
			// 194).
			CommonLib.TransformExtension.SetLocalPosition(Singleton<Window_Equip>.instance.list_row[i].transform, (INVENTORY_EQUIP_START_X + INVENTORY_OFFSET * (i % ROW_COLUMN_NUM)), INVENTORY_EQUIP_START_Y - INVENTORY_OFFSET * (i / ROW_COLUMN_NUM), 0);
		}

		// アイテムあるやつだけ引っ張ってくる
		for(int i = 0; i < Singleton<Window_Equip>.instance.list_item_current.Count; ++i) {
			// UIPanelに記載する消失幅を超えたら無視
			if(i >= Singleton<Window_Equip>.instance.list_row.Count) {
				break;
			}
			Singleton<Window_Equip>.instance.list_row[i].gameObject.SetActive(true);
			Singleton<Window_Equip>.instance.list_row[i].SetData(Singleton<Window_Equip>.instance.list_item_current[i].guid);
			Singleton<Window_Equip>.instance.list_row[i].SetSortNum();
			Singleton<Window_Equip>.instance.list_row[i].is_set_equip = true;
			Singleton<Window_Equip>.instance.list_row[i].is_process_equip = false;	
			Singleton<Window_Equip>.instance.list_row[i].SetCheck(SystemCalc.CheckMatch(Singleton<Window_Equip>.instance.check_item_guid, Singleton<Window_Equip>.instance.list_item_current[i].guid));
		}

		// ドラッグ範囲調整
		int cnt = Singleton<Window_Equip>.instance.item_line_cnt;
		// Height = max(578, 185 * lines); for 5 lines that is 925, and the sprite is moved down by
		// (925 - 578) / 2 = 173.5.
		float result = DUMMY_SIZE_HEIGHT > INVENTORY_OFFSET * cnt ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (INVENTORY_OFFSET * cnt - DUMMY_SIZE_HEIGHT);
		Singleton<Window_Equip>.instance.sp_dummy.SetRect(0.0f, 0.0f, DUMMY_SIZE_WIDTH, result);
		CommonLib.TransformExtension.SetLocalPositionX(Singleton<Window_Equip>.instance.sp_dummy.transform, 0.0f);
		CommonLib.TransformExtension.SetLocalPositionY(Singleton<Window_Equip>.instance.sp_dummy.transform, -((result - DUMMY_SIZE_HEIGHT)/2.0f));
		Singleton<Window_Equip>.instance.col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, result);

		// 個別ステータス欄更新
		Singleton<Window_Equip>.instance.window_parameter.RefreshData();
		// 装備スロット状態
		SetPlayerEquip();

		// スタイル調整（スクロールビュー下部に行かない分、スクロールバーが小さくなるのを防ぐ）
		Singleton<Window_Equip>.instance.scroll_idx = 0;
		Singleton<Window_Equip>.instance.list_top_idx = 0;
		Singleton<Window_Equip>.instance.list_bottom_idx = ROW_LINE_NUM - 1;
		Singleton<Window_Equip>.instance.scroll_view.ResetPosition();
		for(int i = 0; i < Singleton<Window_Equip>.instance.list_row.Count; ++i) {
			CommonLib.TransformExtension.SetLocalPosition(Singleton<Window_Equip>.instance.list_row[i].transform, (INVENTORY_EQUIP_START_X + INVENTORY_OFFSET * (i % ROW_COLUMN_NUM)), INVENTORY_EQUIP_START_Y - INVENTORY_OFFSET * (i / ROW_COLUMN_NUM), 0);
		}

		// Remembered so the sort dialog can rebuild the same category and DoUpdate can skip a
		// rebuild when a slot of this category is clicked.
		Singleton<Window_Equip>.instance.current_category = _category;

		// イベント通過用
		if(Singleton<Window_Equip>.instance.is_effect_open) {
			foreach(Inventory_Item_Row row in Singleton<Window_Equip>.instance.array_equip_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in Singleton<Window_Equip>.instance.list_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in Singleton<Window_Equip>.instance.list_row_item) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
		}

	}

	/// <summary>
	/// アイテムインベントリ再作成
	/// </summary>
	public void CreateInventoryItem() {
		// The consumable grid counterpart of CreateInventory: rows up to the item count are shown
		// and bound at their home cells, and the rest are hidden.
		check_item_guid = string.Empty;

		// リストから取ってくる

		list_item_current_item = ItemManager.GetArrayItemAtConsume();
		list_item_current_item.Sort(Item.CompareByType);

		// スクロールビューの行数計算
		item_line_cnt_item = list_item_current_item.Count / ROW_COLUMN_NUM;
		if(Singleton<Window_Equip>.instance.list_item_current_item.Count % ROW_COLUMN_NUM > 0) {
			item_line_cnt_item++;
		}

		// アイテムあるやつだけ引っ張ってくる
		for(int i = 0; i < list_row_item.Count; ++i) {
			if(i < list_item_current_item.Count) {
				list_row_item[i].gameObject.SetActive(true);
				CommonLib.TransformExtension.SetLocalPosition(list_row_item[i].transform, (INVENTORY_EQUIP_START_X + INVENTORY_OFFSET * (i % ROW_COLUMN_NUM)), INVENTORY_EQUIP_START_Y_ITEM - INVENTORY_OFFSET * (i / ROW_COLUMN_NUM), 0);
				list_row_item[i].SetData(list_item_current_item[i].guid);
				list_row_item[i].SetSortNum();
				list_row_item[i].SetSelectMode(Inventory_Item_Row.SelectMode.None);
				list_row_item[i].SetCheck(SystemCalc.CheckMatch(check_item_guid, list_item_current_item[i].guid));
			} else {
				list_row_item[i].gameObject.SetActive(false);
			}
		}

		// ドラッグ範囲調整
		int cnt = item_line_cnt_item;
		// Height = max(1450, 185 * lines); for 10 lines that is 1850, and the sprite moves down by
		// (1850 - 1450) / 2 = 200.
		float result = DUMMY_SIZE_HEIGHT_ITEM > INVENTORY_OFFSET * cnt ? DUMMY_SIZE_HEIGHT_ITEM : DUMMY_SIZE_HEIGHT_ITEM + (INVENTORY_OFFSET * cnt - DUMMY_SIZE_HEIGHT_ITEM);
		sp_dummy_item.SetRect(0.0f, 0.0f, DUMMY_SIZE_WIDTH, result);
		CommonLib.TransformExtension.SetLocalPositionX(sp_dummy_item.transform, 0.0f);
		CommonLib.TransformExtension.SetLocalPositionY(sp_dummy_item.transform, -((result - DUMMY_SIZE_HEIGHT_ITEM)/2.0f));
		col_dummy_item.size = new Vector3(DUMMY_SIZE_WIDTH, result);

		// スタイル調整（スクロールビュー下部に行かない分、スクロールバーが小さくなるのを防ぐ）
		int bak_idx = scroll_idx;
		scroll_idx = 0;
		bool update_flg = true;
		while(update_flg) {
			update_flg = UpdateScroll_Item(bak_idx);
			if(bak_idx > 0) {
				bak_idx--;
			}
		}

		// イベント通過用
		if(is_effect_open) {
			foreach(Inventory_Item_Row row in array_equip_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in list_row) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
			foreach(Inventory_Item_Row row in list_row_item) {
				row.SetBackEffect(0.0f);
				row.SetSortingLayerHome();
			}
		}
	}

	
	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInit() {

		// 道具初期化
		list_row_item = new List<Inventory_Item_Row>();

		foreach (Transform item in scroll_view_item.transform) {
			// _dummy 以外
			if(string.Compare(item.name, "_dummy") == 0){
				continue;
			}
			GameObject.Destroy(item.gameObject);
		}

		list_row_item.Clear();

		list_item_current_item = ItemManager.GetArrayItemAtConsume();
		list_item_current_item.Sort(Item.CompareByType);

		// スクロールビューの行数計算
		item_line_cnt_item = list_item_current_item.Count / ROW_COLUMN_NUM;
		if(list_item_current_item.Count % ROW_COLUMN_NUM > 0) {
			item_line_cnt_item++;
		}

		// limit counts bound rows; because items fill the pool from the start, it equals i * 5 + j
		// for every bound row.
		int limit = 0;
		for (int i = 0; i < ROW_LINE_NUM_ITEM; ++i) {
			for (int j = 0; j < ROW_COLUMN_NUM; ++j) {
				GameObject obj = NGUITools.AddChild(scroll_view_item.gameObject, prefab_item_row);
				Inventory_Item_Row obj_row = obj.GetComponent<Inventory_Item_Row>();
				obj_row.DoInit();
				if(i * ROW_COLUMN_NUM + j >= list_item_current_item.Count){
					obj.SetActive(false);
					obj_row.SetData(string.Empty);
				} else {
					CommonLib.TransformExtension.SetLocalPosition(obj.transform, (INVENTORY_EQUIP_START_X + INVENTORY_OFFSET * (limit % ROW_COLUMN_NUM)), INVENTORY_EQUIP_START_Y_ITEM - INVENTORY_OFFSET * (limit / ROW_COLUMN_NUM), 0);
					obj_row.SetData(list_item_current_item[i * ROW_COLUMN_NUM + j].guid);
					obj_row.SetSortNum();
					obj_row.SetSelectMode(Inventory_Item_Row.SelectMode.None);
					limit++;
				}
				list_row_item.Add(obj_row);
			}
		}

		int cnt = item_line_cnt_item;
		float result = DUMMY_SIZE_HEIGHT_ITEM > INVENTORY_OFFSET * cnt ? DUMMY_SIZE_HEIGHT_ITEM : DUMMY_SIZE_HEIGHT_ITEM + (INVENTORY_OFFSET * cnt - DUMMY_SIZE_HEIGHT_ITEM);

		sp_dummy_item.SetRect(0.0f, 0.0f, DUMMY_SIZE_WIDTH, result);
		CommonLib.TransformExtension.SetLocalPositionX(sp_dummy_item.transform, 0.0f);
		CommonLib.TransformExtension.SetLocalPositionY(sp_dummy_item.transform, -((result - DUMMY_SIZE_HEIGHT_ITEM) / 2.0f));
		col_dummy_item.size = new Vector3(DUMMY_SIZE_WIDTH, result);



		list_row = new List<Inventory_Item_Row>();

		// Tab 0 is highlighted, matching the weapon list loaded below.
		for (int i = 0; i < array_sp_tab.Length; ++i) {
			array_sp_tab[i].spriteName = i != 0 ? "tab_01" : "tab_02";
			array_label_tab[i].color = i != 0 ? ColorTable.TabDisable : Color.white;
		}

		foreach (Transform item in scroll_view.transform) {
			// _dummy 以外
			if(string.Compare(item.name, "_dummy") == 0){
				continue;
			}

			GameObject.Destroy(item.gameObject);
		}

		list_row.Clear();

		// ここはweaponで固定初期化
		list_item_current = ItemManager.GetArrayItem(ExcelData_Item.Category.WEAPON);
		list_item_current.Sort(Item.CompareByType);

		// スクロールビューの行数計算
		item_line_cnt = list_item_current.Count / ROW_COLUMN_NUM;
		if(list_item_current.Count % ROW_COLUMN_NUM > 0) {
			item_line_cnt++;
		}

		limit = 0;
		for (int i = 0; i < ROW_LINE_NUM; ++i) {
			for (int j = 0; j < ROW_COLUMN_NUM; ++j) {
				GameObject obj = NGUITools.AddChild(scroll_view.gameObject, prefab_item_row);
				// Every equipment row, bound or hidden, is placed at its home cell.
				CommonLib.TransformExtension.SetLocalPosition(obj.transform, (INVENTORY_EQUIP_START_X + INVENTORY_OFFSET * ((i*ROW_COLUMN_NUM+j) % ROW_COLUMN_NUM)), INVENTORY_EQUIP_START_Y - INVENTORY_OFFSET * ((i*ROW_COLUMN_NUM+j) / ROW_COLUMN_NUM), 0);

				Inventory_Item_Row obj_row = obj.GetComponent<Inventory_Item_Row>();
				if(i * ROW_COLUMN_NUM + j >= list_item_current.Count){
					obj.SetActive(false);
					obj_row.DoInit();
					obj_row.SetData(string.Empty);
				}
                	else {
					obj_row.DoInit();
					obj_row.SetData(list_item_current[i * ROW_COLUMN_NUM + j].guid);
					obj_row.SetSortNum();
					obj_row.is_set_equip = true;
					obj_row.is_process_equip = false;
					limit++;
				}
				list_row.Add(obj_row);
			}
		}

		// ドラッグ範囲調整
		cnt = item_line_cnt;
		result = DUMMY_SIZE_HEIGHT > INVENTORY_OFFSET * cnt ? DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + (INVENTORY_OFFSET * cnt - DUMMY_SIZE_HEIGHT);
		sp_dummy.SetRect(0.0f, 0.0f, DUMMY_SIZE_WIDTH, result);
		CommonLib.TransformExtension.SetLocalPositionX(sp_dummy.transform, 0.0f);
		CommonLib.TransformExtension.SetLocalPositionY(sp_dummy.transform, -((result - DUMMY_SIZE_HEIGHT)/2.0f));
		col_dummy.size = new Vector3(DUMMY_SIZE_WIDTH, result);

		// ドラッグアイテム（見えないくんです）
		item_drag.is_drag = false;
		CommonLib.TransformExtension.SetLocalPositionY(item_drag.transform, DRAG_ITEM_SCREEN_OUT_Y);

		// tab 調整
		SetRoot(RootType.Equip);

	}

	/// <summary>
	/// インベントリスクロール再配置アイテム
	/// </summary>
	private bool UpdateScroll_Item(int _fix_idx = 0) {

		if(list_row_item != null && array_obj_root[(int)RootType.Item].activeSelf) {
			Vector3 pos = scroll_view_item.transform.localPosition;
			if(pos.y + list_row_item[list_top_idx*ROW_COLUMN_NUM].transform.localPosition.y >= 1100.0f && scroll_idx < item_line_cnt_item - ROW_LINE_NUM_ITEM || _fix_idx > 0) {
				for(int i = 0; i < ROW_COLUMN_NUM; ++i) {
					int top_idx = list_top_idx*ROW_COLUMN_NUM+i;
					// With scroll_idx 0, the recycled row takes items 60 to 64, the first ones
					// after the 60 pooled cells.
					int data_idx = ROW_COLUMN_NUM * ROW_LINE_NUM_ITEM + ROW_COLUMN_NUM * scroll_idx + i + array_item_idx_offset;
					CommonLib.TransformExtension.SetLocalPositionY(list_row_item[top_idx].transform, list_row_item[list_bottom_idx * ROW_COLUMN_NUM + i].transform.localPosition.y - INVENTORY_OFFSET);

					if(data_idx < Singleton<Window_Equip>.instance.list_item_current_item.Count) {
						list_row_item[top_idx].gameObject.SetActive(true);
						list_row_item[top_idx].SetData(Singleton<Window_Equip>.instance.list_item_current_item[data_idx].guid);
						list_row_item[top_idx].SetSortNum();
						list_row_item[top_idx].SetCheck(SystemCalc.CheckMatch(check_item_guid, Singleton<Window_Equip>.instance.list_item_current_item[data_idx].guid));
					} else {
						list_row_item[top_idx].gameObject.SetActive(false);
					}
				}

				list_bottom_idx = list_top_idx; 
				// The ring wraps, so after row 11 the next top is row 0.
				list_top_idx = (list_top_idx + 1) % ROW_LINE_NUM_ITEM;

				scroll_idx++;

				return true;
			} else {
				Vector3 pos2 = scroll_view_item.transform.localPosition;
				if(pos2.y + list_row_item[list_top_idx*ROW_COLUMN_NUM].transform.localPosition.y < 700.0f && scroll_idx > 0) {
					scroll_idx--;
					for(int i = 0; i < ROW_COLUMN_NUM; ++i) {
						// 上へ移動
						int bottom_idx = list_bottom_idx*ROW_COLUMN_NUM+i;

						// scroll_idx has already been decremented, so this is the line just above
						// the current top; scroll_idx 1 becomes 0 and rebinds items 0 to 4.
						int data_idx = scroll_idx * ROW_COLUMN_NUM + i + array_item_idx_offset;

						CommonLib.TransformExtension.SetLocalPositionY(list_row_item[bottom_idx].transform, list_row_item[list_top_idx * ROW_COLUMN_NUM + i].transform.localPosition.y + INVENTORY_OFFSET);

						if(data_idx < Singleton<Window_Equip>.instance.list_item_current_item.Count) {
							list_row_item[bottom_idx].gameObject.SetActive(true);
							list_row_item[bottom_idx].SetData(Singleton<Window_Equip>.instance.list_item_current_item[data_idx].guid);
							list_row_item[bottom_idx].SetSortNum();
							list_row_item[bottom_idx].SetCheck(SystemCalc.CheckMatch(check_item_guid, Singleton<Window_Equip>.instance.list_item_current_item[data_idx].guid));
						} else {
							list_row_item[bottom_idx].gameObject.SetActive(false);
						}
					}

					list_top_idx = list_bottom_idx; 
					// The new bottom is the row before the new top in ring order; a top of 0 gives
					// a bottom of (0 + 11) % 12 = 11.
					list_bottom_idx = (list_top_idx + ROW_LINE_NUM_ITEM - 1) % ROW_LINE_NUM_ITEM;
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Close-button tween, kept so Close can stop it.
	/// </summary>
	private TweenAlpha tw_alpha_button;
	// ボタンはじめから表示する場合
	private bool is_effect_open = false;
	/// <summary>
	/// Guid of the selected item; empty means no selection, which grays out the detail button.
	/// </summary>
	private string check_item_guid = string.Empty;
	private ExcelData_Item.Category current_category;

	/// <summary>
	/// 毎フレーム更新関数
	/// </summary>
	public override void DoUpdate() {
		// インベントリ
		for(int i = 0; i < list_row.Count; ++i) {
			list_row[i].DoUpdate();
			if(list_row[i].IsCheck) {
				for(int j = 0; j < list_row.Count; ++j) {
					list_row[j].SetCheck(i == j);
				}
				for(int j = 0; j < array_equip_row.Length; ++j) {
					array_equip_row[j].SetCheck(false);
				}
				check_item_guid = list_row[i].CurrentGuid;
				list_row[i].IsCheck = false;
			}
		}

		// 装備フレーム
		for(int i = 0; i < array_equip_row.Length; ++i) {
			array_equip_row[i].DoUpdate();
			if(array_equip_row[i].IsCheck) {
				for(int j = 0; j < array_equip_row.Length; ++j) {
					array_equip_row[j].SetCheck(i == j);
				}
				for(int j = 0; j < list_row.Count; ++j) {
					list_row[j].SetCheck(false);
				}
				array_equip_row[i].IsCheck = false;

				// ソート分け変更含み
				switch((PlayerManager.EquipType)i) {
				case PlayerManager.EquipType.Weapon_Slot_1:
				case PlayerManager.EquipType.Weapon_Slot_2:
				case PlayerManager.EquipType.Weapon_Slot_3:
					if(current_category != ExcelData_Item.Category.WEAPON) {
						CreateInventory(ExcelData_Item.Category.WEAPON);
					}
					break;
				case PlayerManager.EquipType.Shield:
					if(current_category != ExcelData_Item.Category.SHIELD) {
						CreateInventory(ExcelData_Item.Category.SHIELD);
					}
					break;
				case PlayerManager.EquipType.Helmet:
					if(current_category != ExcelData_Item.Category.HELMET) {
						CreateInventory(ExcelData_Item.Category.HELMET);
					}
					break;
				case PlayerManager.EquipType.Armor:
					if(current_category != ExcelData_Item.Category.ARMOR) {
						CreateInventory(ExcelData_Item.Category.ARMOR);
					}
					break;
				case PlayerManager.EquipType.Gauntlet:
					if(current_category != ExcelData_Item.Category.GAUNTLET) {
						CreateInventory(ExcelData_Item.Category.GAUNTLET);
					}
					break;
				case PlayerManager.EquipType.Shoes:
					if(current_category != ExcelData_Item.Category.SHOES) {
						CreateInventory(ExcelData_Item.Category.SHOES);
					}
					break;
				}
				// Must come after CreateInventory, which clears check_item_guid.
				check_item_guid = array_equip_row[i].CurrentGuid;

			}

		}
		// ドラッグアイテム
		item_drag.DoUpdate();

		// インベントリ再配置
		if(list_row != null && array_obj_root[(int)RootType.Equip].activeSelf) {
			Vector3 pos = scroll_view.transform.localPosition;
			if(pos.y + list_row[list_top_idx*ROW_COLUMN_NUM].transform.localPosition.y >= 200.0f && scroll_idx < item_line_cnt - ROW_LINE_NUM) {
				for(int i = 0; i < ROW_COLUMN_NUM; ++i) {
					int top_idx = list_top_idx*ROW_COLUMN_NUM+i;
					int data_idx = ROW_COLUMN_NUM * ROW_LINE_NUM + ROW_COLUMN_NUM * scroll_idx + i + array_item_idx_offset;
					CommonLib.TransformExtension.SetLocalPositionY(list_row[top_idx].transform, list_row[list_bottom_idx*ROW_COLUMN_NUM+i].transform.localPosition.y - INVENTORY_OFFSET);

					if(data_idx < Singleton<Window_Equip>.instance.list_item_current.Count) {
						list_row[top_idx].gameObject.SetActive(true);
						list_row[top_idx].SetData(Singleton<Window_Equip>.instance.list_item_current[data_idx].guid);
						list_row[top_idx].SetSortNum();
						list_row[top_idx].SetCheck(SystemCalc.CheckMatch(check_item_guid, Singleton<Window_Equip>.instance.list_item_current[data_idx].guid));
					} else {
						list_row[top_idx].gameObject.SetActive(false);
					}
				}

				list_bottom_idx = list_top_idx; 
				list_top_idx = (list_top_idx + 1) % ROW_LINE_NUM;

				scroll_idx++;
					   
			}
			{
				Vector3 pos2 = scroll_view.transform.localPosition;
				if(pos2.y + list_row[list_top_idx*ROW_COLUMN_NUM].transform.localPosition.y < 100.0f && scroll_idx > 0) {
					scroll_idx--;
					for(int i = 0; i < ROW_COLUMN_NUM; ++i) {
						// 上へ移動
						int bottom_idx = list_bottom_idx * ROW_COLUMN_NUM + i;
						int data_idx = scroll_idx * ROW_COLUMN_NUM + i;
						CommonLib.TransformExtension.SetLocalPositionY(list_row[bottom_idx].transform, list_row[list_top_idx * ROW_COLUMN_NUM + i].transform.localPosition.y + INVENTORY_OFFSET);

						if(data_idx < Singleton<Window_Equip>.instance.list_item_current.Count) {
							list_row[bottom_idx].gameObject.SetActive(true);
							list_row[bottom_idx].SetData(Singleton<Window_Equip>.instance.list_item_current[data_idx].guid);
							list_row[bottom_idx].SetSortNum();
							list_row[bottom_idx].SetCheck(SystemCalc.CheckMatch(check_item_guid, Singleton<Window_Equip>.instance.list_item_current[data_idx].guid));
						} else {
							list_row[bottom_idx].gameObject.SetActive(false);
						}
					}

					list_top_idx = list_bottom_idx; 
					list_bottom_idx = (list_top_idx + ROW_LINE_NUM - 1) % ROW_LINE_NUM;
				}
			}
		}
		// Its return value is ignored here, so at most one item row moves per direction each
		// frame.
		UpdateScroll_Item();

		switch(current_root_type) {
		case RootType.Equip:
			label_slot_current.text = SaveDataManager.ItemEquipSlotCurrent.ToString();
			label_slot_max.text = SaveDataManager.ItemEquipSlotMax.ToString();
			for(int i = 0; i < array_frame_back_icon.Length; i++) {
				// A slot's back icon shows only while PlayerManager.ArrayEquip has no guid for
				// that slot.
				array_frame_back_icon[i].enabled = string.IsNullOrEmpty(PlayerManager.ArrayEquip[i]);
			}
			break;
		case RootType.Item:
			label_slot_current.text = SaveDataManager.ItemConsumeSlotCurrent.ToString();
			label_slot_max.text = SaveDataManager.ItemConsumeSlotMax.ToString();
			break;
		}
		// With no selection the button is gray and its collider is disabled, so it cannot be
		// clicked.
		sp_detail_button.color = !string.IsNullOrEmpty(check_item_guid) ? Color.white : Color.gray;
		label_detail_button.color = !string.IsNullOrEmpty(check_item_guid) ? Color.white : Color.gray;
		col_detail_button.enabled = !string.IsNullOrEmpty(check_item_guid) ? true : false;

	}

	/// <summary>
	/// 開始時実行
	/// </summary>
	void Awake() {

		// The panel starts hidden, which DoBack reads as closed.
		base.Awake();
		panel_root.alpha = 0.0f;
		root_list.SetActive(false);


		// 装備スロット初期化
		for(int i = 0; i < array_equip_row.Length; ++i) {
			// Slot rows are set up once here and marked as equip rows; DoInit sets up the grid
			// rows.
			array_equip_row[i].DoInit();
			array_equip_row[i].is_set_equip = true;
		}
		// 装備スロット変更時の状態保存用
		array_equip_back_id = new string[8];
		for (int i = 0; i < array_equip_back_id.Length; ++i)
		{
			array_equip_back_id[i] = string.Empty;
		} 
	}

	/// <summary>
	/// Dos the back.
	/// </summary>
	/// <returns><c>true</c>, if back was done, <c>false</c> otherwise.</returns>
	public override bool DoBack() {
		// Returns true when the window was visible, even if Close refuses because a weapon slot is
		// empty.
		if(panel_root.alpha > 0.0f) {
			Close();
			return true;
		}
		return false;
	}
}
