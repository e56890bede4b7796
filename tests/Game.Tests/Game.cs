using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does: BootInit through its attribute, the Title scene, frames. Each
/// phone has its own data folder; the backend stand-in's store is the server they share.
/// </summary>
public static class Game
{
	static string root;

	/// <summary>A new player on a new phone against a fresh server, or that player's next start.</summary>
	public static void Start(bool secondStart = false) => StartDevice("device", newServer: !secondStart);

	/// <summary>The named phone (a new one, or the same again) against the last start's server.</summary>
	public static void StartDevice(string name, bool newServer = false)
	{
		Engine.Reset();
		if (newServer || root == null)
			root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(root, name));
		Environment.SetEnvironmentVariable("NCMB_STORE_DIR", Path.Combine(root, "server"));
		Engine.Boot("Title");
		Engine.Wait(2f);
	}

	/// <summary>
	/// A new player on the title screen: start, a team other than notTeam (the arrow moves on from
	/// the one the title picked), the typed name, register, then the frames the sign-up and the Home
	/// scene's load take.
	/// </summary>
	public static void SignUp(string name, int notTeam = -1, float seconds = 10f)
	{
		Scene_Title title = Live<Scene_Title>();
		Tap(title.OnClickStart);
		while (notTeam >= 0 && title.label_team_name.text == StringTable.ARRAY_TITLE_TEAM_NAME[notTeam]) Tap(title.OnClickArrowRight);
		Tap(title.OnClickTeamEnter);
		title.input_name.value = name;
		Engine.Wait(0.5f);
		Tap(title.OnClickRegister, seconds);
	}

	/// <summary>A new player signed up, retired from the tutorial dungeon and at Home.</summary>
	public static void ToHome(string name, int notTeam = -1, float seconds = 10f)
	{
		SignUp(name, notTeam, seconds);
		LeaveTutorial();
	}

	/// <summary>Retires from the tutorial dungeon, where each start puts the player until it is cleared, to Home.</summary>
	public static void LeaveTutorial()
	{
		CloseNavigator();
		Tap(Live<Window_WeaponSet>().OnClick_Retire);
		Tap(Live<DialogCommonMessage>().OnClickPositive, 5f);
		CloseNavigator();
	}

	/// <summary>Reads the guide's lines away, as the player taps them.</summary>
	public static void CloseNavigator()
	{
		for (int i = 0; i < 20 && UnityEngine.Object.FindObjectsOfType<DialogNavigator>().Any(n => n.gameObject.activeInHierarchy); i++)
			Tap(Live<DialogNavigator>().OnClickClose);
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
