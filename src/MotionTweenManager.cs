/*
 * Replays every listed MotionTween together, each using its own StartDelay or none.
 */
using UnityEngine;

public class MotionTweenManager : MonoBehaviour {

	public MotionTween[] motionTweenList;
	
	public void StartMotion ()
	{
		for(int i=0; i<motionTweenList.Length;i++) {
			motionTweenList[i].StartMotion(0);
		}
	}
}
