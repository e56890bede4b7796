/*
 * Slides an object into its resting local position while fading it in. The resting position is
 * captured on the first StartMotion call. Each call then jumps to an offset start and tweens back
 * over 0.2 s, with alpha going 0 to 1 over 0.3 s.
 */
using UnityEngine;

public class MotionTween : MonoBehaviour {

	private Vector3 DefaultPos;
	private Vector3 OutPos;
	public Vector3 FromPos;

	[SerializeField] private float StartDelay = 0;

	private float delay;

	private bool firstFlg = true;

	public static float LIST_INTERVAL_TIME = 0.1f;

	void Start ()
	{

	}

	public void StartMotion( float _delay = 0)
	{
		// A nonzero inspector StartDelay overrides the delay passed in by the caller.
		if (StartDelay != 0) {
			delay = StartDelay;
		}
		else {
			delay = _delay;
		}

		// Capturing only once keeps a replay that starts mid-slide from recording an offset
		// position as the rest position.
		if (firstFlg) {
			DefaultPos = transform.localPosition;
			firstFlg = false;
		}
		else {
			transform.localPosition = DefaultPos;
		}
		OutPos = DefaultPos;
		// Zero components keep the rest value, e.g. rest (0,100,0) with FromPos (-200,0,0) starts
		// at (-200,100,0).
		if (FromPos.x != 0) {
			OutPos.x = FromPos.x;
		}
		if (FromPos.y != 0) {
			OutPos.y = FromPos.y;
		}
		if (FromPos.z != 0) {
			OutPos.z = FromPos.z;
		}

		transform.localPosition = OutPos;

		TweenPosition tween = TweenPosition.Begin(gameObject, 0.2f, DefaultPos, false);
		tween.delay = delay;
		tween.animationCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
		TweenAlpha alpha = TweenAlpha.Begin(gameObject, 0.3f, 1f);
		alpha.from = 0;
		alpha.to = 1;
		alpha.delay = delay;

	}

}
