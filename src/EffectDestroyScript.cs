using UnityEngine;
using CommonLib;

/// <summary>
/// 攻撃エフェクトの寿命とダメージタイミング
/// Sits on a deathblow or enemy attack effect. The battle reads how long the effect runs
/// (effect_Time), how many hits it deals (dmg_Count) and when each hit lands (damageDelay, seconds
/// from the start, one per hit); the effect removes itself when it has run.
/// </summary>
public class EffectDestroyScript : BaseTask
{
	public float effect_Time = 1.5f;					// エフェクトの長さ
	public int dmg_Count = 1;							// ヒット数
	public float[] damageDelay = new float[]{ 0.5f };	// ヒットごとのタイミング（開始からの秒）
	public float destroy_wait = 0.5f;					// 終わってから消すまで（残りのパーティクル用）

	public ParticleSystem[] array_ps;

	public override void DoInit()
	{
		foreach( ParticleSystem ps in array_ps ) {
			ps.Play();
		}

		TaskManager.WaitAfterExec( effect_Time, () => {
			foreach( ParticleSystem ps in array_ps ) {
				ps.Stop();
			}
		});
		TaskManager.WaitAfterExec( effect_Time + destroy_wait, () => {
			Destroy( gameObject );
		});
	}
}
