using UnityEngine;
using System;

public class PressToCall : MonoBehaviour {

	public Action act_press;

	 /// <summary>
	 /// NGUI sends OnPress on both press and release, and _is_down is ignored, so act_press runs
	 /// twice per tap.
	 /// </summary>
	 void OnPress(bool _is_down)
	{
		if(act_press != null)
			act_press();
	}
}
