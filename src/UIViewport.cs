/*
 * Fits this camera's viewport to the screen area spanned by two world-space markers as seen
 * through a source camera, which falls back to Camera.main.
 */
using UnityEngine;
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy == true)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint (topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint (bottomRight.position);
				// Screen y grows upward, so the bottom-right marker gives the lower edge; dividing
				// by screen size yields 0–1 viewport units.
				Rect uvRect = new Rect (tl.x / Screen.width, br.y / Screen.height,
				                        (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

				// fullSize 1 with a rect half the screen high gives 0.5.
				float screenSize = fullSize * uvRect.height;

				if (uvRect != mCam.rect) mCam.rect = uvRect;
				if (mCam.orthographicSize != screenSize) mCam.orthographicSize = screenSize;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
