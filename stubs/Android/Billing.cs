// Stand-in for the Android native plug-in's Google Play billing (plain replacement): connects and lists the game's products with no price, and every purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingResult {

	public int Response;
	public string Message;
	public GooglePurchaseTemplate Purchase;

	public bool IsSuccess {
		get { return Response == 0; }
	}

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) {
		Response = response;
		Message = message;
		Purchase = purchase;
	}
}

public class GooglePurchaseTemplate {

	public string SKU;
}

public class GoogleProductTemplate {

	public string SKU;
	public string Title;
	// The store's price is not known here.
	public string Price = string.Empty;
	public string PriceCurrencyCode = string.Empty;
}

public class AndroidInventory {

	public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

	public GoogleProductTemplate GetProductDetails(string SKU) {
		return Products.Find(p => p.SKU == SKU);
	}

	public GooglePurchaseTemplate GetPurchaseDetails(string SKU) {
		return Purchases.Find(p => p.SKU == SKU);
	}

	public bool IsProductPurchased(string SKU) {
		return GetPurchaseDetails(SKU) != null;
	}
}

public class AndroidInAppPurchaseManager {

	public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	// Plain static fields, so code among the tests can raise a paid answer. A successful purchase is first
	// recorded in the inventory, as the store does, so it can then be consumed or restored.
	public static Action<BillingResult> ActionProductPurchased = r => {
		if (r.IsSuccess) Client.Inventory.Purchases.Add(r.Purchase);
	};
	public static Action<BillingResult> ActionProductConsumed = delegate { };
	public static Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

	public readonly AndroidInventory Inventory = new AndroidInventory();
	public bool IsInventoryLoaded;
	public bool IsConnectingToServiceInProcess;

	public void AddProduct(string SKU) {
		Inventory.Products.Add(new GoogleProductTemplate { SKU = SKU, Title = SKU });
	}

	public void Connect(string base64EncodedPublicKey) {
		IsConnectingToServiceInProcess = true;
		Engine.Later(() => {
			IsConnectingToServiceInProcess = false;
			ActionBillingSetupFinished(new BillingResult(0, "Setup successful"));
		});
	}

	public void RetrieveProducDetails() {
		Engine.Later(() => {
			IsInventoryLoaded = true;
			ActionRetrieveProducsFinished(new BillingResult(0, "Inventory loaded"));
		});
	}

	public void Purchase(string SKU) {
		Debug.Log("[billing] purchase of " + SKU + ": not paid");
		// 6 is the store's general error: no payment was made on this device.
		Engine.Later(() => ActionProductPurchased(new BillingResult(6, "Payment not made")));
	}

	public void Consume(string SKU) {
		Engine.Later(() => {
			GooglePurchaseTemplate p = Inventory.GetPurchaseDetails(SKU);
			if (p != null) {
				Inventory.Purchases.Remove(p);
				ActionProductConsumed(new BillingResult(0, "Consumed", p));
			} else {
				// 8: the item is not owned.
				ActionProductConsumed(new BillingResult(8, "Item not owned"));
			}
		});
	}
}
