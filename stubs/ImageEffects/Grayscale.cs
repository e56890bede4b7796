// Stand-in for Unity Standard Assets' Grayscale image effect: a camera component that is switched
// on and off; there is no image to filter.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Grayscale : MonoBehaviour { }
}
