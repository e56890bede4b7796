// Stand-in for the Prime31 Google In-App Billing plugin (Prime31): there is no store here, so setup does nothing and
// product queries, purchases and consumes all answer unpaid/failed through GoogleIABManager's
// events on a later frame.
using System;
using System.Collections.Generic;
using StubServices;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; set; }
	}

	public class GoogleSkuInfo
	{
		public string title { get; set; }
		public string price { get; set; }
		public string productId { get; set; }
	}

	// The plugin's events; the game routes them to its billing manager. Only the failures are raised here.
	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void QueryInventoryFailed(string error) => queryInventoryFailedEvent?.Invoke(error);
		internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
	}

	public static class GoogleIAB
	{
		const string Unavailable = "Billing service unavailable on device";
		const int BillingUnavailable = 3;	// the store's response code for it

		public static void init(string publicKey) { }
		public static void queryInventory(string[] skus) { Later.Run(() => GoogleIABManager.QueryInventoryFailed(Unavailable)); }
		public static void purchaseProduct(string sku) { Later.Run(() => GoogleIABManager.PurchaseFailed(Unavailable, BillingUnavailable)); }
		public static void consumeProduct(string sku) { Later.Run(() => GoogleIABManager.ConsumeFailed(Unavailable)); }
		public static void unbindService() { }
	}
}
