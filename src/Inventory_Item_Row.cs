/*
 * One inventory row that wraps an ItemUnit built in DoInit. DoInit must run before the other
 * methods, since they dereference item_unit. A row holds an owned item (guid), a catalogue entry
 * (empty guid, item_id >= 0) or nothing (empty guid, item_id -1). The inspector flags and
 * SetSelectMode decide what a tap does: open a selector, toggle focus, set a base or material, or
 * open the detail. OnPress, OnDrag and DoUpdate together handle the 0.3 s long press and, on
 * equip-set rows, dragging through Window_Equip. is_check is raised after a tap or drop.
 */
using UnityEngine;
using CommonLib;

/// <summary>
// インベントリ装備引数操作[装備行]
/// </summary>
public class Inventory_Item_Row : BaseTask
{
	/// <summary>
	/// At 0 the drag begins on the first DoUpdate after a press on an equip-set row.
	/// </summary>
	const float TIME_DRAG_START = 0.0f;			//!< ドラッグ処理に移行するまで時間
	const float LONG_TOUCH_TIME = 0.3f;			//!< 長押し処理に移行するまでの時間

	// 共通処理
	[Header("[ 装備状態操作 ]")]
	public bool is_process_equip;				//!< 装備状態操作
	[Header("[ 装備セット操作 ]")]
	public bool is_set_equip;					//!< 装備セット操作
	[Header("[ 売却選択操作 ]")]
	public bool is_select_sale;					//!< 売却の選択操作
	[Header("[ 強化ベース元操作 ]")]
	public bool is_strength;					//!< 強化ベース元操作
	[Header("[ 強化ベース選択操作 ]")]
	public bool is_select_strength;				//!< 強化ベースの選択操作
	[Header("[ 素材元操作 ]")]
	public bool is_material;					//!< 素材元操作
	[Header("[ 素材選択操作 ]")]
	public bool is_select_material;				//!< 素材操作
	[Header("[ 付与モンスター元操作 ]")]
	public bool is_monster_material;			//!< 付与モンスター元操作
	[Header("[ 付与モンスター選択操作 ]")]
	public bool is_select_monster_material;		//!< 付与モンスター操作
	
	public UIWidget			widget;						//!< アルファ値操作
	
	string					guid;						//!< GUID
	int						item_id;					//!< アイテムID
	/// <summary>
	/// Cleared by OnDrag, by release, by DoLongPress and when a drag starts. Any of these cancels a
	/// pending long press.
	/// </summary>
	bool					is_press;					//!< ドラッグ・長押しフラグ
	float					time_drag;					//!< ドラッグ処理に移行するまで時間
	float					press_time;					//!< 長押し処理に移行するまでの時間
	ItemUnit				item_unit;					//!< アイテム表示クラス
	SelectMode				select_mode;				//!< 選択モード
	/// <summary>
	/// When false, OnClick ignores the tap entirely.
	/// </summary>
	bool is_select = true;								//!< 選択モードでのみ適応
	Vector3 pos_drag_end;								//!< 終点
	Vector3 pos_drag_start;								//!< 始点
		
	/// <summary>
	/// A release within ±80 of the drag start on both axes counts as a tap. For example, start
	/// (100,200) and end (150,130) differ by 50 and 70, so the detail opens.
	/// </summary>
	readonly float FRAME_SIZE = 80.0f;					//!< 当たり判定用サイズ

	/// <summary>
	/// Requires an owned guid, so catalogue and empty rows never report focus.
	/// </summary>
	public bool IsFocus	{ get { return item_unit.IsFocus && !string.IsNullOrEmpty(guid); } }
	
	public bool		is_check;	
	public bool IsCheck				{ get { return is_check; } set { is_check = value; } }
	public string CurrentGuid		{ get { return guid; } }
	public ExcelData_Item.ItemData CurrentItemData
	{
		get
		{
			// Resolves the row's guid to owned data, then looks up the table entry by that data's
			// item_id.
			Item._Data data = ItemManager.GetItemData(guid);
			return DatabaseManager.Item.GetItemDataAtId( data.item_id );
		}
	}

