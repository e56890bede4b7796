/*
 * Optionally sets every particle system's start colour first. It then stops the systems after
 * wait_time seconds and destroys the object 2 s later.
 */
using UnityEngine;
using CommonLib;

public class Effect_Simple : BaseTask
{
	public float wait_time ;
	public bool is_color_change ;
	public Color color_change ;

	public ParticleSystem[] array_ps ;

	void Start () {
		if( is_color_change )
		{
			for( int i = 0 ; i < array_ps.Length ; i++ )
			{
				array_ps[i].startColor = color_change ;
			}
		}
		TaskManager.WaitAfterExec(wait_time,()=>{
			for( int i = 0 ; i < array_ps.Length; i++ )
			{
				array_ps[i].Stop() ;
			}
		}) ;
		TaskManager.WaitAfterExec(wait_time + 2f ,()=>{
			Destroy( this.gameObject ) ;
		}) ;
	}
}
