/*
 * Routes the billing plugin's static events to the SelreRexManager singleton. Handlers are added
 * in OnEnable and removed in OnDisable, so answers reach the manager only while this component is
 * enabled. Inventory answers serve both product loading and restore, so the manager's IsRestore
 * flag decides where each one goes. Consume answers are passed on only while IsUnitConsume is set.
 * Error strings and response codes are dropped, and only the matching failure method is called.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using SolriLio;

/// <summary>
/// Hands the billing plugin's answers to SelreRexManager's Complete and Failure methods; it sits
/// beside the manager on its prefab.
/// </summary>
public class BelroZoEventListener : MonoBehaviour {
	void OnEnable () {
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += ConsumeSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += ConsumeFailed;
	}

	/// <summary>
	/// Removing the handlers stops the static events from calling into a disabled or destroyed
	/// listener.
	/// </summary>
	void OnDisable () {
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= ConsumeSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= ConsumeFailed;
	}

	void QueryInventorySucceeded (List<GooglePurchase> _purchases, List<GoogleSkuInfo> _skus) {
		if (SelreRexManager.IsRestore) SelreRexManager.Instance._Set_Android_Restore(_purchases, _skus);
		else SelreRexManager.Instance._Set_Android_ProductData(_skus);
	}

	void QueryInventoryFailed (string _error) {
		if (SelreRexManager.IsRestore) SelreRexManager.Instance.FailureRestore();
		else SelreRexManager.Instance.FailureLoadProductData();
	}

	/// <summary>
	/// Purchase results are forwarded with no flag check.
	/// </summary>
	void PurchaseSucceeded (GooglePurchase _purchase) { SelreRexManager.Instance.CompletePurchase(); }
	void PurchaseFailed (string _error, int _response) { SelreRexManager.Instance.FailurePurchase(); }
	void ConsumeSucceeded (GooglePurchase _purchase) { if (SelreRexManager.IsUnitConsume) SelreRexManager.Instance.CompleteUnitConsume(); }
	void ConsumeFailed (string _error) { if (SelreRexManager.IsUnitConsume) SelreRexManager.Instance.FailureUnitConsume(); }
}
