using UnityEngine;
using System;

public class PressToCall : MonoBehaviour {

	public Action act_press;

	 /// <summary>
	 /// NGUI sends OnPress on both press and release, and act_press runs only on press,
	 /// once per tap.
	 /// </summary>
	 void OnPress(bool _is_down)
	{
		if(_is_down && act_press != null)
			act_press();
	}
}
