/*
 * Runs the item menu screen: the menu list, inventory, shop buying, selling, and the strengthen
 * and monster enchant selection flows. Each entry point switches which root objects are visible
 * and points Scene_Home's back button at the step before it. The sell and material flows put an
 * action in act_enter, and OnClickEnter runs it. The shop list uses a pool of ROW_LINE_NUM rows
 * built in DoInit. DoUpdate recycles those rows as the scroll view moves, reading item ids from
 * list_id, and a sized dummy sprite and collider give the scroll view its full height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Layout_Item : CommonLib.Singleton<Layout_Item>
{
	/// <summary>
	/// Row i of the pool sits at y = 387 - i * 237, so row 0 is at 387 and row 9 at -1746.
	/// </summary>
	private const float LIST_ROW_START_X	= -3f;
	private const float LIST_ROW_START_Y	= 387f;
	private const float LIST_ROW_OFFSET		= 237f;

	private const float DUMMY_SIZE_WIDTH	= 980f;
	private const float DUMMY_SIZE_HEIGHT	= 1010f;

	/// <summary>
	/// Size of the row pool. list_top_idx and list_bottom_idx index into it as a ring.
	/// </summary>
	private const int ROW_LINE_NUM			= 10;

	public GameObject					root_item;
	public GameObject					root_caption;
	public GameObject					root_menu_list;
	public GameObject					root_select;
	public GameObject					root_strength;
	public GameObject					root_monster_enchant;

	public GameObject					obj_enter_button;
	public TweenScale					tw_scale_eneter_button;

	public UILabel						label_caption;
	public UIScrollView					scroll_view;
	

	public UISprite[]					array_sp_tab;
	public UILabel[]					array_label_tab;

	public UISprite						sp_dummy;
	public BoxCollider					col_dummy;

	[SerializeField] private ParticleSystemClipper	clip;

	/// <summary>
	/// list_id keeps every matching item id in display order, scroll_idx counts items scrolled past
	/// the top, and item_line_cnt is the total number of matches.
	/// </summary>
	private List<Shop_ItemList_Row>		list_row;
	private List<int>					list_id;
	private int 						list_top_idx		= 0;
	private int							list_bottom_idx		= ROW_LINE_NUM - 1;
	private int							scroll_idx			= 0;
	private int 						item_line_cnt		= 0;

	/// <summary>
	/// Open does not clear this, so it keeps the last flow's action. Open hides the enter button
	/// instead.
	/// </summary>
	private Action act_enter = null;

	public bool IsStrengthRoot { get {return root_type == RootType.Strength; } }
	private RootType root_type;

	public enum BuyCategory
	{
		Weapon,
		Equip,
		Item,
	}

	public enum RootType
	{
		Strength,
		MonsterEnchant,
	}

	[SerializeField]
	private MotionTweenManager motionMenu;
	[SerializeField]
	private MotionTweenManager motionBuy;
	[SerializeField]
	private MotionTweenManager motionSell;
	[SerializeField]
	private MotionTweenManager motionStrength;
	[SerializeField]
	private MotionTweenManager motionEnchant;

	public void Open()
	{
		motionMenu.StartMotion();

		CommonLib.Singleton<Window_Item>.Instance.ResetFocus();
	
		root_item.SetActive( false );
		root_caption.SetActive( false );
		root_menu_list.SetActive( true );
		root_select.SetActive( false );
		obj_enter_button.SetActive( false );

		CommonLib.Singleton<Window_Item>.Instance.Close( Window_Item.Mode.HOME );


		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( false, null );
		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, () =>
		{
			CommonLib.Singleton<Scene_Home>.Instance.OnClickHome();
		});
		
		// TutorialNavigator
		if (CommonLib.Singleton<SaveDataManager>.Instance.GetTutorialData((int)SaveDataManager.TUTORIAL_TYPE.ITEM) <= 0)
		{
			CommonLib.Singleton<DialogManager>.Instance.OpenNavigator( () =>
			{
				CommonLib.Singleton<SaveDataManager>.Instance.SetTutorialData((int)SaveDataManager.TUTORIAL_TYPE.ITEM, 1);
			},
				ExcelData_Navigator.SceneType.TutorialItem);
		}
	}

	public void OnClickEnter()
	{
		if(act_enter != null)
		{
			act_enter();
		}

		return;
	}

	public void	OnClickItemInventory()
	{
		root_menu_list.SetActive( false );

		// The inventory is rebuilt for the current type before the window opens, so it shows
		// up-to-date contents.
		Window_Item.RefreshInventory( Window_Item.CurrentType );
		CommonLib.Singleton<Window_Item>.Instance.Open( Window_Item.Mode.HOME );

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, Open );
	}

	public void OnClickBuyEquip()
	{
		motionBuy.StartMotion();

		root_item.SetActive( true );
		root_caption.SetActive( false );
		root_menu_list.SetActive( false );
		root_select.SetActive( false );

		// Buying always opens on the Item tab.
		RefreshBuyItemList( BuyCategory.Item );

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, Open );
	}

	public void OnClickTabWeapon()
	{
		RefreshBuyItemList( BuyCategory.Weapon );
	}

	public void OnCliCkTabEquip()
	{
		RefreshBuyItemList( BuyCategory.Equip );
	}

	public void OnClickTabItem()
	{
		RefreshBuyItemList( BuyCategory.Item );
	}

	public void OnClickSaleEquip()
	{
		motionSell.StartMotion();
	
		root_item.SetActive( false );
		root_caption.SetActive( true );
		label_caption.text = StringTable.LAYOUT_ITEM_CAPTION_SALE;
		root_menu_list.SetActive( false );
		root_select.SetActive( false );
		obj_enter_button.SetActive( true );

		CommonLib.Singleton<Window_Item>.Instance.Open( Window_Item.Mode.SALE );

		act_enter = OnClickSale;
		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, Open );
	}

	public void OnClickSale()
	{
		// Nothing happens with no focused items. Otherwise the dialog shows the count and total
		// price, the first callback sells, and the second does nothing.
		if( CommonLib.Singleton<Window_Item>.Instance.GetFocusItemCnt() > 0 )
		{
			//確認ダイアログ

			CommonLib.Singleton<DialogManager>.Instance.OpenSaleCation(
				CommonLib.Singleton<Window_Item>.Instance.GetFocusItemCnt(),
				CommonLib.Singleton<Window_Item>.Instance.GetFocusItemPrice(),
				() =>
			{ 
				CommonLib.Singleton<Window_Item>.Instance.SaleFocusItem();
			},
				() =>
			{
				
			}
			);
		}
	}

	

	//--------------------
	//	拡張、チェンジ、統合
	//--------------------

	public void OnClickStrength()
	{
		motionStrength.StartMotion();
		// root_type is what IsStrengthRoot reports to other code.
		root_type = RootType.Strength;
		ActLayoutSelectBack();
		root_strength.SetActive( true );
		root_monster_enchant.SetActive( false );
		CommonLib.Singleton<Layout_Select>.Instance.ResetData();
	}

	public void OnClickMonsterEnchant()
	{
		motionEnchant.StartMotion();
		root_type = RootType.MonsterEnchant;

		ActLayoutSelectBack();
		root_strength.SetActive( false );
		root_monster_enchant.SetActive( true );
		CommonLib.Singleton<Layout_Select>.Instance.ResetData();
	}

	/// <summary>
	/// Shared reset to the selection panel. It is used by both flows and as the back target of
	/// later steps, and it always refreshes the inventory as EQUIP.
	/// </summary>
	public void ActLayoutSelectBack()
	{
		root_caption.SetActive( false );
		obj_enter_button.SetActive( false );
		root_menu_list.SetActive( false );
		root_select.SetActive( true );
		CommonLib.Singleton<Window_Item>.Instance.Close( Window_Item.Mode.HOME );
		Window_Item.RefreshInventory( Window_Item.Type.EQUIP );

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, Open );
	}

	public void SelectStrengthItem()
	{
		root_caption.SetActive( true );
		label_caption.text = StringTable.LAYOUT_ITEM_CAPTION_STRENGTH;
		root_select.SetActive( false );

		CommonLib.Singleton<Window_Item>.Instance.Open( Window_Item.Mode.SELECT_STRENGTH );

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, ActLayoutSelectBack );
	}

	public void SelectMaterialItem()
	{
		root_caption.SetActive( true );
		label_caption.text = StringTable.LAYOUT_ITEM_CAPTION_MATERIAL;
		obj_enter_button.SetActive( true );
		// The enter button commits the chosen materials to Layout_Select and then returns to the
		// selection panel through CloseSelect.
		act_enter = () =>
		{
			obj_enter_button.SetActive( false );
			CommonLib.Singleton<Layout_Select>.Instance.SetMaterialItem();
			CommonLib.Singleton<Layout_Item>.Instance.CloseSelect();
		};
		root_select.SetActive( false );

		CommonLib.Singleton<Window_Item>.Instance.Open( Window_Item.Mode.SELECT_MATERIAL );

		List<string> match_mat = CommonLib.Singleton<Layout_Select>.Instance.GetSettingMaterialGuids();
		// Materials already set on Layout_Select are focused again, so reopening the list shows
		// them as chosen.
		for( int i = 0; i < match_mat.Count; ++i )
		{
			CommonLib.Singleton<Window_Item>.Instance.SetFocusItem( match_mat[i] );
		}

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, () => 
		{
			// On back, ItemManager.ResetSelect runs first, and then each guid already set on
			// Layout_Select gets is_select = true again before the choice is cancelled.
			ItemManager.ResetSelect();

			List<string> match_mat2 = CommonLib.Singleton<Layout_Select>.Instance.GetSettingMaterialGuids();
			for( int i = 0; i < match_mat2.Count; ++i )
			{
				Item._Data data = ItemManager.GetItemData( match_mat2[i] );
				data.is_select = true;
			}

			CommonLib.Singleton<Layout_Select>.Instance.CancelSelect();
			ActLayoutSelectBack(); 
		} );
	}

	public void SelectMaterialMonster()
	{
		root_caption.SetActive( true );
		label_caption.text = StringTable.LAYOUT_ITEM_CAPTION_MONSTER;
		root_select.SetActive( false );

		CommonLib.Singleton<Window_Item>.Instance.Open( Window_Item.Mode.SELECT_MONSTER );

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton( true, () => 
		{
			CommonLib.Singleton<Layout_Select>.Instance.CancelSelect();
			ActLayoutSelectBack();
			// ActLayoutSelectBack alone leaves the roots as they were, so the enchant root is
			// switched back on here and the strength root off.
			root_strength.SetActive( false );
			root_monster_enchant.SetActive( true );
		} );
	}

	public void CloseSelect()
	{
		root_caption.SetActive( false );
		root_select.SetActive( true );
		CommonLib.Singleton<Window_Item>.Instance.Close( Window_Item.Mode.SELECT_STRENGTH );
	}

	public void OnClickStrengthEnter()
	{
		// Strengthening starts only if Layout_Select allows it. A high-rarity material needs a yes
		// in the confirm dialog, and the other two callbacks do nothing.
		if( CommonLib.Singleton<Layout_Select>.Instance.IsStartStrength() )
		{
			if( CommonLib.Singleton<Layout_Select>.Instance.IsMaterialHighRareUpper() )
			{
				// ダイアログ
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage( DialogCommonMessage.Type.Confirm, StringTable.LAYOUT_ITEM_MATERIAL_CATION, 
					() => {}, 
					() => 
					{
						// YES
						CommonLib.Singleton<Layout_Select>.Instance.ExecStrength();
					},
					() => {}
				);
			}
			else
			{
				CommonLib.Singleton<Layout_Select>.Instance.ExecStrength();
			}
		}
	}

	public void OnClickMonsterEnchantEnter()
	{
		// The enchant runs only through this callback, which IsStartMonsterEnchant decides whether
		// to call.
		CommonLib.Singleton<Layout_Select>.Instance.IsStartMonsterEnchant(
			() =>
			{
				CommonLib.Singleton<Layout_Select>.Instance.ExecMonsterEnchant();
			}
		);
	}

	public void RefreshBuyItemList( BuyCategory _category )
	{
		list_top_idx = 0;
		list_bottom_idx = ROW_LINE_NUM - 1;
		scroll_idx = 0;
		item_line_cnt = 0;

		list_id.Clear();

		// A tab counts as selected when its array index equals the enum value (Weapon 0, Equip 1,
		// Item 2), so the tab arrays must follow that order.
		for( int i = 0; i < array_sp_tab.Length; ++i ) 
		{
			array_sp_tab[i].spriteName = ( i == (int)_category ) ? "tab_02" : "tab_01";
			array_label_tab[i].color   = ( i == (int)_category ) ? Color.white : ColorTable.TabDisable;
		}
		
		ExcelData_Item excel = DatabaseManager.Item;

		int cnt = 0;
	
		// Every pooled row goes back to its starting slot and is hidden, undoing positions moved
		// by scrolling.
		for( int i = 0; i < list_row.Count; i ++ )
		{
			list_row[i].transform.SetLocalPositionY( LIST_ROW_START_Y - i * LIST_ROW_OFFSET );
			list_row[i].gameObject.SetActive( false );
		}

		for( int i = 0; i < excel.SheetCnt; ++i )
		{
			for( int j = 0; j < excel.cell_list[i].list_item_data.Count; ++j )
			{
				// レベル制限に引っかかっている
				if( PlayerManager.BaseStatus.level < excel.cell_list[i].list_item_data[j].add_to_shop )
				{
					continue;
				}

				switch( _category )
				{
				case BuyCategory.Weapon:
					if( excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.WEAPON )
					{
						continue;
					}
					break;

				case BuyCategory.Equip:
					// The Equip tab covers five armour categories: shield, helmet, armor, gauntlet
					// and shoes.
					if( excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.SHIELD &&
					   excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.HELMET &&
					   excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.ARMOR &&
					   excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.GAUNTLET &&
					   excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.SHOES )
					{
						continue;
					}
					break;

				case BuyCategory.Item:
					if( excel.cell_list[i].list_item_data[j].category != ExcelData_Item.Category.CONSUME )
					{
						continue;
					}
					break;
				}

				// データが空なので回避
				if( string.Compare( "_dummy", excel.cell_list[i].list_item_data[j].sprite ) == 0 ||
					excel.cell_list[i].list_item_data[j].add_to_shop < 0 )
				{
					continue;
				}

				// Only the first ROW_LINE_NUM matches are bound to rows now. Later matches are
				// only counted and stored in list_id for DoUpdate to show while scrolling.
				if( cnt < list_row.Count ) 
				{
					CommonLib.Singleton<Layout_Item>.instance.list_row[cnt].gameObject.SetActive( true );
					CommonLib.Singleton<Layout_Item>.instance.list_row[cnt].SetData( excel.cell_list[i].list_item_data[j] );
					cnt ++;
				}

				item_line_cnt++;

				list_id.Add( excel.cell_list[i].list_item_data[j].id );
			}
		}

		// dummy調整
		var height = ( DUMMY_SIZE_HEIGHT > LIST_ROW_OFFSET * item_line_cnt ) ? 
			DUMMY_SIZE_HEIGHT :
			DUMMY_SIZE_HEIGHT + ( LIST_ROW_OFFSET * item_line_cnt - DUMMY_SIZE_HEIGHT );

		sp_dummy.SetRect( 0, 0, DUMMY_SIZE_WIDTH, height );
		sp_dummy.transform.SetLocalPositionX( LIST_ROW_START_X );

		// sp_dummyはアンカーを中央にしているので、上部の点を原点とする為、サイズ増加分の差で下げる位置を決める
		sp_dummy.transform.SetLocalPositionY( -( ( height - DUMMY_SIZE_HEIGHT ) / 2f ) );
		// The collider gets the same size as the sprite, so drags work over the whole list.
		col_dummy.size = new Vector3( DUMMY_SIZE_WIDTH, height );
		
		list_top_idx = 0;
		list_bottom_idx = ROW_LINE_NUM - 1;
		scroll_idx = 0;
		// Puts the scroll view back at its start after the content size changes.
		scroll_view.ResetPosition();

		foreach( var row in list_row )
			row.SetBackEffect( 0 );
	}

	public override void DoUpdate()
	{
		if(list_row != null)
		{
			var position = scroll_view.transform.localPosition;
			// When the top row's position plus the scroll offset reaches 800, the top row moves
			// below the bottom one. After the increment it takes list_id[9 + scroll_idx], so
			// scroll_idx 1 binds the 11th item. The limit item_line_cnt - 10 keeps that index
			// within list_id; with 13 items scroll_idx stops at 3, at index 12.
			if(position.y + list_row[list_top_idx].transform.localPosition.y >= 800 && scroll_idx < item_line_cnt - ROW_LINE_NUM)
			{
				// 上にスクロールしたので下のデータを最上部に移し変えて表示させる
				scroll_idx++;
				list_row[list_top_idx].SetData(DatabaseManager.Item.GetItemDataAtId(list_id[ROW_LINE_NUM - 1 + scroll_idx]));
				list_row[list_top_idx].transform.SetLocalPositionY(list_row[list_bottom_idx].gameObject.LocalPos().y - LIST_ROW_OFFSET);
				list_bottom_idx = list_top_idx;
				// The ring moves forward: with top 0, row 0 becomes the bottom and row 1 the new
				// top.
				list_top_idx = (list_top_idx + 1) % ROW_LINE_NUM;
			}
			// Scrolling back works the opposite way. Below 600, the bottom row moves above the top
			// row and binds list_id[scroll_idx]. Because the two thresholds differ, there is a
			// band where neither move happens.
			if(scroll_view.transform.localPosition.y + list_row[list_top_idx].transform.localPosition.y < 600 && scroll_idx > 0)
			{
				// 下にスクロールしたので上のデータを最下部に移し変えて表示させる
				scroll_idx--;
				list_row[list_bottom_idx].SetData(DatabaseManager.Item.GetItemDataAtId(list_id[scroll_idx]));
				list_row[list_bottom_idx].transform.SetLocalPositionY(list_row[list_top_idx].gameObject.LocalPos().y + LIST_ROW_OFFSET);
				list_top_idx = list_bottom_idx;
				// The new bottom is the row just before the top in the ring, for example top 3
				// gives bottom 2 and top 0 gives bottom 9.
				list_bottom_idx = (list_top_idx + ROW_LINE_NUM - 1) % ROW_LINE_NUM;
			}
		}

		// The enter button's scale tween runs only while some item is focused. When none is, the
		// scale goes back to one and the tween stops.
		if( tw_scale_eneter_button.enabled ) 
		{
			if( CommonLib.Singleton<Window_Item>.Instance.GetFocusItemGuid().Count <= 0 ) 
			{
				obj_enter_button.transform.SetLocalScaleToOne();
				tw_scale_eneter_button.enabled = false;
			}
		}
		else 
		{
			if( CommonLib.Singleton<Window_Item>.Instance.GetFocusItemGuid().Count > 0 ) 
			{
				tw_scale_eneter_button.enabled = true;
			}
		}
	}

	//---------
	//	デバッグ用
	//---------

	public void DebugLevelPlus()
	{
		CommonLib.Singleton<Layout_Select>.instance.DebugAddLevel();
	}

	public void DebugLevelMinus()
	{
		CommonLib.Singleton<Layout_Select>.instance.DebugSubLevel();
	}

	public void DebugLevelLimitUp()
	{

	}

	/// <summary>
	/// Builds the row pool under the scroll view at the same slots RefreshBuyItemList uses.
	/// list_row and list_id exist only after this runs, and DoUpdate skips the scrolling part until
	/// then.
	/// </summary>
	public override void DoInit()
	{
		list_row = new List<Shop_ItemList_Row>();
		list_id = new List<int>();
		for( int i = 0; i < ROW_LINE_NUM; i ++ ) 
		{
			GameObject obj = PrefabManager.CreateInstance( scroll_view.gameObject, PrefabManager.LIST_SHOP_BUY_ROW );
			Shop_ItemList_Row row = obj.GetComponent<Shop_ItemList_Row>();
			obj.transform.SetLocalPositionY( LIST_ROW_START_Y - i * LIST_ROW_OFFSET );
			list_row.Add( row );
		}
	}

	//--------
	//	戻るボタン押下時
	//--------
	public override bool DoBack()
	{
		//	ホームに戻る
		CommonLib.Singleton<Scene_Home>.instance.OnClickBackButton();

		// Always reports true after handing the back action to Scene_Home.
		return true;
	}

}
