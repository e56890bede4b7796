// Stand-in helper shared by the service stand-ins (NCMB, Prime31, ads, web view): the real SDKs answer
// from their own manager object on a later frame; this hidden object, kept across scene loads, does that.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StubServices
{
	internal class Later : MonoBehaviour
	{
		static Later runner;
		static readonly Queue<KeyValuePair<int, Action>> queue = new Queue<KeyValuePair<int, Action>>();
		static int frame;
		// Counts the runners made: a new one means the engine was reset, so cached state is stale.
		internal static int Epoch;

		// Runs the action on a later frame.
		internal static void Run(Action action)
		{
			Ensure();
			queue.Enqueue(new KeyValuePair<int, Action>(frame, action));
		}

		internal static void Ensure()
		{
			if (runner != null) return;
			queue.Clear();
			Epoch++;
			GameObject go = new GameObject("ServiceStandIns");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<Later>();
		}

		void Update()
		{
			// Only what was queued before this frame's LateUpdate mark: never the frame it was asked in.
			while (queue.Count > 0 && queue.Peek().Key < frame)
				queue.Dequeue().Value();
		}

		void LateUpdate()
		{
			frame++;
		}
	}
}
