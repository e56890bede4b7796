/*
 * Holds prefab resource paths for list rows and creates a prefab, loaded by path, as a child of a
 * given object.
 */
using UnityEngine;

public class PrefabManager : CommonLib.Singleton<PrefabManager> {

    public static string LIST_ITEM_UNIT = "Item/Item_Unit";
    public static string LIST_SHOP_BUY_ROW = "Home/Shop_item_Row";
    public static string LIST_INVENTORY_ROW = "Item/Inventory_Item_Row";
    public static string LIST_TEMP_ROW = "Item/Inventory_Temp_Row";
    
    public static GameObject CreateInstance( GameObject _root_obj, string _prefab_name )
    {
        // The path is relative to a Resources folder; the cast throws if the loaded asset is not a
        // GameObject.
        return NGUITools.AddChild( _root_obj, (GameObject)Resources.Load( _prefab_name ) ); 
    }
}
