// The start: does the engine's part (boot, Title scene, frames) and takes the player's lines from
// standard input: tap <Class>.<Method> [args], type <Class>.<field> <text>, wait <seconds>, show, quit.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main()
	{
		Engine.Boot("Title");
		Engine.Wait(2f);
		foreach (Exception e in Engine.Exceptions) Console.WriteLine("exception: " + e);
		Engine.Exceptions.Clear();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
					case "quit": Engine.Quit(); return;
					case "wait": Engine.Wait(float.Parse(words[1])); Console.WriteLine("waited " + words[1] + " s"); break;
					case "show": Show(); break;
					case "tap": Tap(words[1], line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(2).ToArray()); break;
					case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
					default: Console.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
			// What the game's own code threw in those frames (the game may have switched Debug.Log off).
			foreach (Exception e in Engine.Exceptions) Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
			Engine.Exceptions.Clear();
		}
	}

	// The live, active component of the named class (the one a button on screen belongs to).
	static Component Find(string className)
	{
		System.Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
			?? throw new Exception("no class " + className);
		Component[] live = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().ToArray();
		return live.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? live.FirstOrDefault() ?? throw new Exception("no live " + className);
	}

	// What a button's EventDelegate does: calls the public method, then the frames that follow run.
	static void Tap(string target, string[] args)
	{
		string[] parts = target.Split('.');
		Component c = Find(parts[0]);
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == parts[1] && x.GetParameters().Length == args.Length) ?? throw new Exception("no method " + target);
		object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
		m.Invoke(c, values);
		Engine.Wait(1f);
		Console.WriteLine("tapped " + target);
	}

	// Typing into a UIInput: its value changes and its onChange runs.
	static void Type(string target, string text)
	{
		string[] parts = target.Split('.');
		Component c = Find(parts[0]);
		object field = c.GetType().GetField(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(c);
		if (!(field is UIInput input)) throw new Exception(target + " is no UIInput");
		input.value = text;
		Engine.Wait(0.5f);
		Console.WriteLine("typed into " + target + ": " + input.value);
	}

	static void Show()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (DialogBase d in UnityEngine.Object.FindObjectsOfType<DialogBase>().Where(d => d.gameObject.activeInHierarchy))
			Console.WriteLine("dialog: " + d.GetType().Name);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy && l.text.Length > 0))
			Console.WriteLine("label " + l.name + ": " + l.text.Replace("\n", " / "));
	}
}
