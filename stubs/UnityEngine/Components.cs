// Stand-in for the Unity engine's built-in components (UnityEngine): renderers, camera, colliders, particles, animator, audio, cloth, physics rays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = { new Material() };
		public bool enabled { get; set; } = true;
		public Material material { get => mats[0]; set => mats[0] = value; }
		public Material[] materials { get => mats; set => mats = value; }
		public string sortingLayerName { get; set; } = "Default";
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => (float)Screen.width / Screen.height;
		/// The enabled camera tagged "MainCamera" (each scene has one, see SceneManager); of several, the latest
		/// (an additively loaded scene's own camera).
		public static Camera main => (Camera)System.Array.FindLast(Object.FindObjectsOfType(typeof(Camera)), c => ((Camera)c).tag == "MainCamera" && ((Camera)c).enabled);

		/// A ray from the camera through the screen point (pixels, origin bottom-left).
		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			if (orthographic)
				return new Ray(transform.TransformPoint(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0)), transform.forward);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(nx * h * aspect, ny * h, 1f)));
		}
		/// The world point at depth p.z in front of the camera under the screen point.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			if (orthographic) return transform.TransformPoint(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z));
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return transform.position + transform.TransformDirection(new Vector3(nx * h * aspect * p.z, ny * h * p.z, p.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = transform.InverseTransformDirection(w - transform.position);
			if (orthographic) return new Vector3((l.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (l.y / orthographicSize + 1f) * 0.5f * Screen.height, l.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = l.z == 0 ? 1e-5f : l.z;
			return new Vector3((l.x / (z * h * aspect) + 1f) * 0.5f * Screen.width, (l.y / (z * h) + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		/// Nearest enabled BoxCollider on an active object in the layer mask that the ray meets (box aligned with its object's axes).
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = maxDistance;
			foreach (BoxCollider b in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				if (!b.enabled || (layerMask & (1 << b.gameObject.layer)) == 0) continue;
				Transform t = b.transform;
				Vector3 o = t.InverseTransformPoint(ray.origin) - b.center, d = t.InverseTransformDirection(ray.direction);
				Vector3 s = t.lossyScale;
				d = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
				float near = 0f, far = float.MaxValue;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float h = b.size[i] * 0.5f;
					if (Mathf.Abs(d[i]) < 1e-8f) { miss = o[i] < -h || o[i] > h; continue; }
					float a = (-h - o[i]) / d[i], c = (h - o[i]) / d[i];
					if (a > c) (a, c) = (c, a);
					near = Mathf.Max(near, a); far = Mathf.Min(far, c);
					miss = near > far;
				}
				if (miss || near > best) continue;
				best = near;
				hit = new RaycastHit { collider = b, point = ray.GetPoint(near), distance = near };
			}
			return hit.collider != null;
		}
	}

	/// A particle system always comes with its renderer, as in Unity.
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public float duration { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public void Play() => isPlaying = true;
		public void Play(bool withChildren) => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() { }
		public void Simulate(float t) { }
	}

	/// Keeps the parameters asked for; there are no clips to play.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void Play(string state) { }
		public void SetTrigger(string n) => parameters[n] = true;
		public void SetBool(string n, bool v) => parameters[n] = v;
	}

	/// Plays nothing aloud; keeps the clip, volume and whether it plays (a one-shot stops after the clip's length).
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float time { get; set; }
		float endsAt = -1f;
		public bool isPlaying => endsAt >= 0 && (loop || Time.time < endsAt);
		public void Play() => endsAt = Time.time + (clip != null ? clip.length : 0f);
		public void Stop() => endsAt = -1f;
		public void Pause() => endsAt = -1f;
	}

	public class Cloth : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 randomAcceleration { get; set; }
	}
}
