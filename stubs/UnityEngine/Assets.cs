// Stand-in for the Unity engine's asset types (UnityEngine): textures, sprites, materials, meshes, fonts, audio clips, animation curves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	/// No pixels are shipped: a texture only has its size and settings.
	public class Texture : Object
	{
		public int width { get; set; } = 2;
		public int height { get; set; } = 2;
		public TextureWrapMode wrapMode { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class Font : Object
	{
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
	}
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}
	public class RuntimeAnimatorController : Object { }

	/// Keeps its color, main texture, render queue and the named properties set on it.
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue; foreach (var p in source.props) props[p.Key] = p.Value; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; } = 2000;
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
		public void SetFloat(string n, float f) => props[n] = f;
		public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else props[n] = t; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
	}

	/// A Hermite curve through its keys, held at the end values outside them.
	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time, u = dt > 0 ? (t - a.time) / dt : 1f, u2 = u * u, u3 = u2 * u;
				return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent + (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
