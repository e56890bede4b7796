/*
 * Looks up UIAtlas entries from the singleton's array, either by Index position or by name.
 */
using UnityEngine;
using CommonLib;


/// <summary>
/// アトラスマネージャ
/// </summary>
public class AtlasManager : Singleton<AtlasManager>
{
	public enum Index
	{
		Equip_0 = 0,
	}

	public UIAtlas[]			array_atlas;

	public static UIAtlas GetAtlas( Index _idx )
	{
		return instance.array_atlas[(int)_idx];
	}

	public static UIAtlas GetAtlas( string _name )
	{
		for( int i = 0; i < instance.array_atlas.Length; i++ )
		{
			if( string.Compare( _name, instance.array_atlas[i].name ) == 0 )
			{
				return instance.array_atlas[i];
			}
		}
		
		// Null when no entry's name matches _name.
		return null;
	}
}
