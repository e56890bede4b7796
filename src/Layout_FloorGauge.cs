/*
 * Scrolls each arrow sprite right at 50 units per second. An arrow that reaches x = 310 wraps to
 * -320 plus its overshoot, so 312 becomes -318, and then fades in from clear over 0.2 s.
 */
using UnityEngine;

public class Layout_FloorGauge : MonoBehaviour
{
	private const float SPEED = 50f;

	public UISprite[] array_sp_floor_arrow;

	void Update () 
	{
		float speed = SPEED*Time.deltaTime;
		for(int i = 0;i < array_sp_floor_arrow.Length;i++){
			array_sp_floor_arrow[i].transform.SetLocalPositionX(array_sp_floor_arrow[i].transform.localPosition.x + speed);

			if(array_sp_floor_arrow[i].transform.localPosition.x >= 310f){
				float mod = array_sp_floor_arrow[i].transform.localPosition.x - 310f;
				array_sp_floor_arrow[i].transform.SetLocalPositionX(-320f+mod);
				array_sp_floor_arrow[i].color = Color.clear;
				TweenAlpha tw_alpha = TweenAlpha.Begin(array_sp_floor_arrow[i].gameObject,0.2f,1f);
				tw_alpha.ignoreTimeScale = false;
			}
		}
	}
}
