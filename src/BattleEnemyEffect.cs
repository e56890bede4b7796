/*
 * Spawns an enemy attack effect from a resource path ending in the enum's integer value (BlessFire
 * loads suffix 0), moves only BlessFire to local x -1, y 8.5, and returns its EffectDestroyScript.
 */
using UnityEngine;
using CommonLib;

public class BattleEnemyEffect : MonoBehaviour
{
	public enum EffectType
	{
		None			= -1	,
		BlessFire		=  0	,
		Griffon			=  1	,
		Knight			=  2	,
		GriffonRider	=  3	,
	};
	
	public EffectDestroyScript CreateEffect( EffectType _type )
	{
		GameObject obj = null;
		
		string str = "Effect/EnemyAttackEffect/EnemyAttackEffect_" + ( (int)_type ).ToString();
		
		obj = EffectManager.Add_3DAtRes( str, 0f );
		
		var pos = UiMainGame.TargetPos;
		
		//--- 種類別に設定 ---
		switch( _type )
		{
		case EffectType.BlessFire:
			obj.transform.SetLocalPositionX( -1f );
			obj.transform.SetLocalPositionY( 8.5f );
			break;
		}
		//--- 種類別に設定 ---
		
		return obj.GetComponent<EffectDestroyScript>();
	}
}
