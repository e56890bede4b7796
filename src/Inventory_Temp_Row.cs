/*
 * Shows one catalogue item through an ItemUnit that is created on the first SetData and centred at
 * the row. OnClickDetail opens the last item set, so SetData must come first.
 */
using UnityEngine;

/// <summary>
/// インベントリ装備引数操作[装備行]
/// </summary>
public class Inventory_Temp_Row : MonoBehaviour
{
	ExcelData_Item.ItemData	data;
	ItemUnit				item_unit;
	
	public void SetData( ExcelData_Item.ItemData _data )
	{
		data = _data;
		
		// アイテム共通クラス生成
		if( item_unit == null )
		{
			GameObject obj = PrefabManager.CreateInstance( this.gameObject, PrefabManager.LIST_ITEM_UNIT );
			obj.transform.SetLocalPosition( Vector3.zero );
			item_unit = obj.GetComponent<ItemUnit>();
		}
		
		item_unit.SetData( _data );
	}
	
	public void OnClickDetail()
	{
		ItemManager.OpenDetail( data.id );
 	}
}
