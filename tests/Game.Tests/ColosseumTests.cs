using System;
using System.Linq;
using CommonLib;
using UnityEngine;
using Xunit;

public class ColosseumTests
{
	/// <summary>A new player (in a team other than notTeam), signed up and taken to the colosseum.</summary>
	internal static void Register(string name, int notTeam = -1)
	{
		Game.ToHome(name, notTeam, 20f);
		Game.Tap(Game.Live<Scene_Home>().OnClickColosseum);
	}


	/// <summary>The start's finger drags the tray's piece onto the board's cell (both counted from 0).</summary>
	static void Drag(int piece, int cell) => Program.Do("drag ColosseumDragPiece#" + (piece + 1) + " ColosseumSelectGlid#" + (cell + 1));

	static ColosseumSetting OpenSetting()
	{
		Game.Tap(Game.Live<Layout_Colosseum>().OnClickSetting, 2f);
		return Singleton<ColosseumBase>.Instance.Setting;
	}

	/// <summary>The tray's first pieces (sword, sword, axe, axe, spear ...) dragged onto those cells, then decided.</summary>
	internal static void SetPieces(params int[] cells)
	{
		ColosseumSetting setting = OpenSetting();
		for (int i = 0; i < cells.Length; i++) Drag(i, cells[i]);
		Game.Tap(setting.OnClickDecide, 3f);
	}

	static void WaitFor(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) Engine.Wait(0.1f);
	}

	[Fact]
	public void AMatchAgainstAnotherPlayerRunsToItsResultAndPaysTheReward()
	{
		Game.Start();
		Register("Rival");
		SetPieces(0, 2, 4, 6, 8);
		int rival = PlayerManager.TeamCode;
		Game.StartDevice("other");
		// Rivals are found in the other teams.
		Register("Alice", rival);
		SetPieces(1, 3, 4, 5, 7);

		// The opponent list comes from the backend: the other player, with the pieces saved there.
		Game.Tap(Game.Live<Layout_Colosseum>().OnClickMenuBattle, 3f);
		Opponent_List_Row row = Game.Live<Opponent_List_Row>();
		Assert.Equal("Rival", row.label_name.text);
		int gold = SaveDataManager.Gold, stamina = SaveDataManager.ColosseumStamina;
		Game.Tap(row.OnClickVersus, 10f);
		Assert.Equal(stamina - 1, SaveDataManager.ColosseumStamina);
		Game.Tap(Game.Live<Layout_LoadingAd>().OnClickStart);

		ColosseumBattle battle = Singleton<ColosseumBase>.Instance.Battle;
		Assert.Equal("1,0,1,0,3,0,3,0,2", PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_DATA));
		WaitFor(() => Singleton<ColosseumBase>.Instance.colosseumResult != ColosseumBase.Result.None, 90f);
		bool win = Singleton<ColosseumBase>.Instance.colosseumResult == ColosseumBase.Result.Win;
		Assert.Equal(win, battle.UI.My.Hp.value >= battle.UI.Rival.Hp.value);
		Engine.Wait(6f);
		int reward = win ? 1000 + PlayerManager.BaseStatus.level * 50 : 200;
		Assert.Equal(reward + "獲得！", Game.Live<ColosseumResult>().GetComponentsInChildren<UILabel>(true).First(l => l.name == "RewardLabel").text);

		// Returning reports the result to the backend, then the reward reaches the player.
		Game.Tap(battle.Result.OnClickReturn, 3f);
		Assert.Equal(gold + reward, SaveDataManager.Gold);
		Assert.Equal(win ? 1 : 0, SaveDataManager.ColosseumWinCnt);
		Assert.Equal(Scene_Home.Root.Home, Game.Live<Scene_Home>().CurrentRoot);
		Assert.Empty(Engine.Exceptions);

		// Her own battle is no news to her; the rival, on his next start, sees it as one defended while away.
		Game.Tap(Game.Live<Scene_Home>().CheckOutTimeEvent);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<DialogColosseumResult>(), d => d.gameObject.activeInHierarchy);
		Game.StartDevice("device");
		Game.Tap(Game.Live<Scene_Title>().OnClickStart, 10f);
		Game.CloseNavigator();
		Game.Tap(Game.Live<Scene_Home>().CheckOutTimeEvent);
		Assert.Equal(StringTable.DIALOG_COLOSSEUM_MESSAGE.Replace("<battle_num>", "1"), Game.Live<DialogColosseumResult>().label_message.text);
	}

	[Fact]
	public void FivePiecesMustBePlacedBeforeTheBoardIsSaved()
	{
		Game.Start();
		Register("Placer");
		ColosseumSetting setting = OpenSetting();
		ColosseumPieceSelect select = setting.PieceSelect;

		// Four placed: deciding is refused and nothing is saved.
		for (int i = 0; i < 4; i++) Drag(i, i);
		Assert.Equal(1, select.SetNum);
		Game.Tap(setting.OnClickDecide);
		Assert.True(Game.Live<DialogManager>().IsShowDialog());
		Assert.Equal(0, PlayerPrefs.GetInt(ColosseumSetting.DEFINE_FIRST_SET));

		// A piece dropped on an occupied cell swaps with it: the count stays, the other piece moves.
		Drag(2, 0);
		Assert.Equal(ColosseumBase.Weapon.Axe, setting.Layout[0]);
		Assert.Equal(ColosseumBase.Weapon.Sword, setting.Layout[2]);
		Assert.Equal(1, select.SetNum);

		// The fifth fills the board; a sixth tray piece can't be picked up.
		Drag(4, 8);
		Drag(5, 7);
		Assert.Equal(0, select.SetNum);
		Assert.Null(select.DragPieceList[5].NowGlid);
		Assert.Equal(ColosseumBase.Weapon.Hand, setting.Layout[7]);

		Game.Tap(setting.OnClickDecide, 3f);
		Assert.Equal(1, PlayerPrefs.GetInt(ColosseumSetting.DEFINE_FIRST_SET));
		Assert.Equal("3,1,1,3,0,0,0,0,2", SaveDataManager.ColosseumData);
	}

	[Fact]
	public void ARoundHurtsByTheWeaponTriangleAndAShieldBlocks()
	{
		Game.Start();
		Register("Fighter");
		// My board: sword, then shield; the rival's (as a row tap stores it): axe, then sword; equal power.
		SaveDataManager.ColosseumData = "1,4,0,0,0,0,0,0,0";
		PlayerPrefs.SetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_DATA, "3,1,0,0,0,0,0,0,0");
		PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_POWER, Singleton<PlayerManager>.Instance.GetTotalPower());
		PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM, 2);
		Scene_Home.SetRoot(Scene_Home.Root.Colosseum);
		Singleton<ColosseumManager>.Instance.OpenBattle();
		ColosseumBattle battle = Singleton<ColosseumBase>.Instance.Battle;

		// Round 1: sword beats axe (double, 40), axe is weak to sword (half, 10).
		WaitFor(() => battle.round == 1, 20f);
		Assert.Equal(90f, battle.MyData.hp, 2);
		Assert.Equal(60f, battle.RivalData.hp, 2);
		// Round 2: my shield deals nothing and blocks the sword.
		WaitFor(() => battle.round == 2, 20f);
		Assert.Equal(90f, battle.MyData.hp, 2);
		Assert.Equal(60f, battle.RivalData.hp, 2);
		Assert.Empty(Engine.Exceptions);
	}
}
