// Stand-in for NGUI add-ons the game uses: UIUnityRendererEffect (gives a particle or mesh renderer
// a widget depth) and ParticleSystemClipper (clips particles to a panel). They keep their settings;
// nothing is drawn.
using UnityEngine;

public class UIUnityRendererEffect : MonoBehaviour
{
	public int depth;
}

public class ParticleSystemClipper : MonoBehaviour { }
