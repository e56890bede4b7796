/*
 * Owns the player's inventory, an Item whose list holds one _Data entry per owned item, each with
 * a GUID, an item ID and an entry_idx order number. DoInit loads the inventory from save data, and
 * DataString serializes it back after applying any pending strengthening. Static helpers add,
 * remove, look up and filter entries through the singleton instance. They also open and close a
 * detail dialog whose visibility is root_panel.alpha, which DoBack checks to close the dialog on
 * the back key.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLib;

public class ItemManager : CommonLib.Singleton<ItemManager> {

	/// <summary>
	/// Dim backdrop behind the detail dialog; OpenDetail sets its alpha, CloseDetail fades it, and
	/// DoInit widens it on screens wider than the design width.
	/// </summary>
	public UISprite sp_fade;

	public Item_Detail item_detail;

	public GameObject obj_item_detail;

	/// <summary>
	/// Its alpha is both the dialog's visibility and the state DoBack tests: greater than 0 means
	/// the dialog is open.
	/// </summary>
	public UIPanel root_panel;

	/// <summary>強化時の素材</summary>
	public List<string> list_material_item;

	/// <summary>強化時の経験値計上項目</summary>
	public int add_exp;

	/// <summary>リミット強化値</summary>
	public int add_limit;

	/// <summary>強化を実行するかのフラグ</summary>
	public bool is_exec;

	/// <summary>
	/// Stays null until DoInit or Reset runs; every static member reads it through instance.
	/// </summary>
	private Item item_list;

	/// <summary>他Windowから借りたデータを格納する</summary>
	public string base_item = string.Empty;

	/// <summary>
	/// 初期状態武器の配列
	/// </summary>
	private int[,] array_start_weapon = new int[,] {
		{  2,  3,  4 },		// 兵士
		{  3,  1,  5 },		// 魔法使い
		{  4,  2,  3 },		// 僧侶
		{  5,  6,  1 },		// 盗賊
		{  1,  4,  2 },		// 弓兵
		{  6,  5,  3 },		// 海賊
	};


	#region public
	/// <summary>
	/// データ文字列の取得
	/// </summary>
	public static string DataString {
		// Pending strengthening is applied and selection cleared before serializing, so the saved
		// string includes the strengthening result and no selection state.
		get {
			instance.CheckStrengthResume ();
			instance.item_list.ResetSelect ();
			return FileConv.ToString<Item> (instance.item_list);
		}
	}
	
	/// <summary>
	/// 選択状態をリセットします
	/// </summary>
	public static void ResetSelect() {
		instance.item_list.ResetSelect ();
	}

	/// <summary>
	/// 強化の再開を行います
	/// </summary>
	public void CheckStrengthResume () {
		// is_exec is cleared at the end, so one set of pending values is applied once.
		if (is_exec) {
			// An unknown base_item yields a new detached entry, so the exp and limit changes below
			// reach no owned item.
			var data = GetItemData(base_item);

			data.AddExp ( add_exp );
			// Adds only while the item's value is below 5; e.g. 4 plus 3 gives 7 before the
			// CheckValueLimit call with 5 and 0.
			if (add_limit > 0 && data.add_limit < 5) {
				data.add_limit += add_limit;
				data.add_limit = SystemCalc.CheckValueLimit(data.add_limit, 5, 0);
			}

			// Each non-empty material GUID is removed through Sub(string), and empty slots are
			// skipped; the list itself is left unchanged here.
			for (int i=0; i<list_material_item.Count;i++) {
				if (!string.IsNullOrEmpty (list_material_item [i])) {
					Sub (list_material_item [i]);
				}
			}
			
			is_exec = false;
		}
	}
	
	
	/// <summary>
	/// アイテムを追加する
	/// </summary>
	/// <returns>生成したアイテムのGUID</returns>
	/// <param name="_item_id">アイテムのItem ID</param>
	public static string Add(int _item_id) {

		// New entry_idx is one more than the current maximum, or 0 for an empty inventory; e.g.
		// existing 0, 1, 4 gives 5.
		int entry_idx = 0;
		for (int i = 0; i < instance.item_list.list.Count; i++) {
			if (instance.item_list.list [i].entry_idx >= entry_idx) {
				entry_idx = instance.item_list.list [i].entry_idx + 1;
			}
		}

		ExcelData_Item item_data = DatabaseManager.Item;
		// Scans every sheet for the ID; if nothing matches, nothing is added and string.Empty is
		// returned.
		for (int i = 0; i < item_data.SheetCnt; i++) {
			for (int j = 0; j < item_data.GetItemCntInSheet(i); j++) {
				ExcelData_Item.ItemData item = item_data.GetItemDataAtIdx(i, j);
				if (item.id == _item_id) {
					
					Item._Data data = new Item._Data();

					// GUIDを取得する
					string guid = string.Empty;
					bool is_unique = false;
					// Draws new GUIDs ("N" format: 32 hex digits, no hyphens) until one matches no
					// owned entry's guid.
					while (!is_unique) {
						guid = System.Guid.NewGuid().ToString("N");

						is_unique = true;
						// すでに所持しているアイテムと被らないか
						for (int k = 0; k < instance.item_list.list.Count; k++) {
							if (string.Compare(guid, instance.item_list.list[k].guid) == 0) {
								is_unique = false;
							}
						}
					}
					
					// アイテムリストへの範囲を行う
					data.guid = guid;
					data.item_id = item.id;
					data.entry_idx = entry_idx;
					instance.item_list.list.Add(data);
					return guid;
				}
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// アイテムを削除する
	/// </summary>
	/// <param name="_guid">GUID.</param>
	public static void Sub(string _guid) {
		// Only the first match is removed; returning right after Remove keeps foreach from
		// continuing over the changed list, which would throw.
		foreach (var data in instance.item_list.list) {
			if (string.Compare (_guid, data.guid) == 0) {
				int entry_idx = data.entry_idx;
				instance.item_list.list.Remove(data);

				// 並び番号を修正
				for (int i = 0; i < instance.item_list.list.Count; i++) {
					// Lowers by one every remaining entry whose entry_idx is smaller than the
					// removed one's.
					if (instance.item_list.list [i].entry_idx < entry_idx) {
						instance.item_list.list [i].entry_idx --;
					}
				}
				return;
			}
		}
	}

	/// <summary>
	/// アイテムを削除する
	/// </summary>
	/// <param name="_id">アイテムID</param>
	public static bool Sub(int _id) {

		// Removes the first entry in list order with this item ID; returns false when none is
		// owned.
		foreach (var data in instance.item_list.list) {
			if (_id ==  data.item_id) {
				int entry_idx = data.entry_idx;
				instance.item_list.list.Remove(data);
				
				// 並び番号を修正
				for (int i = 0; i < instance.item_list.list.Count; i++) {
					if (instance.item_list.list [i].entry_idx < entry_idx) {
						instance.item_list.list [i].entry_idx --;
					}
				}
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// IDを比較してアイテムを所持しているか確認する
	/// </summary>
	/// <returns><c>true</c> 所持している <c>false</c> 所持していない</returns>
	/// <param name="_guid">GUID</param>
	public static bool CheckGuid(string _guid) {
		
		foreach (var data in instance.item_list.list) {
			if (string.Compare (_guid, data.guid) == 0) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// アイテムを装備する
	/// </summary>
	/// <param name="_guid">GUID</param>
	/// <param name="_type">装備箇所</param>
	public static void SetEquip(string _guid, PlayerManager.EquipType _type) {

		Item._Data data = null;
		// Every entry with a matching GUID gets the equip type; an unknown GUID changes nothing.
		for (int i = 0; i < instance.item_list.list.Count; i++) {
			data = instance.item_list.list[i];
			if (string.Compare(data.guid, _guid) == 0) {
				data.equip_type = _type;
				instance.item_list.list[i] = data;
			}
		}
	}
	
	
	/// <summary>
	/// 詳細情報を開く
	/// </summary>
	/// <param name="_guid">GUID</param>
	public static void OpenDetail(string _guid) {
		// All three overloads share these steps: dim the backdrop, load the dialog, show the
		// panel, then scale it up from zero with easeOutBack. This overload makes no existence
		// check.
		instance.sp_fade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
		
		// 対象のデータを格納
		instance.item_detail.SetData (_guid, null);
		
		instance.root_panel.alpha = 1f;
		instance.item_detail.transform.SetLocalScaleToZero ();
		iTween.ScaleTo (instance.item_detail.gameObject, iTween.Hash (
			"x", 1f,
			"y", 1f,
			"time", WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// 詳細情報を開く
	/// </summary>
	/// <param name="_data">アイテムデータ</param>
	public static void OpenDetail(Item._Data _data) {
		
		// 対象のデータを格納
		if (DatabaseManager.Item.GetItemDataAtId (_data.item_id).id == 0) {
			return;
		}

		instance.sp_fade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
		instance.item_detail.SetData (string.Empty, _data);
		instance.root_panel.alpha = 1f;
		instance.item_detail.transform.SetLocalScaleToZero ();
		iTween.ScaleTo (instance.item_detail.gameObject, iTween.Hash (
			"x", 1f,
			"y", 1f,
			"time", WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// 詳細情報を開く
	/// </summary>
	/// <param name="_item_id">Item ID</param>
	public static void OpenDetail(int _item_id) {

		// 対象のデータを格納
		if (DatabaseManager.Item.GetItemDataAtId (_item_id).id == 0) {
			return;
		}

		instance.sp_fade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
		instance.item_detail.SetData (_item_id);
		instance.root_panel.alpha = 1f;
		instance.item_detail.transform.SetLocalScaleToZero ();
		iTween.ScaleTo (instance.item_detail.gameObject, iTween.Hash (
			"x", 1f,
			"y", 1f,
			"time", WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// 詳細情報を閉じる
	/// </summary>
	public void CloseDetail() {
		// Fade and shrink run together. The panel is hidden only after the same delay, so alpha
		// stays 1 meanwhile, and DoBack during the animation calls CloseDetail again.
		TweenAlpha tween_sp = TweenAlpha.Begin (sp_fade.gameObject, WindowDefine.COMMON_DIALOG_SPPED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
		tween_sp.ignoreTimeScale = false;
		
		iTween.ScaleTo (item_detail.gameObject, iTween.Hash (
			"x", 0f,
			"y", 0f,
			"time", WindowDefine.COMMON_DIALOG_SPPED,
			"easetype", iTween.EaseType.easeInBack));
		
		TaskManager.WaitAfterExec (WindowDefine.COMMON_DIALOG_SPPED, () => {
			root_panel.alpha = 0f;
		});
		
		// お気に入り削除の可能性があります
		Window_Item.Instance.CheckFavoriteFocus ();
	}

	/// <summary>
	/// GUIDを指定してアイテムデータを取得する
	/// </summary>
	/// <returns>データ</returns>
	/// <param name="_guid">GUID</param>
	public static Item._Data GetItemData(string _guid) {
		
		foreach (var data in instance.item_list.list) {
			if (string.Compare (_guid, data.guid) == 0) {
				return data;
			}
		}
		
		// An unknown GUID returns a fresh entry with item_id 0 rather than null, so callers test
		// item_id.
		Item._Data empty = new Item._Data ();
		empty.item_id = 0;
		return empty;
	}
	
	/// <summary>
	/// アイテムIDから所持数を取得する
	/// </summary>
	/// <returns>所持数</returns>
	/// <param name="_item_id">アイテムID</param>
	public static int GetItemCntAtId(int _item_id) {
		
		int cnt = 0;
		
		foreach (var data in instance.item_list.list) {
			if (_item_id == data.item_id) {
				cnt ++;
			}
		}
		
		return cnt;
	}

	/// <summary>
	/// 所持アイテム情報を取得する
	/// </summary>
	/// <returns>所持アイテム情報</returns>
	public static List<Item._Data> GetAllItemData() {
		// Returns the live inventory list itself, so changes made by callers change the inventory.
		return instance.item_list.list;
	}
	
	/// <summary>
	/// カテゴリ別のアイテム情報を取得する
	/// </summary>
	/// <returns>アイテム配列</returns>
	/// <param name="_category">カテゴリー</param>
	public static List<Item._Data> GetArrayItem(ExcelData_Item.Category _category) {
		
		List<Item._Data> list = new List<Item._Data>();
		foreach(var data in instance.item_list.list) {
			// Looks up each entry's category in master data; results keep inventory order.
			if (_category == DatabaseManager.Item.GetItemDataAtId (data.item_id).category) {
				list.Add(data);
			}
		}
		
		return list;
	}
	
	/// <summary>
	/// カテゴリ別のアイテム情報を取得する
	/// </summary>
	/// <returns>アイテム配列</returns>
	public static List<Item._Data> GetArrayItemAtEquip() {
		
		List<Item._Data> list = new List<Item._Data>();
		foreach(var data in instance.item_list.list) {
			// Keeps only the six equipment categories; consumables and anything else are left out.
			if (DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.WEAPON ||
			    DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.SHIELD ||
			    DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.HELMET ||
			    DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.GAUNTLET ||
			    DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.ARMOR ||
			    DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.SHOES) {
				list.Add(data);
			}
		}

		return list;
	}
	
	/// <summary>
	/// カテゴリ別のアイテム情報を取得する
	/// </summary>
	/// <returns>アイテム配列</returns>
	public static List<Item._Data> GetArrayItemAtConsume() {
		
		List<Item._Data> list = new List<Item._Data>();
		foreach(var data in instance.item_list.list) {
			if (DatabaseManager.Item.GetItemDataAtId (data.item_id).category == ExcelData_Item.Category.CONSUME) {
				list.Add(data);
			}
		}
		
		return list;
	}
	
	
	/// <summary>
	/// 初期装備を行います
	/// </summary>
	public void SetInitialEquip () {
		ExcelData_Item item_data = DatabaseManager.Item;
		
		// 武器
		PlayerManager.SetEquip(PlayerManager.EquipType.Weapon_Slot_1, Add(array_start_weapon[PlayerManager.TeamCode, 0]), false);
		PlayerManager.SetEquip(PlayerManager.EquipType.Weapon_Slot_2, Add(array_start_weapon[PlayerManager.TeamCode, 1]), false);
		PlayerManager.SetEquip(PlayerManager.EquipType.Weapon_Slot_3, Add(array_start_weapon[PlayerManager.TeamCode, 2]), false);
		
		// 防具
		PlayerManager.SetEquip(PlayerManager.EquipType.Shield, 	Add(1000), false);
		PlayerManager.SetEquip(PlayerManager.EquipType.Helmet, 	Add(2000), false);
		PlayerManager.SetEquip(PlayerManager.EquipType.Armor, 	Add(3000), false);
		PlayerManager.SetEquip(PlayerManager.EquipType.Shoes, 	Add(5000), false);
		PlayerManager.SetEquip(PlayerManager.EquipType.Gauntlet,Add(4000), false);

		// アクセサリ
		Add(6000);
		Add(6010);
		SaveDataManager.Instance.Save();
	}

	/// <summary>
	/// リセットを行います
	/// </summary>
	public void Reset () {
		// Discards the whole inventory in memory without saving.
		item_list = null;
		item_list = new Item ();
	}
	#endregion

	#region OverrideMethod
	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInit ()
	{
		list_material_item = new List<string> ();
		// データのロード
		if (SaveDataManager.IsItemData) {
			// Loads the saved inventory if one exists, otherwise starts empty.
			item_list = FileConv.ToObject<Item> (SaveDataManager.ItemDataString);
		} else {
			item_list = new Item ();
		}

		// UISpriteのリサイズ
		UIRect rect_sp = sp_fade.GetComponent<UIRect>();
		Vector3 pos = rect_sp.transform.localPosition;
		// How far the screen exceeds the design width at the manual height. E.g. height 640 and
		// aspect 16/9 give about 1137.8; minus width 960 leaves 177.8, so the sprite is widened to
		// 1137.8.
		float over_w = ScreenManager.UI_Root.manualHeight* ScreenManager.Aspect - ScreenManager.UI_Root.manualWidth;
		if (over_w > 0) {
			rect_sp.SetRect (0, 0, ScreenManager.UI_Root.manualHeight* ScreenManager.Aspect, sp_fade.height);
			// The original localPosition is reapplied after SetRect.
			rect_sp.transform.localPosition = pos;
		}

		// The dialog starts hidden until OpenDetail shows it.
		root_panel.alpha = 0f;
	}
	
	/// <summary>
	/// 一端前の画面に戻る（ただしBackKeyAcceptがONの時のみ）
	/// </summary>
	/// <returns>true 戻ることに成功した場合（戻れる場所が存在）</returns>
	public override bool DoBack() {
		// A visible panel means the dialog is open, so back closes it and counts as handled.
		if (root_panel.alpha > 0) {
			CloseDetail();
			return true;
		}
		
		return false;
	}
	#endregion
}
