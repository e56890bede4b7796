// The start: does the engine's part (boot, Title scene, frames) and takes the player's lines from
// standard input: tap, type, list, drag, touch, back, wait, show, quit (README says what each does).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	// The messages NGUI's UICamera sends to the object under the finger: SendMessage reaches them at any access level.
	static readonly string[] NguiMessages = { "OnClick", "OnPress", "OnDrag" };
	// The frames a drag takes from the press to the release.
	const int DragFrames = 5;

	static void Main()
	{
		Engine.Boot("Title");
		Engine.Wait(2f);
		foreach (Exception e in Engine.Exceptions) Console.WriteLine("exception: " + e);
		Engine.Exceptions.Clear();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Do(line)) return;
	}

	/// <summary>Runs one of the player's lines and prints its result; false once the player quits.</summary>
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		Console.WriteLine("> " + line.Trim());
		try
		{
			switch (words[0])
			{
				case "quit": Engine.Quit(); return false;
				case "wait": Engine.Wait(float.Parse(words[1])); Console.WriteLine("waited " + words[1] + " s"); break;
				case "show": Show(); break;
				case "list": List(words[1]); break;
				case "tap": Tap(words[1], words.Skip(2).ToArray()); break;
				case "type": Type(words[1], line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? ""); break;
				case "drag": Drag(words[1], words.Skip(2).ToArray()); break;
				case "touch": Touch(words[1]); break;
				case "back": Back(); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		// What the game's own code threw in those frames (the game may have switched Debug.Log off).
		foreach (Exception e in Engine.Exceptions) Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		Engine.Exceptions.Clear();
		return true;
	}

	// The live, active components of the named class that are on screen (not in a popup closed by scaling it
	// to nothing), in the order they stand in the scene. The billing plugin's answers come from the store
	// alone: no finger reaches them.
	static Component[] Live(string className)
	{
		System.Type type = new[] { typeof(Scene_Title).Assembly, typeof(UILabel).Assembly }.SelectMany(a => a.GetTypes())
			.FirstOrDefault(t => t.FullName == className || t.Name == className) ?? throw new Exception("no class " + className);
		if (type == typeof(SolriLio.SelreRexManager) || type == typeof(BelroZoEventListener)) throw new Exception(className + " takes the billing plugin's answers: only the store calls it");
		var order = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Tree)) order[t] = order.Count;
		return UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().Where(c => c.transform.lossyScale.x != 0).OrderBy(c => order[c.transform]).ToArray();
	}

	static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));

	// `Class` is the first of that list, `Class#n` the n-th.
	static Component Find(string target)
	{
		string[] parts = target.Split('#');
		Component[] live = Live(parts[0]);
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		return n >= 1 && n <= live.Length ? live[n - 1] : throw new Exception("no live " + target);
	}

	static void List(string className)
	{
		Component[] live = Live(className);
		for (int i = 0; i < live.Length; i++)
			Console.WriteLine(className + "#" + (i + 1) + ": " + string.Join(" | ", live[i].GetComponentsInChildren<UILabel>().Where(OnScreen).Select(l => l.text.Replace("\n", " / "))));
		if (live.Length == 0) Console.WriteLine("no live " + className);
	}

	// What a button's EventDelegate does (a public method), or UICamera's message; then the frames that follow run.
	static void Tap(string target, string[] args)
	{
		int dot = target.LastIndexOf('.');
		Component c = Find(target.Substring(0, dot));
		string name = target.Substring(dot + 1);
		BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | (NguiMessages.Contains(name) ? BindingFlags.NonPublic : 0);
		MethodInfo m = c.GetType().GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length) ?? throw new Exception("no method " + target);
		object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
		m.Invoke(c, values);
		Engine.Wait(1f);
		Console.WriteLine("tapped " + target);
	}

	// Typing into a UIInput: its value changes and its onChange runs.
	static void Type(string target, string text)
	{
		int dot = target.LastIndexOf('.');
		Component c = Find(target.Substring(0, dot));
		object field = c.GetType().GetField(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(c);
		if (!(field is UIInput input)) throw new Exception(target + " is no UIInput");
		input.value = text;
		Engine.Wait(0.5f);
		Console.WriteLine("typed into " + target + ": " + input.value);
	}

	// NGUI's drag: a press on the source, the pointer moving to the target's screen point (or by dx dy
	// pixels) over the frames that follow with OnDrag, the release there with OnPress false and OnDrop.
	static void Drag(string from, string[] to)
	{
		GameObject source = Find(from).gameObject;
		Component target = to.Length == 1 ? Find(to[0]) : null;
		Vector3 start = ScreenPoint(UICamera.currentCamera, source.transform);
		Vector3 end = target != null ? ScreenPoint(UICamera.currentCamera, target.transform) : start + new Vector3(float.Parse(to[0]), float.Parse(to[1]), 0);
		Input.mousePosition = start;
		source.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Engine.Step(1);
		for (int i = 1; i <= DragFrames; i++)
		{
			Vector3 last = Input.mousePosition;
			Input.mousePosition = Vector3.Lerp(start, end, (float)i / DragFrames);
			source.SendMessage("OnDrag", (Vector2)(Input.mousePosition - last), SendMessageOptions.DontRequireReceiver);
			Engine.Step(1);
		}
		source.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target?.gameObject.SendMessage("OnDrop", source, SendMessageOptions.DontRequireReceiver);
		Engine.Wait(1f);
		Console.WriteLine("dragged " + from + " to " + string.Join(" ", to));
	}

	static Vector3 ScreenPoint(Camera camera, Transform t)
	{
		Vector3 p = camera.WorldToScreenPoint(t.position);
		return new Vector3(p.x, p.y, 0f);
	}

	// The finger on the 3D field: one frame of mouse button 0 where the named object stands on the screen.
	static void Touch(string name)
	{
		Transform t = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(x => x.name == name) ?? throw new Exception("no live object " + name);
		Input.mousePosition = ScreenPoint(Camera.main, t);
		Input.mouseButtonsDown.Add(0);
		Engine.Wait(1f);
		Console.WriteLine("touched " + name);
	}

	// The phone's back key, for one frame.
	static void Back()
	{
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Wait(1f);
		Console.WriteLine("pressed back");
	}

	// A label is seen when it has text, is enabled and active, and is not in a closed popup.
	static bool OnScreen(UILabel l) => l.text.Length > 0 && l.enabled && l.gameObject.activeInHierarchy && l.transform.lossyScale.x != 0;

	static void Show()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (DialogBase d in UnityEngine.Object.FindObjectsOfType<DialogBase>().Where(d => d.gameObject.activeInHierarchy))
			Console.WriteLine("dialog: " + d.GetType().Name);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(OnScreen))
			Console.WriteLine("label " + l.name + ": " + l.text.Replace("\n", " / "));
	}
}
