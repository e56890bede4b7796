/*
 * Moves one bird diagonally at its own random speed, scaled through SystemCalc.DeltaTime, and
 * plays its SimpleAnim. HomeObj calls SetMoveUnit to re-roll the speed when it respawns the flock.
 */
using UnityEngine;
using CommonLib;

/// <summary>
/// ホーム画面背景物[鳥]
/// </summary>
public class HomeObj_Bird : BaseTask
{
	public SimpleAnim simple_anim;	//!< 移動アニメ

	float move_x;
	float move_y;

	public void SetMoveUnit()
	{
		// A negative x speed and a positive y speed make the bird move left and up.
		this.move_x = Random.Range( -60.0f, -80.0f );
		this.move_y = Random.Range( 60.0f, 80.0f );
	}

	public override void DoInit()
	{
		simple_anim.DoInit();
		SetMoveUnit();
	}

	public override void DoUpdate()
	{
		transform.SetLocalPositionX( gameObject.LocalPos().x + SystemCalc.DeltaTime(this.move_x) );
		transform.SetLocalPositionY( gameObject.LocalPos().y + SystemCalc.DeltaTime(this.move_y) );
		simple_anim.DoUpdate();
	}
}
