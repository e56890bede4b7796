using System.Linq;
using CommonLib;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	static UiMainGame Ui => Singleton<UiMainGame>.Instance;

	static bool ActiveLabel(string text) =>
		Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text.Contains(text));

	// The item button, the item's row in the item tab, its use button.
	static void UseItem(int item_id)
	{
		string guid = ItemManager.GetArrayItemAtConsume().First(i => i.item_id == item_id).guid;
		Game.Tap(Game.Live<Window_WeaponSet>().OnClick_Item);
		Game.Tap(Object.FindObjectsOfType<Inventory_Item_Row>().First(r => r.gameObject.activeInHierarchy && r.CurrentGuid == guid).OnClick);
		Game.Tap(Game.Live<Item_Detail>().OnClickUse, 0.1f);
	}

	[Fact]
	public void InBattleAnItemRestoresItsShareAndIsUsedUpAndOnlyANormalEnemyCanBeEscaped()
	{
		QuestTests.ToFirstBattle();

		// A potion gives back 30% of the maximum HP, and is gone; the enemy then takes its turn.
		int max = PlayerManager.EquipStatus.hp, potions = ItemManager.GetItemCntAtId(6000);
		PlayerManager.Instance.SetDamage(max / 2);
		UseItem(6000);
		Assert.Equal(max - max / 2 + (int)(max * 0.3f), PlayerManager.HpCurrent);
		Assert.Equal(potions - 1, ItemManager.GetItemCntAtId(6000));
		Engine.Wait(4f);

		// An antidote cures poison (the ailment its data names), and is gone.
		ItemManager.Add(6030);
		PlayerManager.Instance.AddStatusAilment(BattleManager.StatusAilment.Poison);
		UseItem(6030);
		Assert.False(PlayerManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Poison));
		Assert.Equal(0, ItemManager.GetItemCntAtId(6030));
		Engine.Wait(4f);

		// A boss can't be escaped; a normal enemy can (a failed try gives the enemy its turn).
		EnemyManager.Data.isBoss = true;
		Game.Tap(Game.Live<Window_WeaponSet>().OnClick_Escape);
		Assert.True(ActiveLabel(StringTable.BATTLE_ESCAPE_NOT));
		Assert.True(MainGameManager.IsBattleState);
		EnemyManager.Data.isBoss = false;
		for (int i = 0; i < 10 && MainGameManager.IsBattleState; i++)
			Game.Tap(Game.Live<Window_WeaponSet>().OnClick_Escape, 4f);
		Assert.False(MainGameManager.IsBattleState);
		Assert.Equal(0, MainGameManager.CurrentExp);
		Assert.Empty(Engine.Exceptions);
	}

	// A new player retires from the tutorial, then from Home goes alone into the event area
	// Hidden Hollow (a search: a T junction, the treasure at the end); no enemies on the way.
	static DungeonMap ToHiddenHollow()
	{
		Game.Start();
		Game.ToHome("Hero");
		Game.Tap(Scene_Home.Instance.OnClickQuest);
		Game.CloseNavigator();
		Game.Tap(Layout_Quest.Instance.OnClickDungeonTypeSwitch);
		Game.Tap(Object.FindObjectsOfType<Quest_Dungeon_Row>().First(r => r.gameObject.activeInHierarchy && r.label_dungeon.text == "Hidden Hollow").OnClickSelf);
		Game.Tap(Game.Live<Quest_Area_Row>().OnClickSelf, 2f);
		Game.Tap(Object.FindObjectsOfType<Quest_Friend_Row>().Last(r => r.gameObject.activeInHierarchy).OnClickSelf);
		Game.Tap(Layout_Quest.Instance.OnClickQuestStart);
		// The loading screen's start button works once the load is done.
		Layout_LoadingAd loading = Singleton<Layout_LoadingAd>.Instance;
		for (int i = 0; i < 20 && !loading.col_button.enabled; i++) Engine.Wait(0.5f);
		Game.Tap(loading.OnClickStart, 4f);
		Assert.Equal("Hidden Hollow", MainGameManager.CurrentAreaName);
		DungeonMap map = MainGameManager.Instance.dungeon_map;
		for (int i = 0; i < map.eventList.Length; i++)
			if (map.eventList[i] == DungeonMap.EventType.ENEMY) map.eventList[i] = DungeonMap.EventType.NONE;
		return map;
	}

	// Walks on, at the T junction turns the right way or the wrong one, then taps the chest.
	static void Walk(DungeonMap map, bool rightWay)
	{
		for (int i = 0; i < 12 && !Ui.layout_clear.gameObject.activeSelf; i++)
		{
			int step = MainGameManager.DungeonStepNum;
			if (!Ui.root_move_left.activeSelf)
				Game.Tap(Ui.OnClickActionCenter, 3f);
			else if ((map.eventList[step] == DungeonMap.EventType.MAP_T_RIGHT) == rightWay)
				Game.Tap(Ui.OnClickActionRight, 3f);
			else
				Game.Tap(Ui.OnClickActionLeft, 3f);
		}
		Engine.Wait(3f);
		Assert.True(Ui.layout_clear.gameObject.activeSelf);
	}

	[Fact]
	public void OnASearchAWrongTurnEndsAtAChestAndTheRightOneAtTheTreasure()
	{
		// The wrong way: an empty step, then a chest with one item; the area isn't cleared.
		DungeonMap map = ToHiddenHollow();
		Walk(map, rightWay: false);
		Assert.Equal(DungeonMap.EventType.TREASURE_FALSE, map.eventList[MainGameManager.DungeonStepNum]);
		Assert.Equal(DungeonMap.EventType.NONE, map.eventList[MainGameManager.DungeonStepNum - 1]);
		Assert.Single(MainGameManager.ListCurrentItem);
		Assert.Equal(0, MainGameManager.CurrentGold);
		Assert.Equal(0, SaveDataManager.Instance.GetCurrentAreaIdx("Hidden Hollow"));
		Assert.Empty(Engine.Exceptions);

		// The right way: the treasure at the end, ten times the boss's gold; the area is cleared.
		map = ToHiddenHollow();
		Walk(map, rightWay: true);
		Assert.Equal(map.eventList.Length - 1, MainGameManager.DungeonStepNum);
		var area = DatabaseManager.DungeonAreaEvent.cell_list.First(c => c.list_name == "Hidden Hollow").list_dungeon_area_data[0];
		BattleEnemyData boss = new BattleEnemyData();
		boss.Set(DatabaseManager.Enemy.GetEnemyDataAtId(area.list_enemy.Last().id));
		boss.CalcStatus(area.list_enemy.Last().lv);
		Assert.Equal(boss.jewel * 10, MainGameManager.CurrentGold);
		Assert.Empty(MainGameManager.ListCurrentItem);
		Assert.Equal(1, SaveDataManager.Instance.GetCurrentAreaIdx("Hidden Hollow"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFingerOnAFloorCrystalBreaksItForItsOre()
	{
		DungeonMap map = ToHiddenHollow();
		// A crystal on the floor ahead, as the map lays one out for an item step.
		GameObject crystal = Object.Instantiate(Resources.Load<GameObject>("Dungeon/FieldObject/crystal"), MainGameManager.RootDynamic.transform);
		crystal.name = "crystal";
		crystal.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 10f;
		Program.Do("touch crystal");
		Assert.Contains(MainGameManager.ListCurrentItem, id => id >= 7000 && id < 7020 && (id - 7000) % 5 == map.ElementIdx);
		Assert.True(crystal == null);
		Assert.Empty(Engine.Exceptions);
	}
}
