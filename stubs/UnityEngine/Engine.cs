// Stand-in for the Unity engine's player loop and Time (UnityEngine): boot, frames, object life, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// The player loop. The host and the tests drive the game through it.
	public static class Engine
	{
		/// How many blank elements an unassigned array/List field of a prefab or scene object gets.
		public const int BlankArrayLength = 8;
		/// Exceptions thrown by messages, coroutines and invokes the engine ran (also logged, as Unity does).
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<Component> startQueue = new List<Component>();
		internal static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
		static float fixedTime;

		/// Loads the first scene, then runs every [RuntimeInitializeOnLoadMethod] method (as Unity does after the first scene loads).
		public static void Boot(string firstScene = "Title")
		{
			SceneManagement.SceneManager.LoadNow(firstScene, false);
			foreach (MethodInfo m in TypeFinder.GameTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)))
				Guard(() => m.Invoke(null, null));
		}

		/// Runs the given number of frames.
		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }

		/// Runs frames until the given game time (unscaled) has passed, at least one.
		public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / Time.step - 1e-4)));

		/// The player quits: OnApplicationQuit goes to every live script, as Unity sends it.
		public static void Quit() => ForEachLive("OnApplicationQuit");

		/// Destroys every object, forgets scheduled work, PlayerPrefs' cache, loaded resources, input, and resets Time and the logger.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); doomed.Clear(); startQueue.Clear(); sceneLoads.Clear(); Exceptions.Clear();
			Coroutines.Clear(); Invokes.Clear();
			PlayerPrefs.Forget();
			Resources.Forget();
			SceneManagement.SceneManager.Forget();
			Time.Reset();
			fixedTime = 0f;
			Input.EndFrame();
			Debug.logger.logEnabled = true;
		}

		static void Frame()
		{
			Time.Advance();
			foreach (AsyncOperation op in sceneLoads.ToArray()) op.Tick();
			RunStarts();
			for (; fixedTime + Time.fixedDeltaTime <= Time.time; fixedTime += Time.fixedDeltaTime) ForEachLive("FixedUpdate");
			ForEachLive("Update");
			Invokes.Run();
			Coroutines.Run(false);
			ForEachLive("LateUpdate");
			Coroutines.Run(true);
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].at <= Time.time) { Object o = doomed[i].obj; doomed.RemoveAt(i--); DestroyNow(o); }
			Input.EndFrame();
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				Component[] batch = startQueue.ToArray();
				startQueue.Clear();
				foreach (Component c in batch)
				{
					if (c.destroyed || c.started || !c.enabledState) continue;
					c.started = true;
					object r = Messages.Call(c, "Start", null, false, true);
					if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb) Guard(() => mb.StartCoroutine(e));
				}
			}
		}

		static void ForEachLive(string message)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c.started && c.enabledState && !c.destroyed && Messages.Has(c.GetType(), message))
						Messages.Call(c, message, null, false, true);
			}
		}

		internal static IEnumerable<GameObject> Live() => objects;
		/// Removes this very object (Unity's Equals makes all destroyed objects equal).
		internal static void RemoveRef<T>(List<T> list, T x) where T : class { int i = list.FindIndex(e => ReferenceEquals(e, x)); if (i >= 0) list.RemoveAt(i); }
		internal static void Register(GameObject g) => objects.Add(g);

		/// Runs the guarded call; an exception is logged and kept, as Unity's loop does.
		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
				Exceptions.Add(e);
				Debug.LogError(e.ToString());
			}
		}

		/// The component's object became active (or it was added to an active object / enabled).
		internal static void Activate(Component c)
		{
			if (c.destroyed || c.go.asset) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Messages.Call(c, "Awake", null, false, true);
				if (c.destroyed || !c.go.activeInHierarchy) return;
			}
			if (c is Behaviour b && b.enabled && !c.enabledState)
			{
				c.enabledState = true;
				Messages.Call(c, "OnEnable", null, false, true);
				if (!c.started) startQueue.Add(c);
			}
		}

		internal static void Deactivate(Component c)
		{
			if (c.enabledState)
			{
				c.enabledState = false;
				Messages.Call(c, "OnDisable", null, false, true);
			}
			if (c is MonoBehaviour m && (c.destroyed || !c.go.activeInHierarchy)) Coroutines.StopAll(m);
		}

		/// Runs a change to the tree or to an active flag, then sends the activation messages it caused.
		internal static void ChangeHierarchy(GameObject g, Action change)
		{
			if (g.asset) { change(); return; }
			GameObject[] tree = g.transform.SelfAndDescendants().Select(t => t.gameObject).ToArray();
			bool[] before = tree.Select(x => x.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Length; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray())
				{
					if (now && tree[i].activeInHierarchy) Activate(c);
					else if (!now) Deactivate(c);
				}
			}
		}

		/// A tree built as an asset joins the scene: registered, then Awake/OnEnable where active.
		internal static void Spawn(GameObject root)
		{
			GameObject[] tree = root.transform.SelfAndDescendants().Select(t => t.gameObject).ToArray();
			foreach (GameObject g in tree) { g.asset = false; Register(g); }
			foreach (GameObject g in tree)
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) Activate(c);
		}

		internal static void DestroyLater(Object o, float delay) => doomed.Add((o, Time.time + delay));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				GameObject[] tree = g.transform.SelfAndDescendants().Select(t => t.gameObject).ToArray();
				foreach (GameObject x in tree)
					foreach (Component c in x.components) if (c.enabledState) { c.enabledState = false; Messages.Call(c, "OnDisable", null, false, true); }
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray())
					{
						if (c is MonoBehaviour m) { Coroutines.StopAll(m); Invokes.Cancel(m, null); }
						if (c.awoken) Messages.Call(c, "OnDestroy", null, false, true);
						c.destroyed = true;
					}
				foreach (GameObject x in tree) { x.destroyed = true; RemoveRef(objects, x); }
				if (g.transform.parent is Transform p) RemoveRef(p.children, g.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				Deactivate(c);
				c.destroyed = true;
				if (c is MonoBehaviour m) { Coroutines.StopAll(m); Invokes.Cancel(m, null); }
				if (c.awoken) Messages.Call(c, "OnDestroy", null, false, true);
				RemoveRef(c.go.components, c);
			}
			else o.destroyed = true;
		}
	}

	/// Unity's script messages, found by name at any access level.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			if (cache.TryGetValue((type, name, withArg), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0));
			if (m == null && withArg) m = Find(type, name, false); // Unity calls a method without the parameter too
			return cache[(type, name, withArg)] = m;
		}

		internal static bool Has(Type type, string name) => Find(type, name, false) != null;

		/// Calls the method; returns its result. guarded: exceptions are logged (engine-run messages).
		internal static object Call(object target, string name, object arg, bool withArg, bool guarded)
		{
			MethodInfo m = Find(target.GetType(), name, withArg);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
			if (!guarded)
			{
				try { return m.Invoke(target, args); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			}
			object r = null;
			Engine.Guard(() => r = m.Invoke(target, args));
			return r;
		}

		internal static void Send(GameObject g, string name, object arg, bool withArg, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Find(c.GetType(), name, withArg) != null)
				{
					found = true;
					Call(c, name, arg, withArg, true);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	/// Invoke/InvokeRepeating schedules (game time).
	internal static class Invokes
	{
		class Entry { public MonoBehaviour owner; public string method; public float due, repeat; }
		static readonly List<Entry> list = new List<Entry>();

		internal static void Add(MonoBehaviour o, string m, float delay, float repeat) => list.Add(new Entry { owner = o, method = m, due = Time.time + delay, repeat = repeat });
		internal static void Cancel(MonoBehaviour o, string m) => list.RemoveAll(e => e.owner == (object)o && (m == null || e.method == m));
		internal static void Clear() => list.Clear();

		internal static void Run()
		{
			foreach (Entry e in list.ToArray())
			{
				if (e.due > Time.time || !list.Contains(e)) continue;
				if (e.repeat > 0) e.due += e.repeat; else list.Remove(e);
				if (!e.owner.destroyed) Messages.Call(e.owner, e.method, null, false, true);
			}
		}
	}

	public static class Time
	{
		internal const float step = 1f / 30f;
		public static float timeScale = 1f;
		public static float deltaTime => step * timeScale;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			realtimeSinceStartup += step;
		}
		internal static void Reset() { timeScale = 1f; time = realtimeSinceStartup = 0f; frameCount = 0; }
	}

	/// Finds classes by name in the loaded assemblies (the game's first).
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
		static Assembly[] game;

		internal static IEnumerable<Type> GameTypes() => GameAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } });

		/// Assemblies that build on this one (the game), loading those beside the program if needed.
		static Assembly[] GameAssemblies()
		{
			if (game != null) return game;
			string mine = typeof(Object).Assembly.GetName().Name;
			var result = new List<Assembly>();
			foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				try
				{
					AssemblyName n = AssemblyName.GetAssemblyName(dll);
					if (n.Name == mine || n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft") || n.Name.StartsWith("xunit")) continue;
					Assembly a = Assembly.Load(n);
					if (a.GetReferencedAssemblies().Any(r => r.Name == mine)) result.Add(a);
				}
				catch { }
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (!result.Contains(a) && a.GetReferencedAssemblies().Any(r => r.Name == mine)) result.Add(a);
			return game = result.ToArray();
		}

		internal static Type Find(string name)
		{
			if (cache.TryGetValue(name, out Type t)) return t;
			t = GameTypes().Concat(typeof(Object).Assembly.GetTypes()).FirstOrDefault(x => x.FullName == name)
				?? GameTypes().Concat(typeof(Object).Assembly.GetTypes()).FirstOrDefault(x => x.Name == name);
			return cache[name] = t;
		}
	}
}
