/*
 * Tests drive the item shop, currency shop and gacha screens as a newly signed-up player at Home,
 * then check the save data's balances and the player's item list after each purchase. Each test
 * begins with StartAtHome and ends by asserting Engine.Exceptions is empty. Message reads the text
 * of the first active common message dialog. Draw compares item guids before and after a confirmed
 * draw, so it returns just the items that draw added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// A new player signs up on the title screen and reaches Home.
	static void StartAtHome()
	{
		Game.Start();
		Game.ToHome("Hero");
		Assert.True(Game.Live<Scene_Home>().gameObject.activeInHierarchy);
		// Sign-up and the walk to Home may log errors; clearing them here means the final
		// Assert.Empty only covers the purchase steps.
		Engine.Exceptions.Clear();
	}

	// A screen's first visit opens its tutorial navigator: tapped through to its end.
	static string Message()
	{
		// Only an active dialog counts. With none shown this returns null, so an Assert.Equal
		// against a message fails instead of throwing.
		DialogCommonMessage d = Object.FindObjectsOfType<DialogCommonMessage>().FirstOrDefault(m => m.gameObject.activeInHierarchy);
		return d == null ? null : d.label_message.text;
	}

	[Fact]
	public void AJewelPurchaseTakesThePriceAndAddsTheItemAndTooFewJewelsAreRefused()
	{
		StartAtHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickItem);
		Game.CloseNavigator();
		Game.Tap(Game.Live<Layout_Item>().OnClickBuyEquip);
		// The first row: a potion, priced in jewels.
		Shop_ItemList_Row row = Game.Live<Shop_ItemList_Row>();
		string name = row.label_name.text;
		int price = int.Parse(row.label_price.text);
		// Counts every owned item with the row's name, so any copies owned before the purchase are
		// included; the asserts compare against the count in before.
		System.Func<int> owned = () => ItemManager.GetAllItemData().Count(d => d.ItemData.name == name);
		int before = owned();

		// The balance is exactly twice the price. Plus raises the quantity to two, so buying
		// spends it all: a price of 50 gives 100, which drops to 0.
		SaveDataManager.Gold = price * 2;
		Game.Tap(row.OnClickBuy);
		Game.Tap(Game.Live<DialogItemBuy>().OnClickPlus);
		Game.Tap(Game.Live<DialogItemBuy>().OnClickBuy);
		Assert.Equal(0, SaveDataManager.Gold);
		Assert.Equal(before + 2, owned());

		// Now the purse is empty: the shortage message, and nothing changes.
		Game.Tap(row.OnClickBuy);
		// The 2-second wait lets the shortage message appear before it is read.
		Game.Tap(Game.Live<DialogItemBuy>().OnClickBuy, 2f);
		Assert.Equal(StringTable.SHORTAGE_JW, Message());
		Assert.Equal(0, SaveDataManager.Gold);
		Assert.Equal(before + 2, owned());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACurrencyPurchaseGoesToTheStoreAndEndsUnpaidWithTheFailureMessage()
	{
		StartAtHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickShop);
		Game.CloseNavigator();
		Layout_Shop shop = Game.Live<Layout_Shop>();
		Game.Tap(shop.OnClickBuyCurrency);
		Game.Tap(() => shop.OnClickIAB(0), 2f);
		Assert.Equal(StringTable.IAB_PURCHASE_FAILURE, Message());
		Assert.Equal(0, SaveDataManager.Orb);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AMultiDrawTakesItsCostAndAddsTenItemsOfTheTablesRarities()
	{
		StartAtHome();
		Game.Tap(Game.Live<Scene_Home>().OnClickGacha);
		Game.CloseNavigator();
		Layout_Gacha gacha = Game.Live<Layout_Gacha>();

		// Starting at 1050 and ending at 50 means a friend-point multi draw costs 1000 here.
		SaveDataManager.Fp = 1050;
		List<Item._Data> drawn = Draw(gacha.OnClickFriendMulti);
		Assert.Equal(50, SaveDataManager.Fp);
		Assert.Equal(10, drawn.Count);
		Assert.All(drawn, d => Assert.Contains(d.ItemData.gacha_type, new[] { ExcelData_Item.GachaType.FP, ExcelData_Item.GachaType.FP_ORB }));

		// The currency table gives no normal rarity.
		Game.Tap(gacha.OnClickItemListClose, 2f);
		// 3000 falling to 0 is the currency multi draw's whole cost.
		SaveDataManager.Orb = 3000;
		drawn = Draw(gacha.OnClickCurrencyMulti);
		Assert.Equal(0, SaveDataManager.Orb);
		Assert.Equal(10, drawn.Count);
		Assert.DoesNotContain(drawn, d => d.ItemData.gacha_rarity == ExcelData_Item.Rarity.NORMAL);
		Assert.All(drawn, d => Assert.Contains(d.ItemData.gacha_type, new[] { ExcelData_Item.GachaType.ORB, ExcelData_Item.GachaType.FP_ORB }));
		Assert.Empty(Engine.Exceptions);
	}

	// A draw confirmed on its message; what it added to the player's items.
	static List<Item._Data> Draw(System.Action onClick)
	{
		// Each item has its own guid, so a newly drawn duplicate of an item already owned still
		// counts as new.
		var before = new HashSet<string>(ItemManager.GetAllItemData().Select(d => d.guid));
		Game.Tap(onClick);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickPositive, 3f);
		return ItemManager.GetAllItemData().Where(d => !before.Contains(d.guid)).ToList();
	}
}
