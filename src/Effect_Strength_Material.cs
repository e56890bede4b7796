/*
 * Flies a coloured particle effect along a quadratic Bezier curve onto an inventory row. Set tints
 * the particles by element and drops the object onto the start point; for Equip it also schedules
 * a move sound after the duration. Update counts the duration down and plays a sound for the type
 * when it runs out. It then advances the curve over about 0.5 s. At the end it stops the
 * particles, has the target row show a strength effect and destroys the object 1 s later.
 */
using UnityEngine;
using CommonLib;
using System;

public class Effect_Strength_Material : BaseTask
{
	public enum Type
	{
		Equip,
		MonsterSphere ,
	}
	public ParticleSystem[] array_ps ;

	private Vector3 pos_start ;
	private Vector3 pos_con ;
	private Vector3 pos_end ;
	private float coe ;
	private float duration ;
	private Inventory_Item_Row target_row ;
	private Type type ;

	private static Action ui ;
	
	public void Set( ExcelData_Item.Element _element , Inventory_Item_Row _target_row , float _duration , Vector3 _pos_start , Vector3 _pos_con , Vector3 _pos_end , Type _type )
	{
		type = _type ;
		target_row = _target_row ;
		for( int i = 0 ; i < array_ps.Length ; i++ )
		{
			switch( _element )
			{
			case ExcelData_Item.Element.FIRE:
				array_ps[i].startColor = new Color32(255,144,144,255) ;
				break ;
			case ExcelData_Item.Element.WATER:
				array_ps[i].startColor = new Color32(144,195,255,255) ;
				break ;
			case ExcelData_Item.Element.WIND:
				array_ps[i].startColor = new Color32(144,255,172,255) ;
				break ;
			case ExcelData_Item.Element.DARK:
				array_ps[i].startColor = new Color32(212,144,255,255) ;
				break ;
			case ExcelData_Item.Element.LIGHT:
				array_ps[i].startColor = new Color32(255,247,144,255) ;
				break ;
			}

			array_ps[i].Simulate( 5f ) ;
			array_ps[i].Play() ;
		}
		duration = _duration ;
		pos_start = _pos_start ;
		pos_con = _pos_con ;
		pos_end = _pos_end ;
		
		transform.SetLocalPositionY( pos_start.y + 50) ;
		
		TweenPosition tw_pos = TweenPosition.Begin( gameObject , 1 , pos_start ) ;
		tw_pos.ignoreTimeScale = false ;
		tw_pos.method = UITweener.Method.BounceIn ;

		switch( type )
		{
		case Type.Equip:
			TaskManager.WaitAfterExec( duration , ()=>{
				AudioManager.Instance.PlaySe(AudioManager.SE.Compo_Move);
			} ) ;
			break ;
		case Type.MonsterSphere:
			break ;
		}


	}
	
	void Update()
	{
		// The sound plays exactly once, on the frame the countdown first drops below zero, and
		// later frames take the else branch. For example, a duration of 0 still passes this check
		// once, so the sound plays on the first frame.
		if( duration >= 0 ){
			duration -= Time.deltaTime ;
			if( duration < 0 )
			{
				switch( type )
				{
				case Type.Equip:
					AudioManager.Instance.PlaySe(AudioManager.SE.Compo_Up);
					break ;
				case Type.MonsterSphere:
					AudioManager.Instance.PlaySe(AudioManager.SE.Arrow);
					break ;
				}
			}
			
		}else{
			
			if( coe < 1f )
			{
				coe += (2f * Time.deltaTime);
				if (coe >= 1f)
				{
					coe = 1f;
					for( int i = 0 ; i < array_ps.Length ; i++ )
					{
						array_ps[i].Stop() ;
					}
					TaskManager.WaitAfterExec(1f,()=>{
						Destroy( this.gameObject ) ;
					}) ;
					// This needs target_row set and array_ps non-empty. The colour passed is
					// whatever the element switch left on the first system.
					target_row.SetStrengthEffect( array_ps[0].startColor ) ;
				}
			}
			QuadraticBezPoint( coe );
		}
	}
	
	/// <summary>
	/// ２次ベジェ曲線
	/// </summary>
	/// <param name="_coe">始点から終点までの相対値(0～1)</param>
	void QuadraticBezPoint( float _coe )
	{
		Vector2 _result = Vector2.zero;
		float p = (1 - _coe) * (1 - _coe);
		_result.x += p * pos_start.x;
		_result.y += p * pos_start.y;
		
		p = 2 * _coe * (1 - _coe);
		_result.x += p * pos_con.x;
		_result.y += p * pos_con.y;
		
		p = _coe * _coe;
		_result.x += p * pos_end.x;
		_result.y += p * pos_end.y;
		
		transform.SetLocalPositionX( _result.x ) ;
		transform.SetLocalPositionY( _result.y ) ;
	}
}
