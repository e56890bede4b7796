/*
 * Shows animated experience and gold counters on two sliding panels. RefreshData waits half a
 * second, then tweens each counter from the value now on screen to the value in MainGameManager.
 * iTween calls the private update methods by name on each step, and they store the value so the
 * next refresh starts where the last one stopped. Reset sets both counters to zero and puts the
 * panels off screen, and Open and Close slide them in and out.
 */
using UnityEngine;

public class Layout_GetInfo : CommonLib.Singleton<Layout_GetInfo>
{
	public GameObject obj_exp;
	public GameObject obj_jw;

	public UILabel label_exp;
	public UILabel label_jw;

	/// <summary>
	/// The gold panel uses the negated vectors, so it moves on the opposite side: x = -370 when in
	/// and -1170 when out, while the experience panel uses +370 and +1170.
	/// </summary>
	private Vector3 pos_in  = new Vector3(370f, 0, 0);
	private Vector3 pos_out = new Vector3(1170f, 0, 0);

	/// <summary>
	/// These hold the value shown now, which is where the next tween starts, so a refresh counts up
	/// from the last shown number rather than from zero.
	/// </summary>
	private float current_exp;
	private float current_jw;

	public void RefreshData()
	{
		TaskManager.WaitAfterExec(0.5f, () =>
		{
			// The "onupdate" strings must match the private method names exactly, because iTween
			// finds them by name and renaming a method silently stops the label updates.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from"	, current_exp,
				"to"	, (float)MainGameManager.CurrentExp,
				"time"	, 0.5f,
				"onupdate" , "_UpdateExpValue",
				"easetype" , iTween.EaseType.easeOutCubic));

			iTween.ValueTo(gameObject, iTween.Hash(
				"from"	, current_jw,
				"to"	, (float)MainGameManager.CurrentGold,
				"time"	, 0.5f,
				"onupdate" , "_UpdateJwValue",
				"easetype" , iTween.EaseType.easeOutCubic));
		});
		return;
	}

	public void Reset()
	{
		current_exp = 0;
		current_jw  = 0;

		// The cast to int truncates, so an in-between tween value such as 12.7 shows as 12.
		label_exp.text = ( (int)current_exp ).ToString();
		label_jw.text  = ( (int)current_jw ).ToString();

		obj_exp.transform.SetLocalPosition(pos_out);
		obj_jw.transform.SetLocalPosition(-pos_out);
	}

	public void Close()
	{
		TweenPosition tp;

		tp = TweenPosition.Begin(obj_exp.gameObject, 0.5f, pos_out);
		// With ignoreTimeScale false, the slide follows Time.timeScale and stalls if the game's
		// time scale is zero.
		tp.ignoreTimeScale = false;
		tp.method = UITweener.Method.EaseInOut;

		tp = TweenPosition.Begin(obj_jw.gameObject, 0.5f, -pos_out);
		tp.ignoreTimeScale = false;
		tp.method = UITweener.Method.EaseInOut;
	}

	public void Open()
	{
		TweenPosition tp;

		tp = TweenPosition.Begin(obj_exp.gameObject, 0.5f, pos_in);
		tp.ignoreTimeScale = false;
		tp.method = UITweener.Method.EaseInOut;

		tp = TweenPosition.Begin(obj_jw.gameObject, 0.5f, -pos_in);
		tp.ignoreTimeScale = false;
		tp.method = UITweener.Method.EaseInOut;
	}

	private void _UpdateExpValue(float _value)
	{
		current_exp = _value;
		label_exp.text = ( (int)current_exp ).ToString();
	}

	private void _UpdateJwValue(float _value)
	{
		current_jw = _value;
		label_jw.text = ( (int)current_jw ).ToString();
	}
}
