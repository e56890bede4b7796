/*
 * Draws each particle system in toward the light system along a quadratic Bezier curve whose
 * control point is the local origin, tinted by element. Set records each start and end point and
 * sets the colours. Update advances one shared parameter at 3 per second and stops the trails at
 * 0.8. At 1 it flashes the light and destroys the trails and this object 3 s later.
 */
using UnityEngine;
using CommonLib;

public class Effect_SphereGet : BaseTask
{
	public ParticleSystem[] array_ps ;
	public ParticleSystem ps_light ;

	private Vector3[] pos_start ;
	private Vector3[] pos_con ;
	private Vector3[] pos_end ;
	private float coe ;
	private bool is_exec ;
	private bool is_child_stop ;

	public void Set(ExcelData_Enemy.Element _element )
	{
		pos_start = new Vector3[array_ps.Length] ;
		pos_con = new Vector3[array_ps.Length] ;
		pos_end = new Vector3[array_ps.Length] ;
		for( int i = 0 ; i < array_ps.Length ; i++ )
		{
			pos_start[i] = array_ps[i].transform.localPosition ;
			pos_con[i] = Vector3.zero ;
			pos_end[i] = ps_light.transform.localPosition ;

			// An element outside these five cases leaves the start colour as set on the prefab;
			// the same holds for ps_light below.
			switch( _element )
			{
			case ExcelData_Enemy.Element.FIRE:
				array_ps[i].startColor = new Color32(255,144,144,255) ;
				break ;
			case ExcelData_Enemy.Element.WATER:
				array_ps[i].startColor = new Color32(144,195,255,255) ;
				break ;
			case ExcelData_Enemy.Element.WIND:
				array_ps[i].startColor = new Color32(144,255,172,255) ;
				break ;
			case ExcelData_Enemy.Element.DARK:
				array_ps[i].startColor = new Color32(212,144,255,255) ;
				break ;
			case ExcelData_Enemy.Element.LIGHT:
				array_ps[i].startColor = new Color32(255,247,144,255) ;
				break ;
			}
		}

		switch( _element )
		{
		case ExcelData_Enemy.Element.FIRE:
			ps_light.startColor = new Color32(255,144,144,255) ;
			break ;
		case ExcelData_Enemy.Element.WATER:
			ps_light.startColor = new Color32(144,195,255,255) ;
			break ;
		case ExcelData_Enemy.Element.WIND:
			ps_light.startColor = new Color32(144,255,172,255) ;
			break ;
		case ExcelData_Enemy.Element.DARK:
			ps_light.startColor = new Color32(212,144,255,255) ;
			break ;
		case ExcelData_Enemy.Element.LIGHT:
			ps_light.startColor = new Color32(255,247,144,255) ;
			break ;
		}

	}

	/// <summary>
	/// Set must run before the first Update whenever array_ps is non-empty, because
	/// QuadraticBezPoint reads the position arrays that only Set allocates.
	/// </summary>
	void Update()
	{
		if (coe < 1f)
		{
			// At 3 per second the whole flight takes about 0.33 s, and the trails stop roughly
			// 0.27 s in.
			coe += (3f * Time.deltaTime);
			
			if (coe >= 0.8f && !is_child_stop)
			{
				for( int i = 0 ; i < array_ps.Length ; i++ )
				{
					array_ps[i].Stop() ;
				}
				is_child_stop = true ;
			}

			if (coe >= 1f)
			{
				coe = 1f;
				
				// This block runs on one frame only, because coe is clamped to 1 and the outer
				// check then fails. Simulate pre-advances the light so it shows at once.
				ps_light.Simulate(0.5f);
				ps_light.Play() ;
				TaskManager.WaitAfterExec(0.2f,()=>{
					ps_light.Stop() ;
				}) ;
				TaskManager.WaitAfterExec(3f,()=>{
					for( int i = 0 ; i < array_ps.Length ; i++ )
					{
						GameObject.Destroy(array_ps[i].gameObject) ;
					}
					Destroy( this.gameObject ) ;
				}) ;
			}
			for( int i = 0 ; i < array_ps.Length ; i++ )
			{
				QuadraticBezPoint( i , coe ) ;
			}
		}
	}
	
	/// <summary>
	/// ２次ベジェ曲線
	/// </summary>
	/// <param name="_coe">始点から終点までの相対値(0～1)</param>
	void QuadraticBezPoint( int _idx , float _coe )
	{
		Vector2 _result = Vector2.zero;
		float p = (1 - _coe) * (1 - _coe);
		_result.x += p * pos_start[_idx].x;
		_result.y += p * pos_start[_idx].y;
		
		p = 2 * _coe * (1 - _coe);
		_result.x += p * pos_con[_idx].x;
		_result.y += p * pos_con[_idx].y;
		
		p = _coe * _coe;
		_result.x += p * pos_end[_idx].x;
		_result.y += p * pos_end[_idx].y;
		
		array_ps[_idx].transform.SetLocalPositionX( _result.x ) ;
		array_ps[_idx].transform.SetLocalPositionY( _result.y ) ;
	}
}
