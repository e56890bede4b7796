/*
 * Drives the item screens from Home: sorting, selling, strengthening, monster enchant, equipping,
 * the item detail and stat allocation. Rows are picked among active Inventory_Item_Row objects
 * inside a given screen's subtree, and results are checked in ItemManager, PlayerManager and
 * SaveDataManager as well as on screen. Some steps go through Program.Do, which takes input as a
 * text command.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// A new game and a new player named Tester, signed up and at Home.
	/// </summary>
	static void ToHome()
	{
		Game.Start();
		Game.ToHome("Tester");
	}

	/// <summary>
	/// Walks up the parent chain from t; true if root is t itself or any ancestor.
	/// </summary>
	static bool Under(Transform t, Transform root)
	{
		for (; t != null; t = t.parent) if (t == root) return true;
		return false;
	}

	// The shown row (or slot) under that screen that matches.
	static Inventory_Item_Row Row(Component under, Func<Inventory_Item_Row, bool> match) =>
		UnityEngine.Object.FindObjectsOfType<Inventory_Item_Row>().First(r => r.gameObject.activeInHierarchy && match(r) && Under(r.transform, under.transform));

	/// <summary>
	/// Matches the row showing the item with that guid.
	/// </summary>
	static Inventory_Item_Row Row(Component under, string guid) => Row(under, r => r.CurrentGuid == guid);

	/// <summary>
	/// The stat at the item's current level, the figure that sorting and equipment totals are
	/// compared against.
	/// </summary>
	static int Stat(string guid, Item.CalcState s) => ItemManager.GetItemData(guid).GetLevelCalcValue(s);

	[Fact]
	public void TheChosenSortOrdersTheListAndIsKept()
	{
		ToHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickItem);
		Game.Tap(Game.Live<Layout_Item>().OnClickSaleEquip);
		Game.Tap(Window_Item.Instance.OnClickSortSetting);
		DialogSortSetting dialog = Game.Live<DialogSortSetting>();
		Game.Tap(dialog.array_button[(int)SystemSettingManager.Sort.Spd].OnClick);
		Game.Tap(dialog.OnClickEnter);
		// Only active rows under the item window whose guid ItemManager still knows are read.
		int[] spd = UnityEngine.Object.FindObjectsOfType<Inventory_Item_Row>()
			.Where(r => r.gameObject.activeInHierarchy && Under(r.transform, Window_Item.Instance.transform) && ItemManager.CheckGuid(r.CurrentGuid))
			.Select(r => Stat(r.CurrentGuid, Item.CalcState.SPD)).ToArray();
		Assert.Equal(spd.OrderByDescending(v => v), spd);
		// Differing values guard against a list that is in order only because all speeds are
		// equal.
		Assert.NotEqual(spd.Min(), spd.Max());

		Game.Start(secondStart: true);
		// After a restart on the same data folder the chosen sort is read back.
		Assert.Equal(SystemSettingManager.Sort.Spd, SystemSettingManager.SortSetting);
	}

	[Fact]
	public void SellingTheChosenItemsGivesTheirPrice()
	{
		ToHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickItem);
		Layout_Item layout = Game.Live<Layout_Item>();
		Window_Item window = Window_Item.Instance;
		Game.Tap(layout.OnClickSaleEquip);

		// An equipped item can't be chosen for sale.
		Game.Tap(Row(window, PlayerManager.ArrayEquip[0]).OnClick);
		// Tapping the equipped weapon's row leaves the count of chosen items at zero.
		Assert.Equal(0, window.GetFocusItemCnt());

		Game.Tap(window.OnClickItemTab);
		string potion = ItemManager.GetAllItemData().First(d => d.item_id == 6000).guid;
		Game.Tap(Row(window, potion).OnClick);
		Game.Tap(layout.OnClickEnter);
		Game.Tap(Game.Live<DialogSaleCation>().OnClickSale);

		// The expected gold is the potion's sell price alone, which holds for a player who started
		// with no gold.
		Assert.Equal(DatabaseManager.Item.GetItemDataAtId(6000).price_sell, SaveDataManager.Gold);
		Assert.False(ItemManager.CheckGuid(potion));
		// Only exceptions whose stack trace mentions "Item" fail the test.
		Assert.DoesNotContain(Engine.Exceptions, e => e.StackTrace.Contains("Item"));
	}

	[Fact]
	public void StrengtheningUsesUpTheMaterialsAndRaisesTheLevel()
	{
		ToHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickItem);
		Layout_Item layout = Game.Live<Layout_Item>();
		Window_Item window = Window_Item.Instance;
		Layout_Select select = Layout_Select.Instance;
		string weapon = PlayerManager.ArrayEquip[0];
		// Add returns each new item's guid, used to find its row and to check it is used up.
		string ore1 = ItemManager.Add(7000), ore2 = ItemManager.Add(7001);
		Game.Tap(layout.OnClickStrength);
		Game.Tap(Row(select, r => r.is_strength).OnClick);
		Game.Tap(Row(window, weapon).OnClick);

		// No material: refused.
		Game.Tap(layout.OnClickStrengthEnter);
		Assert.Equal(StringTable.STRENGTH_START_CATION, Game.Live<DialogCommonMessage>().label_message.text);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickClose);

		Game.Tap(Row(select, r => r.is_material).OnClick);
		Game.Tap(Row(window, ore1).OnClick);
		Game.Tap(Row(window, ore2).OnClick);
		Game.Tap(layout.OnClickEnter);

		// Materials set but too little gold for the cost: refused, nothing used.
		Game.Tap(layout.OnClickStrengthEnter);
		Assert.Equal(StringTable.SHORTAGE_JW, Game.Live<DialogCommonMessage>().label_message.text);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickClose);
		// The refused attempt must leave the materials in the inventory.
		Assert.True(ItemManager.CheckGuid(ore1));

		// Level 1, two materials, normal rarity: 1 x 1.1 x 60 x 2.
		SaveDataManager.Gold = 1000;
		Game.Tap(layout.OnClickStrengthEnter, 5f);
		// 132 taken from 1000 leaves 868.
		Assert.Equal(1000 - 132, SaveDataManager.Gold);
		Assert.False(ItemManager.CheckGuid(ore1) || ItemManager.CheckGuid(ore2));
		Assert.True(ItemManager.GetItemData(weapon).level > 1);
	}

	[Fact]
	public void AfterAMonsterEnchantATapOpensTheItemDetail()
	{
		ToHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickItem);
		Layout_Item layout = Game.Live<Layout_Item>();
		Window_Item window = Window_Item.Instance;
		Layout_Select select = Layout_Select.Instance;
		// The enchant material 9003 is added and enough gold is set so the cost cannot refuse the
		// enchant.
		string weapon = PlayerManager.ArrayEquip[0], sphere = ItemManager.Add(9003);
		SaveDataManager.Gold = 10000;
		Game.Tap(layout.OnClickMonsterEnchant);
		Game.Tap(Row(select, r => r.is_strength).OnClick);
		Game.Tap(Row(window, weapon).OnClick);
		Game.Tap(Row(select, r => r.is_monster_material).OnClick);
		Game.Tap(Row(window, sphere).OnClick);
		Game.Tap(layout.OnClickMonsterEnchantEnter, 5f);
		// The weapon's enchant_id becomes the material's item id.
		Assert.Equal(9003, ItemManager.GetItemData(weapon).enchant_id);

		Game.Tap(Game.Live<Scene_Home>().OnClickBackButton);
		Game.Tap(layout.OnClickItemInventory);
		Game.Tap(window.OnClickItemTab);
		// After the enchant flow, tapping a potion row must still open its detail: the window
		// stays active and the item panel fully visible.
		Game.Tap(Row(window, ItemManager.GetAllItemData().First(d => d.item_id == 6000).guid).OnClick);
		Assert.True(window.gameObject.activeInHierarchy);
		Assert.Equal(1f, ItemManager.Instance.root_panel.alpha);
	}

	[Fact]
	public void EquippingAndSwitchingWeaponsChangeTheStatus()
	{
		ToHome();
		// A new shield 1100 is added; old keeps the guid in the shield slot before the change.
		string shield = ItemManager.Add(1100), old = PlayerManager.ArrayEquip[(int)PlayerManager.EquipType.Shield];
		int def = PlayerManager.EquipStatus.def, atk = PlayerManager.EquipStatus.atk;
		Game.Tap(Game.Live<Window_PlayerStatus>().OnClickEquip);
		Window_Equip equip = Window_Equip.Instance;
		Game.Tap(equip.OnClickShieldTab);

		// The start's finger drags the shield from the list onto the fourth frame, the shield's.
		Program.Do("drag Inventory_Item_Row#" + (Array.IndexOf(equip.GetComponentsInChildren<Inventory_Item_Row>(), Row(equip, shield)) + 1) + " Inventory_Item_Row#4");

		// The drag command counts rows from 1, hence the +1 on the array index; after the drop the
		// shield slot holds the new guid.
		Assert.Equal(shield, PlayerManager.ArrayEquip[(int)PlayerManager.EquipType.Shield]);
		// Defense moves by the difference between the shields: the old one's DEF removed, the new
		// one's added.
		Assert.Equal(def - Stat(old, Item.CalcState.DEF) + Stat(shield, Item.CalcState.DEF), PlayerManager.EquipStatus.def);
		Game.Tap(equip.OnClickClose);

		// Only the chosen weapon of the three counts.
		Game.Tap(Window_WeaponSet.Instance.OnClick_Weapon_Slot_2);
		// The second slot button selects index 1.
		Assert.Equal(1, Window_WeaponSet.SelectWeaponIdx);
		// Attack loses weapon 0's ATK and gains weapon 1's, since only the selected weapon counts.
		Assert.Equal(atk - Stat(PlayerManager.ArrayEquip[0], Item.CalcState.ATK) + Stat(PlayerManager.ArrayEquip[1], Item.CalcState.ATK), PlayerManager.EquipStatus.atk);
	}

	[Fact]
	public void TheChosenRowOpensItsItemsDetailAndTheBackKeyClosesIt()
	{
		ToHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickItem);
		Game.CloseNavigator();
		Program.Do("tap Layout_Item.OnClickItemInventory");
		// Index 1 here is the row named "#2" in the command, which counts from 1.
		string second = Window_Item.Instance.GetComponentsInChildren<Inventory_Item_Row>()[1].CurrentGuid;
		Item_Detail detail = UnityEngine.Object.FindObjectOfType<Item_Detail>();

		Program.Do("tap Inventory_Item_Row#2.OnClick");
		// The label wraps the item's table name in markup.
		Assert.Equal("[F0BD35FF]" + DatabaseManager.Item.GetItemDataAtId(ItemManager.GetItemData(second).item_id).name + "[-]", detail.label_name.text);
		// Scale 1 while the detail is shown; the back command brings it to 0.
		Assert.Equal(1f, detail.transform.localScale.x);
		Program.Do("back");
		Assert.Equal(0f, detail.transform.localScale.x);
	}

	[Fact]
	public void AllocatedPointsCountOnlyOnceConfirmed()
	{
		ToHome();
		// 1000 experience gives free points to spend.
		PlayerManager.Instance.AddExp(1000);
		int free = PlayerManager.BaseStatus.status_point_free, atk = PlayerManager.EquipStatus.atk, def = PlayerManager.EquipStatus.def;
		Game.Tap(Game.Live<Window_PlayerStatus>().OnClickStatus);
		DialogParameter dialog = Game.Live<DialogParameter>();
		Game.Tap(() => dialog.layout_alloc.OnClickAdd((int)Layout_Alloc.Status.Atk));
		Game.Tap(() => dialog.layout_alloc.OnClickAdd((int)Layout_Alloc.Status.Atk));
		Game.Tap(() => dialog.layout_alloc.OnClickAdd((int)Layout_Alloc.Status.Def));
		Game.Tap(() => dialog.layout_alloc.OnClickSub((int)Layout_Alloc.Status.Def));
		// Adding and then removing Def cancels out, so two Atk points are pending; until confirmed
		// the equip status is unchanged.
		Assert.Equal(atk, PlayerManager.EquipStatus.atk);

		Game.Tap(dialog.OnClickEnterAlloc, 3f);
		Assert.Equal(free - 2, PlayerManager.BaseStatus.status_point_free);
		// Confirmed, the two points leave free down by 2 and attack up by 2, one ATK per point.
		Assert.Equal(atk + 2, PlayerManager.EquipStatus.atk);
		Assert.Equal(def, PlayerManager.EquipStatus.def);
		// The window's first label shows the displayed attack once the points are applied.
		Assert.Equal(PlayerManager.DispStatus.atk.ToString(), dialog.window_parameter.array_label[0].text);
	}
}
