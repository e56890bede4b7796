using System.Linq;
using CommonLib;
using UnityEngine;
using Xunit;

public class QuestTests
{
	// Walks on and attacks with the centre button (a drop is picked up by the same tap) until
	// the given screen shows.
	static void PlayUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 40 && !done(); i++)
		{
			Game.CloseNavigator();
			if (!done()) Game.Tap(Game.Live<UiMainGame>().OnClickActionCenter, 3f);
		}
		Assert.True(done());
	}

	static UiMainGame Ui => Singleton<UiMainGame>.Instance;

	static bool ActiveLabel(string text) =>
		Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text.Contains(text));

	[Fact]
	public void FromTheStartTheTutorialClearsWithItsRewardsAndAQuestFromHomeSpendsStamina()
	{
		Game.Start();
		Game.SignUp("Hero");
		Assert.Equal(Scene_Home.Root.MainGame, Scene_Home.Instance.CurrentRoot);
		// The boss drops a chest: the tap that follows the kill opens it (through the camera's ray).
		DungeonMap map = MainGameManager.Instance.dungeon_map;
		map.enemyInfoList[map.enemyInfoList.Length - 1].dropItemID = 6001;
		int exp = PlayerManager.BaseStatus.exp, gold = SaveDataManager.Gold, potions = ItemManager.GetItemCntAtId(6001);

		PlayUntil(() => Ui.layout_clear.gameObject.activeSelf);
		Engine.Wait(8f);
		Assert.Empty(Engine.Exceptions);
		Assert.True(MainGameManager.CurrentExp > 0);
		Assert.Equal(exp + MainGameManager.CurrentExp, PlayerManager.BaseStatus.exp);
		Assert.Equal(gold + MainGameManager.CurrentGold, SaveDataManager.Gold);
		Assert.Contains(6001, MainGameManager.ListCurrentItem);
		Assert.Equal(potions + 1, ItemManager.GetItemCntAtId(6001));

		Game.Tap(Ui.layout_clear.OnClickClose, 6f);
		Assert.Equal(Scene_Home.Root.Home, Scene_Home.Instance.CurrentRoot);
		Game.CloseNavigator();

		// Home: quest, the first dungeon, its first area, going alone, start.
		int stamina = SaveDataManager.Stamina;
		Game.Tap(Scene_Home.Instance.OnClickQuest);
		Game.CloseNavigator();
		Game.Tap(Game.Live<Quest_Dungeon_Row>().OnClickSelf);
		Game.Tap(Game.Live<Quest_Area_Row>().OnClickSelf, 2f);
		Game.Tap(Object.FindObjectsOfType<Quest_Friend_Row>().Last(r => r.gameObject.activeInHierarchy).OnClickSelf);
		Game.Tap(Layout_Quest.Instance.OnClickQuestStart, 3f);
		Assert.Equal(stamina - DatabaseManager.DungeonArea.cell_list[0].list_dungeon_area_data[0].stamina, SaveDataManager.Stamina);
		Assert.Equal(Scene_Home.Root.MainGame, Scene_Home.Instance.CurrentRoot);
		Assert.Equal("Cave Mouth", MainGameManager.CurrentAreaName);
		Assert.Empty(Engine.Exceptions);

		// The map follows the area's data: a step a floor, the first enemy where the warning leaves
		// room, then the warning and the area's last enemy as the boss.
		var area = DatabaseManager.DungeonArea.cell_list[0].list_dungeon_area_data[0];
		map = MainGameManager.Instance.dungeon_map;
		Assert.Equal(new[] { DungeonMap.EventType.ENEMY, DungeonMap.EventType.WARNING, DungeonMap.EventType.BOSS }, map.eventList);
		Assert.Contains(map.enemyInfoList[0].enemyId, area.list_enemy.Take(area.list_enemy.Count - 1).Select(e => e.id));
		Assert.Equal(area.list_enemy.Last().id, map.enemyInfoList[2].enemyId);
	}

	[Fact]
	public void ShortOfStaminaAHundredOrbsRefillItToFull()
	{
		Game.Start();
		Game.ToHome("Hero");
		SaveDataManager.Stamina = 1;
		SaveDataManager.Orb = 100;
		Game.Tap(Scene_Home.Instance.OnClickQuest);
		Game.CloseNavigator();
		Game.Tap(Game.Live<Quest_Dungeon_Row>().OnClickSelf);
		Game.Tap(Game.Live<Quest_Area_Row>().OnClickSelf);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickPositive, 3f);
		Assert.Equal(0, SaveDataManager.Orb);
		Assert.Equal(PlayerManager.Instance.CalcCurrentStamina(), SaveDataManager.Stamina);
		Assert.Empty(Engine.Exceptions);
	}

	// Register, then the tutorial's first step: its enemy (or the given one) to fight.
	internal static void ToFirstBattle(int enemyId = 0)
	{
		Game.Start();
		Game.SignUp("Hero");
		Game.CloseNavigator();
		if (enemyId != 0) MainGameManager.Instance.dungeon_map.enemyInfoList[0].enemyId = enemyId;
		Game.Tap(Ui.OnClickActionCenter, 3f);
		Game.CloseNavigator();
		Assert.True(MainGameManager.IsBattleState);
	}

	// What BattleCalc may give: the base, plus a roll in [lo, hi), maybe a critical of the factor.
	static int[] Rolls(int dmg, int lo, int hi, float crit) =>
		Enumerable.Range(lo, System.Math.Max(1, hi - lo)).SelectMany(r => new[] { dmg + r, (int)(crit * (dmg + r)) }).ToArray();

	[Fact]
	public void ABattleTurnsDamageBothWaysFollowsBattleCalc()
	{
		ToFirstBattle();
		BattleEnemyData enemy = EnemyManager.Data;
		Status_Player player = new Status_Player();	// atk, def, mat, mdf 100

		// The enemy hits: its atk less three quarters of the defence, plus atk/64..atk/32.
		int hit = enemy.atk + enemy.offset_atk - Mathf.FloorToInt(player.def * 0.75f);
		for (int i = 0; i < 20; i++)
			Assert.Contains(BattleCalc.DamagePlayer(player, enemy), Rolls(hit, enemy.atk / 64, enemy.atk / 32, 1f));
		// Under the floor a boss still deals 15..22.
		player.def = 400;
		enemy.isBoss = true;
		for (int i = 0; i < 20; i++)
			Assert.InRange(BattleCalc.DamagePlayer(player, enemy), 15, 22);
		enemy.isBoss = false;

		// The player's wand: mat less half the magic defence, times the cursor's centring, plus
		// atk/32..atk/16; it spends MP, and without the MP it does a tenth and spends none.
		Item._Data wand = new Item._Data { item_id = 6, level = 1 };
		float centre = Ui.target_cursor.Cursor_Center;
		int spell = player.mat - Mathf.FloorToInt((enemy.mdf + enemy.offset_mdf) * 0.5f);
		PlayerManager.Instance.SetMpCurrent(50);
		Assert.Contains(BattleCalc.DamageEnemy(player, enemy, wand), Rolls((int)(centre * spell), enemy.atk / 32, enemy.atk / 16, 1.5f));
		Assert.True(PlayerManager.MpCurrent < 50);
		PlayerManager.Instance.SetMpCurrent(5);
		Assert.Contains(BattleCalc.DamageEnemy(player, enemy, wand), Rolls((int)(centre * (spell / 10)), enemy.atk / 32, enemy.atk / 16, 1.5f));
		Assert.Equal(5, PlayerManager.MpCurrent);

		// The wand one level under its cap (past nine tenths of it) does twice the spell.
		wand.level = wand.GetLevelCap(false) - 1;
		PlayerManager.Instance.SetMpCurrent(50);
		Assert.Contains(BattleCalc.DamageEnemy(player, enemy, wand), Rolls((int)(centre * (int)(spell * 2f)), enemy.atk / 32, enemy.atk / 16, 1.5f));
		// A fire sword on a water enemy: six tenths of atk less half the defence.
		Item._Data sword = new Item._Data { item_id = 100, level = 1 };
		enemy.element = ExcelData_Enemy.Element.WATER;
		int cut = player.atk - Mathf.FloorToInt((enemy.def + enemy.offset_def) * 0.5f);
		Assert.Contains(BattleCalc.DamageEnemy(player, enemy, sword), Rolls((int)(centre * (int)(cut * 0.6f)), enemy.atk / 32, enemy.atk / 16, 1.5f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHydrasHeadsBreakOneShareOfItsHealthAtATime()
	{
		ToFirstBattle(110);
		EnemyManager hydra = EnemyManager.Instance;
		Assert.Equal(2, EnemyManager.Data.partsCnt);

		// Health is three shares, one a head. Just under half left: one head breaks, and the next
		// check at the same health breaks none.
		hydra.SetDamage(hydra.Hp_Max - (hydra.Hp_Max / 2 - 1));
		Engine.Wait(1f);
		hydra.PartsDeadCheck();
		Engine.Wait(2f);
		hydra.PartsDeadCheck();
		Assert.Single(EnemyManager.Data.parts_is_dead, true);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDeathblowFiresOnAFullGaugeAndSpendsIt()
	{
		ToFirstBattle();
		// The skill button does nothing until the weapon's gauge is full.
		Game.Tap(Ui.OnClickSkill);
		Assert.False(UiMainGame.IsSkillSelect);
		PlayerManager.Instance.AddWeaponSpMax();
		Game.Tap(Ui.OnClickSkill);
		Assert.True(UiMainGame.IsSkillSelect);

		string skill = ItemManager.GetItemData(PlayerManager.CurrentWeaponGuid).ItemData.skill_name;
		Game.Tap(Ui.OnClickActionCenter, 4f);
		Assert.True(ActiveLabel("Heroは" + skill + "を放った！"));
		Assert.Equal(0, PlayerManager.Instance.GetWeaponSp(Window_WeaponSet.SelectWeaponIdx));
		Assert.False(UiMainGame.IsSkillSelect);
		Assert.Equal(0, EnemyManager.Instance.Hp_Current);
		Assert.Empty(Engine.Exceptions);
	}
}