	/// <summary>
	/// データセット (アイテムID)
	/// </summary>
	public void SetData( int _item_id )
	{
		item_unit.SetData( DatabaseManager.Item.GetItemDataAtId( _item_id ) );
		
		is_press = false;
		guid = string.Empty;
		// The guid is emptied so every guid check treats this row as unowned. item_id is kept for
		// OpenDetail.
		item_id = _item_id;
	}
	
	/// <summary>
	/// データセット (guid)
	/// </summary>
	public void SetData( string _guid = "" )
	{
		if( string.IsNullOrEmpty( _guid ) )
		{
			item_unit.SetData( string.Empty );
		}
		else
		{
			Item._Data item = ItemManager.GetItemData( _guid );
			item_unit.SetData( item.guid );
			
			// 装備操作の場合は、最初に装備状態を解除しておく
			if( is_process_equip )
			{
				item_unit.SetEquip( false, is_process_equip );
			}
		}
		is_press = false;
		guid = _guid;
		// item_id -1 marks the row as not catalogue-backed. With an empty guid, OnClick and
		// OnPress treat it as an empty slot.
		item_id = -1;
	}

	/// <summary>
	/// 状態の再設定(装備状態の解除など状態が動的に変動する時に利用)
	/// </summary>
	public void RefreshData()
	{
		// Does nothing for catalogue and empty rows.
		if( !string.IsNullOrEmpty(guid) )
		{
			Item._Data item = ItemManager.GetItemData( guid );
			item_unit.SetData( item.guid );
		}
	}

	public void SetSortingLayerHome()
	{
		item_unit.SetSortLayerHome();
	}

	public void SetSortNum()
	{
		item_unit.SetSortNum();
	}

	public enum SelectMode
	{
		None,					//!< なし
		Buy,					//!< 売却
		Strength_Base,			//!< 強化ベース
		Strength_Material,		//!< 強化素材
		Monster_Enchant_Material,		//!< モンスター付与
	}
	
	/// <summary>
	/// 選択モードセット
	/// </summary>
	public void SetSelectMode( SelectMode _mode )
	{
		// Reset before each mode's rules. The mode flags below are only ever set here, never
		// cleared. OnClick checks them in a fixed order: sale, strength base, material, then
		// monster.
		is_select = true;
		
		Item._Data data = ItemManager.GetItemData( guid );
		switch( _mode )
		{
		case SelectMode.None:
			item_unit.SetFocus(false);
			break;
		case SelectMode.Buy:
			is_select_sale = true;
			// Protected or equipped items cannot be picked for sale.
			if( data.is_protect || data.IsEquip
				)				is_select = false;
			break;
		case SelectMode.Strength_Base:
			is_select_strength = true;
			// Excluded when already selected, when outside the equip categories, or when at max
			// level while the strength root is active.
			if( data.is_select
			|| ExcelData_Item.IsEquipCategory( data.ItemData.category ) == false
			|| ( Layout_Item.Instance.IsStrengthRoot
				&& data.IsMaxLevel )
				)				is_select = false;
			break;
		case SelectMode.Strength_Material:
			is_select_material = true;
			// Excluded when protected, equipped or already the base. Consumables are also excluded
			// unless their type is STR_MATERIAL or ADD_LIMIT.
			if( data.is_protect  || data.IsEquip
			||  Layout_Select.Instance.IsSettingBaseGuid( guid )
			|| ( data.ItemData.category == ExcelData_Item.Category.CONSUME
				&& data.ItemData.type != ExcelData_Item.Type.STR_MATERIAL
				&& data.ItemData.type != ExcelData_Item.Type.ADD_LIMIT )
				)				is_select = false;
			break;
		case SelectMode.Monster_Enchant_Material:
			is_select_monster_material = true;
			// Only unprotected items of type MONSTER or SPHERE_RELEASE are allowed.
			if( data.is_protect
			||( data.ItemData.type != ExcelData_Item.Type.MONSTER
				&& data.ItemData.type != ExcelData_Item.Type.SPHERE_RELEASE )
				)				is_select = false;
			break;
		}

		// 選択不可能な情報に関しては暗転とフォーカス解除
		item_unit.SetDisMask( !is_select );
		// The equip mark is redrawn from the item's current state after the mask.
		item_unit.SetEquip( data.IsEquip, false );
	}
	
	/// <summary>
	/// フォーカスセット
	/// </summary>
	public void SetFocus( bool _enable )
	{
		item_unit.SetFocus( _enable );
	}
	
