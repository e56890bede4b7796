/*
 * Animation callback clears the straight-move flag, then has the main game manager check for
 * events.
 */
using UnityEngine;

public class CameraMainGame : MonoBehaviour {


	public Animator animator;

	public void Anim_CallMoveEnd(float theValue)
	{
		animator.SetBool("is_move_straight",false);
	
		CommonLib.Singleton<MainGameManager>.Instance.CheckEvent();
	}
}
