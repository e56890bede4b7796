/*
 * Shows one equipment icon that follows the pointer while is_drag is set. Set fills the icon,
 * rarity badge and element badge from table data. It shows the monster sphere sprite only when the
 * owned item for the guid has an enchant. DoUpdate maps the mouse's screen position through
 * UICamera.currentCamera into world space, then into PanelRoot local space.
 */
using UnityEngine;
using CommonLib;

/// <summary>
/// インベントリ装備引数操作[ドラッグアイテム]
/// </summary>
public class Inventory_Item_Drag : BaseTask
{

	const float ICON_OFFSET_Y = 70.0f;	//!< ドラッグ時のオフセット(親持っててもダメだった…)

	public UISprite			sp_icon;			//!< 画像アイテム
	public UISprite			sp_rarity;			//!< 画像レアリティ
	public UISprite			sp_element;			//!< 画像属性
	public UISprite			sp_monster_shpere;	//!< 画像モンスター
	public string			guid;				//!< GUID
	public bool				is_drag;			//!< ドラッグ中フラグ

	public void Set( string _guid, ExcelData_Item.ItemData _base_data )
	{
		guid = _guid;
		sp_icon.atlas = AtlasManager.GetAtlas( _base_data.atlas );
		sp_icon.spriteName = _base_data.sprite;

		// A rarity with no case leaves sp_rarity's previous sprite name in place. A reused icon
		// could still show an earlier badge.
		switch( _base_data.rarity )
		{
		case ExcelData_Item.Rarity.NORMAL:			sp_rarity.spriteName = "grade_N";		break;
		case ExcelData_Item.Rarity.RARE:			sp_rarity.spriteName = "grade_R";		break;
		case ExcelData_Item.Rarity.HIGH_RARE:		sp_rarity.spriteName = "grade_HR";		break;
		case ExcelData_Item.Rarity.SUPER_RARE:		sp_rarity.spriteName = "grade_SR";		break;
		}
		
		switch( _base_data.element )
		{
		// NORMAL is mapped to the "_dummy" sprite rather than to an element badge.
		case ExcelData_Item.Element.NORMAL:			sp_element.spriteName = "_dummy";					break;
		case ExcelData_Item.Element.FIRE:			sp_element.spriteName = "enemy_attribute_fire";		break;
		case ExcelData_Item.Element.WATER:			sp_element.spriteName = "enemy_attribute_water";	break;
		case ExcelData_Item.Element.WIND:			sp_element.spriteName = "enemy_attribute_wind";		break;
		case ExcelData_Item.Element.LIGHT:			sp_element.spriteName = "enemy_attribute_light";	break;
		case ExcelData_Item.Element.DARK:			sp_element.spriteName = "enemy_attribute_darkness";	break;
		}

		// An enchant_id of -1 hides the sphere sprite. Any other value shows it.
		sp_monster_shpere.enabled = ( ItemManager.GetItemData(_guid).enchant_id != -1 );
	}

	public override void DoUpdate()
	{
		// ドラッグ中はマウスに追従
		if( is_drag )
		{
			Vector3 mouse_pos = UICamera.currentCamera.ScreenToWorldPoint( Input.mousePosition );
			Vector3 local_pos = ScreenManager.PanelRoot.transform.InverseTransformPoint( mouse_pos );
			// Raises the icon 70 units above the pointer in panel space.
			local_pos.y += ICON_OFFSET_Y;
			transform.localPosition = local_pos;
		}
	}
}
