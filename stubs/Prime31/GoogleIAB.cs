// Stand-in for the Prime31 Google In-App Billing plugin (Prime31): there is no store here, so billing
// setup, product queries, purchases and consumes all answer unpaid/failed through GoogleIABManager's
// events on a later frame. Only a test's own call to GoogleIAB.TestSetResult makes them succeed.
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

	// The plugin's events; the game routes them to its billing manager.
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported(bool ok, string error) { if (ok) billingSupportedEvent?.Invoke(); else billingNotSupportedEvent?.Invoke(error); }
		internal static void QueryInventory(bool ok, List<GooglePurchase> purchases, List<GoogleSkuInfo> skus, string error)
		{
			if (ok) queryInventorySucceededEvent?.Invoke(purchases, skus); else queryInventoryFailedEvent?.Invoke(error);
		}
		internal static void Purchase(bool ok, GooglePurchase purchase, string error, int response)
		{
			if (ok) purchaseSucceededEvent?.Invoke(purchase); else purchaseFailedEvent?.Invoke(error, response);
		}
		internal static void Consume(bool ok, GooglePurchase purchase, string error)
		{
			if (ok) consumePurchaseSucceededEvent?.Invoke(purchase); else consumePurchaseFailedEvent?.Invoke(error);
		}
	}

	public static class GoogleIAB
	{
		const string Unavailable = "Billing service unavailable on device";
		const int BillingUnavailable = 3;	// the store's response code for it
		static bool succeed;
		static List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		// Test hook, called by nothing in the game: from now on requests succeed (with these products on
		// sale) or fail again. Purchases made while succeeding stay owned until consumed.
		public static void TestSetResult(bool succeed, params GoogleSkuInfo[] products)
		{
			GoogleIAB.succeed = succeed;
			GoogleIAB.products = new List<GoogleSkuInfo>(products);
			if (!succeed) owned.Clear();
		}

		public static void init(string publicKey)
		{
			bool ok = succeed;
			Later.Run(() => GoogleIABManager.BillingSupported(ok, Unavailable));
		}

		public static void queryInventory(string[] skus)
		{
			bool ok = succeed;
			List<GoogleSkuInfo> infos = products.FindAll(p => Array.IndexOf(skus, p.productId) >= 0);
			List<GooglePurchase> purchases = owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0);
			Later.Run(() => GoogleIABManager.QueryInventory(ok, purchases, infos, Unavailable));
		}

		public static void purchaseProduct(string sku)
		{
			bool ok = succeed && products.Exists(p => p.productId == sku);
			GooglePurchase purchase = new GooglePurchase { productId = sku };
			if (ok) owned.Add(purchase);
			Later.Run(() => GoogleIABManager.Purchase(ok, purchase, Unavailable, BillingUnavailable));
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = succeed ? owned.Find(p => p.productId == sku) : null;
			if (purchase != null) owned.Remove(purchase);
			Later.Run(() => GoogleIABManager.Consume(purchase != null, purchase, Unavailable));
		}

		public static void unbindService()
		{
		}
	}
}