	/// <summary>
	/// 暗転セット
	/// </summary>
	public void SetDisMask( bool _enable )
	{
		item_unit.SetDisMask( _enable );
	}
	
	/// <summary>
	/// チェックセット
	/// </summary>
	public void SetCheck( bool _enable )
	{
		item_unit.SetCheck( _enable );
	}
	
	/// <summary>
	/// 背景エフェクトセット
	/// </summary>
	public void SetBackEffect( float _delay )
	{
		item_unit.SetBackEffect( _delay, false );
	}

	/// <summary>
	/// タップ処理
	/// </summary>
	public void OnClick()
	{
		// 選択状態ではない場合は処理しない
		if( !is_select )			return;
		
		// クリック時の音
		AudioManager.Instance.PlaySe( AudioManager.SE.Touch );
		
		// Selector-root rows open their selector and return before the empty-slot check, so they
		// react even when empty.
		if( is_strength )
		{
			Layout_Item.Instance.SelectStrengthItem();
			return;
		}
		else if( is_material )
		{
			Layout_Item.Instance.SelectMaterialItem();
			return;
		}
		else if( is_monster_material )
		{
			Layout_Item.Instance.SelectMaterialMonster();
			return;
		}
		
		// 所持中のデータじゃない場合
		if( string.IsNullOrEmpty(guid) && item_id == -1 )
		{
			// On an equip-state row, tapping an empty slot still raises is_check.
			if( is_process_equip )
			{
				is_check = true;
			}
			return;
		}

		Item._Data data = ItemManager.GetItemData(guid);
		ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId( data.item_id );

		// 売却一覧の場合
		if( is_select_sale )
		{
			// Focus toggles only for unequipped, unprotected items, but the focus list is
			// refreshed on every tap.
			if( !data.IsEquip && data.is_protect == false )
			{
				item_unit.SetFocus( !item_unit.IsFocus );
			}
			Window_Item.Instance.UpdateFocusList();
			return;
		}
		// 強化ベース選択一覧の場合
		else if( is_select_strength )
		{
			// A guid already used as material cannot become the base. Otherwise it is set and the
			// selector closes.
			if( Layout_Select.Instance.IsSettingMaterialGuid( guid ) == false )
			{
				Layout_Select.Instance.SetStrengthItem( guid );
				Layout_Item.Instance.CloseSelect();
			}
			return;
		}
		// 強化素材選択一覧の場合
		else if( is_select_material )
		{
			if( Layout_Select.Instance.IsSettingBaseGuid( guid ) == false )
			{
				// もし素材として追加しようとしていて、追加済みでない場合は、装備中でもなく、
				// 5個選択済みでないことを前提として選択できる
				if( !data.IsEquip && data.is_protect == false )
				{
					// フォーカス中か、5個選んでない場合のみフォーカスのon/offする
					if( item_unit.IsFocus || Window_Item.Instance.GetFocusItemCnt() < 5 ) {
						// With five items focused, an unfocused row cannot be added, but a focused
						// one can still be removed.
						item_unit.SetFocus( !item_unit.IsFocus );
					}
				}
				Window_Item.Instance.UpdateFocusList();
			}
			return;
		}
		// モンスター強化選択一覧の場合
		else if( is_select_monster_material )
		{
			if( Layout_Select.Instance.IsSettingMonsterMaterialGuid( guid ) == false )
			{
				// The monster is set and the selector closes only if it is unprotected and not
				// already chosen.
				if( data.is_protect == false )
				{
					Layout_Select.Instance.SetMaterialMonster( guid );
					Layout_Item.Instance.CloseSelect();
				}
			}
			return;
		}
		else if( !is_set_equip )
		{
			// A row with no selection flag and no equip-set role treats a tap as a detail request.
			DoLongPress();
			return;
		}

		// Only equip-set rows reach this line.
		is_check = true;
	}

	/// <summary>
	/// ドラック処理
	/// </summary>
	public void OnDrag( Vector2 delta )
	{
		// Any drag cancels the pending long press and drag start.
		is_press = false;
	}

