// Stand-in for the Unity engine's coroutines and yield instructions (UnityEngine): Coroutine, WaitForSeconds, AsyncOperation ...
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// A loading operation, done on the frame after it was asked for (a scene load: once the scene is made, at that frame's start).
	public class AsyncOperation : YieldInstruction
	{
		readonly int doneFrame = Time.frameCount + 1;
		internal Action onDone;
		bool finished;
		public bool isDone => finished || (onDone == null && Time.frameCount >= doneFrame);
		/// <summary>
		/// Progress stands at 0.9 from the moment the operation is made until it is done; in Unity
		/// it climbs from 0 as the load goes on.
		/// </summary>
		public float progress => isDone ? 1f : 0.9f;
		internal void Tick()
		{
			if (finished || Time.frameCount < doneFrame) return;
			finished = true;
			Engine.RemoveRef(Engine.sceneLoads, this);
			onDone();
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal float waitUntil;
		internal int lastFrame;
		internal bool done;
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.asset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, root = routine, method = method };
			co.stack.Push(routine);
			running.Add(co);
			Advance(co);
			return co;
		}

		/// Runs the coroutine until its next wait (a nested IEnumerator runs inside it).
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool moved = false;
				Engine.Guard(() => moved = top.MoveNext());
				if (co.done) break;
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waiting = y;
				co.lastFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
			running.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			switch (co.waiting)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= co.waitUntil && Time.frameCount > co.lastFrame;
				case Coroutine c: return !endOfFrame && (c.done || c.owner.destroyed);
				case AsyncOperation op: return !endOfFrame && op.isDone;
				default: return !endOfFrame && Time.frameCount > co.lastFrame;
			}
		}

		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; running.Remove(co); continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
		}

		static void End(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in running.ToArray())
				if (which(co)) { co.done = true; running.Remove(co); }
		}
		internal static void Stop(MonoBehaviour o, IEnumerator r) => End(c => c.owner == (object)o && c.root == r);
		internal static void Stop(MonoBehaviour o, Coroutine r) { if (r != null) End(c => c == r); }
		internal static void Stop(MonoBehaviour o, string m) => End(c => c.owner == (object)o && c.method == m);
		internal static void StopAll(MonoBehaviour o) => End(c => c.owner == (object)o);
		internal static void Clear() { foreach (Coroutine c in running) c.done = true; running.Clear(); }
	}
}
