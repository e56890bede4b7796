/*
 * Replaces the camera's output with the configured texture each frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleBlit : MonoBehaviour
{
	[SerializeField] private Texture2D _baseTexture;

	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		//もらったソースデータは使いません。
		//ソースの代わりに固定画像を使います。
		Graphics.Blit(_baseTexture, destination);
	}
}
