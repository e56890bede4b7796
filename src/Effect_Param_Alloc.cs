/*
 * Moves a particle effect along a quadratic Bezier curve. Set starts the particles, places the
 * object 50 units above the start and bounces it down onto the start point. Update waits out the
 * given duration, then advances the curve parameter from 0 to 1. At the end it stops the
 * particles, spawns a follow-up effect as a child and destroys the object 3.1 s later.
 */
using UnityEngine;
using CommonLib;

public class Effect_Param_Alloc : MonoBehaviour
{
	public ParticleSystem[] array_ps ;

	private Vector3 pos_start ;
	private Vector3 pos_con ;
	private Vector3 pos_end ;
	private float coe ;
	private float duration ;

	public void Set( float _duration , Vector3 _pos_start , Vector3 _pos_con , Vector3 _pos_end )
	{
		for( int i = 0 ; i < array_ps.Length ; i++ )
		{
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
	}

	void Update()
	{
		if( duration > 0 ){
			duration -= Time.deltaTime ;
		}else{

			if( coe < 1f )
			{
				// At 2 per second the curve takes about 0.5 s. Once coe is clamped to 1, the outer
				// check stops further steps, but the position is still set to the end point every
				// frame.
				coe += (2f * Time.deltaTime);
				if (coe > 1f)
				{
					coe = 1f;
					for( int i = 0 ; i < array_ps.Length ; i++ )
					{
						array_ps[i].Stop() ;
					}
					TaskManager.WaitAfterExec(3.1f,()=>{
						Destroy( this.gameObject ) ;
					}) ;
					GameObject effect = NGUITools.AddChild(gameObject,(GameObject)Resources.Load("Effect/Effect_Param_Up")) as GameObject ;
					Effect_Simple effect_simple = effect.GetComponent<Effect_Simple>() ;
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