	/// <summary>
	/// 長押し処理
	/// </summary>
	public void OnPress( bool _is_down )
	{
		// Empty rows ignore presses.
		if( string.IsNullOrEmpty( guid ) && item_id == -1 )
		{
			return;
		}
		
		// 押下処理
		if( _is_down )
		{
			is_press = true;
			// realtimeSinceStartup ignores timeScale, so the 0.3 s threshold runs in real time.
			press_time = Time.realtimeSinceStartup;
		}
		else
		{
			is_press = false;
		}
		
		if( _is_down )
		{
			is_press = true;
			time_drag = 0.0f;
		}
		else
		{
			is_press = false;
			time_drag = 0.0f;

			if( is_set_equip )
			{
				// Restores full opacity and reads the drag icon's position before EndDragItem
				// runs.
				widget.color = Color.white;
				pos_drag_end = Window_Equip.Instance.item_drag.transform.localPosition;
				Window_Equip.EndDragItem();

				// 両指定の当たり判定内で指を離した場合は装備詳細を表示
				if( string.IsNullOrEmpty(guid) == false
				&&  pos_drag_end.x >= pos_drag_start.x-FRAME_SIZE && pos_drag_end.x <= pos_drag_start.x+FRAME_SIZE
				&&  pos_drag_end.y >= pos_drag_start.y-FRAME_SIZE && pos_drag_end.y <= pos_drag_start.y+FRAME_SIZE )
				{
					AudioManager.Instance.PlaySe( AudioManager.SE.Touch );
					
					// 所持中のデータ
					if( !string.IsNullOrEmpty(guid) )
					{
						ItemManager.OpenDetail( guid );
					}
					// 所持してないデータ(リストから選択)
					else if( item_id >= 0 )
					{
						ItemManager.OpenDetail( item_id );
					}
				}
				// Raised on every release of an equip-set row, whether it was a drop or a tap.
				is_check = true;
			}
		}
	}

	/// <summary>
	/// 長押し処理本体
	/// </summary>
	public void DoLongPress()
	{
		// 所持中のデータ
		if( !string.IsNullOrEmpty(guid) )
		{
			// Owned rows open by guid and catalogue rows by item_id. Empty rows open nothing.
			ItemManager.OpenDetail( guid );
		}
		// 所持してないデータ(リストから選択)
		else if( item_id >= 0 )
		{
			ItemManager.OpenDetail( item_id );
		}

		// Clearing the press stops DoUpdate from firing the long press again.
		is_press = false;
		time_drag = 0.0f;
	}
	
	/// <summary>
	/// 強化ベースエフェクト
	/// </summary>
	public void SetStrengthEffect( Color _color )
	{
		// Loads the prefab and adds a new child on every call, so repeated calls stack effects.
		var go = NGUITools.AddChild( gameObject, (GameObject)Resources.Load("Effect/Effect_Strength_Base") );
		Effect_Simple effect = go.GetComponent<Effect_Simple>();
		effect.is_color_change = true;
		effect.color_change = _color;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public override void DoUpdate()
	{
		// 長押し処理
		if( is_press && (Time.realtimeSinceStartup - press_time) > LONG_TOUCH_TIME )
		{
			// Fires once 0.3 s of real time has passed. For example, a press at 10.0 fires on the
			// first frame after 10.3.
			DoLongPress();
			
			is_press = false;
		}
		
		// ドラッグ処理
		if( is_press && is_set_equip )
		{
			// time_drag >= 0 holds on the first pressed frame. The drag therefore starts at once
			// and clears is_press, so on equip-set rows the long press fires only if a frame spans
			// 0.3 s.
			time_drag += Time.deltaTime;
			if( time_drag >= TIME_DRAG_START )
			{
				// ドラッグの場合はアルファを下げておく
				widget.color = ColorTable.HalfAlpha;
				
					Window_Equip.StartDragItem( guid, is_process_equip );
				is_press = false;
				// Recorded after StartDragItem and compared on release against the ±80 tap box.
				pos_drag_start = Window_Equip.Instance.item_drag.transform.localPosition;
			}
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInit()
	{
		// アイテム共通クラス生成
		GameObject obj = PrefabManager.CreateInstance( this.gameObject, PrefabManager.LIST_ITEM_UNIT );
		// Must run before any other method, because each one uses item_unit.
		item_unit = obj.GetComponent<ItemUnit>();
	}
}
