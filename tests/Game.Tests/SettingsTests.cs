using System.Linq;
using UnityEngine;
using Xunit;

// Settings, the navigator's and tips' tables and the mini game, from the start.
public class SettingsTests
{
	static DialogSystemSetting OpenSettings()
	{
		Game.Tap(Game.Live<Scene_Home>().OnClickEtc);
		Game.Tap(Game.Live<Layout_Etc>().OnClickSetting);
		return Game.Live<DialogSystemSetting>();
	}

	[Fact]
	public void SettingsSetTheVolumesAndFrameRateAndAreKeptForTheNextStart()
	{
		Game.Start();
		Game.ToHome("Tester", seconds: 20f);
		DialogSystemSetting setting = OpenSettings();
		Assert.True(setting.gameObject.activeInHierarchy);
		setting.slider_bgm.value = 0.25f;
		setting.slider_se.value = 0.5f;
		Game.Tap(setting.OnClickPowerSavingOn);
		Game.Tap(setting.OnClickClose);
		// The first source is the BGM's, the others the SE channels'.
		AudioSource[] sources = Game.Live<AudioManager>().GetComponents<AudioSource>();
		Assert.Equal(0.25f, sources[0].volume);
		Assert.All(sources.Skip(1), s => Assert.Equal(0.5f, s.volume));
		Assert.Equal(30, Application.targetFrameRate);

		Game.Start(secondStart: true);
		Assert.Equal(30, Application.targetFrameRate);
		sources = Game.Live<AudioManager>().GetComponents<AudioSource>();
		Assert.All(sources.Skip(1), s => Assert.Equal(0.5f, s.volume));
		Game.Tap(Game.Live<Scene_Title>().OnClickStart, 20f);
		Game.LeaveTutorial();
		setting = OpenSettings();
		Assert.Equal(0.25f, setting.slider_bgm.value);
		Assert.Equal(0.5f, setting.slider_se.value);
		Game.Tap(setting.OnClickPowerSavingOff);
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void NavigatorAndTipsTakeTheirLinesFromTheirTables()
	{
		Game.Start();
		Scene_Title title = Game.Live<Scene_Title>();
		Game.Tap(title.OnClickStart);
		Game.Tap(title.OnClickTeamEnter);
		title.input_name.value = "Tester";
		// The loading screen after sign-up shows one of the tips.
		Game.Tap(title.OnClickRegister, 2f);
		string[] tips = DatabaseManager.Tips.cell_list[0].list_tips_data.Select(t => t.text).ToArray();
		Assert.Contains(Game.Live<ScreenManager>().label_tips.text, tips);
		Engine.Wait(20f);

		// A call from Home: a line of that scene for every team or the player's, the name filled in.
		Game.Tap(Game.Live<Scene_Home>().OnClickNavigator, 3f);
		DialogNavigator navigator = Game.Live<DialogNavigator>();
		var lines = DatabaseManager.Navigator.cell_list.SelectMany(l => l.list_data)
			.Where(d => d.scene == ExcelData_Navigator.SceneType.HomeCall && (d.team_id < 0 || d.team_id == PlayerManager.TeamCode))
			.Select(d => d.text.Replace("<player>", "Tester"));
		Assert.Contains(navigator.label_message.text, lines);
		Game.Tap(navigator.OnClickClose);
		Assert.False(navigator.gameObject.activeSelf);

		// A tutorial runs its scene's rows in id order up to the one marked is_end, then closes.
		bool closed = false;
		DialogManager.Instance.OpenNavigator(() => closed = true, ExcelData_Navigator.SceneType.TutorialHome);
		var steps = DatabaseManager.Navigator.cell_list.SelectMany(l => l.list_data)
			.Where(d => d.scene == ExcelData_Navigator.SceneType.TutorialHome).OrderBy(d => d.id).ToList();
		int last = steps.FindIndex(d => d.is_end);
		for (int i = 0; i <= last; i++)
		{
			Engine.Wait(3f);
			Assert.Equal(steps[i].text, navigator.label_message.text);
			Assert.False(closed);
			Game.Tap(navigator.OnClickClose, 0.1f);
		}
		Engine.Wait(1f);
		Assert.True(closed);
	}

	static ClearDialog PlayMiniGame(bool matchPairs)
	{
		Concentration[] before = Object.FindObjectsOfType<Concentration>();
		Game.Tap(Game.Live<Layout_Colosseum>().OnClickMenuMinigame, 8f);
		// The cards this game dealt (the prefab's card is left out).
		Concentration[] cards = Object.FindObjectsOfType<Concentration>().Where(c => c.pairId >= 0 && !before.Contains(c)).ToArray();
		Assert.Equal(12, cards.Length);
		var pairs = cards.GroupBy(c => c.pairId).ToArray();
		for (int i = 0; i < pairs.Length; i++)
		{
			if (matchPairs)
				foreach (Concentration c in pairs[i]) Game.Tap(c.OnClick, 0.5f);
			else
			{
				Game.Tap(pairs[i].First().OnClick, 0.5f);
				Game.Tap(pairs[(i + 1) % pairs.Length].First().OnClick, 0.5f);
			}
			Engine.Wait(1.5f);
		}
		Engine.Wait(8f);
		return Object.FindObjectsOfType<ClearDialog>().Single(d => d.name.EndsWith("(Clone)") && d.gameObject.activeInHierarchy);
	}

	[Fact]
	public void MiniGameEndsClearWithAllPairsFailedAfterThreeMissesAndOncePerDay()
	{
		Game.Start();
		Game.ToHome("Tester", seconds: 20f);
		Game.Tap(Game.Live<Scene_Home>().OnClickColosseum);
		ClearDialog result = PlayMiniGame(matchPairs: true);
		Assert.Equal("6/6", result.label_turn_num.text);
		Assert.True(result.obj_clear.activeSelf);
		Assert.False(result.obj_failed.activeSelf);
		Game.Tap(result.OnClickClose);
		Assert.DoesNotContain(Object.FindObjectsOfType<Concentration>(), c => c.gameObject.activeInHierarchy);

		// Once a day: the same day gets the message.
		Game.Tap(Game.Live<Layout_Colosseum>().OnClickMenuMinigame);
		Assert.Equal(StringTable.CATION_COLOSSEUM_MINIGAME, Game.Live<DialogCommonMessage>().label_message.text);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickPositive);

		// The next day (the saved day no longer matches): three wrong pairs end it as failed.
		SaveDataManager.MinigameDateTime = "";
		result = PlayMiniGame(matchPairs: false);
		Assert.Equal("0/6", result.label_turn_num.text);
		Assert.True(result.obj_failed.activeSelf);
		Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("MiniGame") || e.StackTrace.Contains("Concentration"));
	}
}
