// Stand-in for the iTween tween script: each call adds an iTween component to the target that runs
// over frames (after its delay, for its time; ease types are accepted, the motion is linear), sets
// position, scale, rotation or renderer color, or for ValueTo sends "onupdate" the value; then
// "oncomplete" is sent to "oncompletetarget" (default: the tweened object), as iTween does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutCubic, easeInQuart, easeOutQuart,
		easeInOutQuint, easeOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeOutCirc, easeOutBounce,
		easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
	}

	public enum LoopType { none, loop, pingPong }

	string type, method;
	Hashtable args;
	float time = 1f, delay, waited, elapsed;
	bool isLocal, running, reverse, disposed;
	LoopType loopType;

	Vector3 from3, to3;
	float fromValue, toValue;
	Renderer[] renderers;
	Color[] fromColors, toColors;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color", "to"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", ""); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake", "rotation"); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { ShakeRotation(target, Hash("amount", amount, "time", time)); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, "shake", "scale"); }

	// Ends every tween on the target; no callback runs.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	// Ends the target's tweens whose kind ("move", "scale", "shake", "rotateto", ...) begins with type.
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			if ((t.type + t.method).StartsWith(type, StringComparison.OrdinalIgnoreCase)) t.Dispose();
	}

	// Keys are case-insensitive and whole numbers count as floats, as in iTween.
	static void Launch(GameObject target, Hashtable raw, string type, string method)
	{
		Hashtable args = new Hashtable();
		foreach (DictionaryEntry e in raw)
		{
			object v = e.Value is int || e.Value is double ? Convert.ToSingle(e.Value) : e.Value;
			args[e.Key.ToString().ToLowerInvariant()] = v;
		}
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.args = args;
		if (args["time"] != null) t.time = Convert.ToSingle(args["time"]);
		if (args["delay"] != null) t.delay = Convert.ToSingle(args["delay"]);
		if (args["islocal"] != null) t.isLocal = (bool)args["islocal"];
		object loop = args["looptype"];
		if (loop is LoopType lt) t.loopType = lt;
		else if (loop is string s) t.loopType = (LoopType)Enum.Parse(typeof(LoopType), s, true);
	}

	void Update()
	{
		if (disposed) return;
		if (args == null) { Dispose(); return; } // a copy made by Instantiate: its arguments stay with the original
		if (!running)
		{
			waited += Time.deltaTime;
			if (delay > 0f && waited < delay) return;
			TweenStart();
			if (disposed) return;
		}
		else elapsed += Time.deltaTime;

		float p = time > 0f ? elapsed / time : 1f;
		if (p < 1f)
		{
			Apply(reverse ? 1f - p : p);
			return;
		}

		Apply(reverse ? 0f : 1f);
		if (loopType == LoopType.none) Dispose();
		else
		{
			elapsed = 0f;
			if (loopType == LoopType.pingPong) reverse = !reverse;
		}
		CallBack("oncomplete", args["oncompleteparams"]);
	}

	// After the delay: a running tween of the same kind on this object gives way to this one, unless
	// both were asked with the same arguments (then this one gives way). Then start values are taken.
	void TweenStart()
	{
		if (type != "value")
		{
			foreach (iTween other in GetComponents<iTween>())
			{
				if (other == this || other.disposed || !other.running || other.type != type || other.method != method) continue;
				if (SameArgs(other.args, args)) { Dispose(); return; }
				other.Dispose();
			}
		}

		Transform tr = transform;
		switch (type)
		{
			case "move":
				from3 = isLocal ? tr.localPosition : tr.position;
				to3 = Target(from3, "position", t => isLocal ? t.localPosition : t.position);
				break;
			case "scale":
				from3 = tr.localScale;
				to3 = Target(from3, "scale", t => t.localScale);
				break;
			case "rotate":
				from3 = isLocal ? tr.localEulerAngles : tr.eulerAngles;
				if (method == "add") to3 = from3 + Target(Vector3.zero, "amount", null);
				else
				{
					Vector3 end = Target(from3, "rotation", t => isLocal ? t.localEulerAngles : t.eulerAngles);
					to3 = new Vector3(from3.x + Turn(from3.x, end.x), from3.y + Turn(from3.y, end.y), from3.z + Turn(from3.z, end.z));
				}
				break;
			case "shake":
				from3 = method == "position" ? (isLocal ? tr.localPosition : tr.position)
					: method == "rotation" ? (isLocal ? tr.localEulerAngles : tr.eulerAngles) : tr.localScale;
				to3 = Target(Vector3.zero, "amount", null);
				break;
			case "color":
				bool children = args["includechildren"] == null || (bool)args["includechildren"];
				renderers = children ? GetComponentsInChildren<Renderer>(true) : GetComponents<Renderer>();
				fromColors = new Color[renderers.Length];
				toColors = new Color[renderers.Length];
				for (int i = 0; i < renderers.Length; i++)
				{
					Color c = renderers[i].material.color;
					fromColors[i] = c;
					if (args["color"] is Color all) c = all;
					if (args["r"] != null) c.r = (float)args["r"];
					if (args["g"] != null) c.g = (float)args["g"];
					if (args["b"] != null) c.b = (float)args["b"];
					if (args["a"] != null) c.a = (float)args["a"];
					toColors[i] = c;
				}
				break;
			case "value":
				fromValue = Convert.ToSingle(args["from"]);
				toValue = Convert.ToSingle(args["to"]);
				break;
		}
		running = true;
		elapsed = 0f;
		CallBack("onstart", args["onstartparams"]);
	}

	// The end value: args[key] (a Vector3, or a Transform read by fromTransform), then "x", "y", "z".
	Vector3 Target(Vector3 start, string key, Func<Transform, Vector3> fromTransform)
	{
		Vector3 v = start;
		if (args[key] is Vector3 vec) v = vec;
		else if (args[key] is Transform t && fromTransform != null) v = fromTransform(t);
		if (args["x"] != null) v.x = (float)args["x"];
		if (args["y"] != null) v.y = (float)args["y"];
		if (args["z"] != null) v.z = (float)args["z"];
		return v;
	}

	// The shorter way round from one angle to another, in degrees.
	static float Turn(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	void Apply(float p)
	{
		Transform tr = transform;
		Vector3 v = from3 + (to3 - from3) * p;
		switch (type)
		{
			case "move":
				if (isLocal) tr.localPosition = v; else tr.position = v;
				break;
			case "scale":
				tr.localScale = v;
				break;
			case "rotate":
				if (isLocal) tr.localEulerAngles = v; else tr.eulerAngles = v;
				break;
			case "shake":
				// A random offset within the amount, shrinking to nothing at the end.
				float left = 1f - p;
				v = from3 + new Vector3(UnityEngine.Random.Range(-to3.x, to3.x), UnityEngine.Random.Range(-to3.y, to3.y),
					UnityEngine.Random.Range(-to3.z, to3.z)) * left;
				if (method == "position") { if (isLocal) tr.localPosition = v; else tr.position = v; }
				else if (method == "rotation") { if (isLocal) tr.localEulerAngles = v; else tr.eulerAngles = v; }
				else tr.localScale = v;
				break;
			case "color":
				for (int i = 0; i < renderers.Length; i++)
					if (renderers[i] != null) renderers[i].material.color = Color.Lerp(fromColors[i], toColors[i], p);
				break;
			case "value":
				CallBack("onupdate", fromValue + (toValue - fromValue) * p);
				return;
		}
		CallBack("onupdate", args["onupdateparams"]);
	}

	// Sends args[name] as a message to args[name + "target"] or this object.
	void CallBack(string name, object value)
	{
		if (!(args[name] is string message)) return;
		GameObject target = args[name + "target"] as GameObject ?? gameObject;
		if (value != null) target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	void Dispose()
	{
		disposed = true;
		Destroy(this);
	}
}
