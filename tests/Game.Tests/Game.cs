using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does: BootInit through its attribute, the Title scene, frames. Each
/// start gets a fresh data folder unless it is a second start of the same player.
/// </summary>
public static class Game
{
	static string dir;

	public static void Start(bool secondStart = false)
	{
		Engine.Reset();
		if (!secondStart || dir == null)
			dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Engine.Boot("Title");
		Engine.Wait(2f);
	}

	/// <summary>The live component of that class, the active one first (what a tap reaches).</summary>
	public static T Live<T>() where T : Component
	{
		T[] all = UnityEngine.Object.FindObjectsOfType<T>();
		return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.First();
	}

	/// <summary>A tap on a button: its handler, then the frames that follow.</summary>
	public static void Tap(Action handler, float seconds = 1f)
	{
		handler();
		Engine.Wait(seconds);
	}
}
