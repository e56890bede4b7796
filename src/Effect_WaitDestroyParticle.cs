/*
 * Stops the particle system 1 s after DoInit and destroys the object 3 s after that.
 */
using UnityEngine;
using CommonLib;

public class Effect_WaitDestroyParticle : BaseTask
{
	public ParticleSystem ps ;

	public override void DoInit()
	{
		TaskManager.WaitAfterExec( 1f , ()=>{
			ps.Stop() ;
		}) ;
		TaskManager.WaitAfterExec( 4f , ()=>{
			GameObject.Destroy( gameObject) ;
		} ) ;

	}
}
