/*
 * Handles in-app purchases through a singleton whose Instance creates the Google Play subclass.
 * The base class behaves as a stub: it reports itself initialized, and purchase and restore raise
 * OnPurchasedConsumable or OnPurchased directly for known IDs. The nested subclass registers every
 * product, connects to billing and loads the inventory. Consumables are consumed and announced
 * only after the consume succeeds, while non-consumables go straight to OnPurchased. IsInited and
 * the one-shot OnInited event let a purchase requested before the store is ready run once loading
 * succeeds.
 */
using UnityEngine;
using System;

public class InAppsManager : IInAppPurcaseManger {
	
	public static string SMALL_PACK   = "com.dalbetro.bravejet.smallpack";
	public static string MEDIUM_PACK  = "com.dalbetro.bravejet.mediumpack";
	public static string BIG_PACK     = "com.dalbetro.bravejet.bigpack";
	
	
	public static string MULTIPLIER_COINS_2X     = "com.dalbetro.bravejet.multiplier2x";
	public static string UNLOCK_ALL_PLANES    = "com.dalbetro.bravejet.allplanes";
	public static string MULTIPLIER_FUEL_2X = "com.dalbetro.bravejet.multiplier2xfuel";
	public static string GOLD_PLANE = "com.dalbetro.bravejet.goldplane";
	
	/// <summary>
	/// Products are classified by membership in these arrays; an ID found in neither array triggers
	/// no event.
	/// </summary>
	public static readonly string[] consumablePurchases =  {SMALL_PACK, MEDIUM_PACK, BIG_PACK};
	public static readonly string[] nonConsumablePurchases = {MULTIPLIER_COINS_2X, MULTIPLIER_FUEL_2X, UNLOCK_ALL_PLANES, GOLD_PLANE};
	
	
	public event Action<string> OnPurchased;
	public event Action<string> OnPurchasedConsumable;
    bool _IsInited = false;

	private static InAppsManager instance = null;
	public static InAppsManager Instance {
		get {
			// Created on the first access and never replaced.
			return instance ?? (instance = new InAppsManagerGoogle());
		}
	}
	
	/// <summary>
	/// Runs before the subclass constructor, which sets IsInited back to false straight away.
	/// </summary>
	protected InAppsManager() {
		IsInited = true;
	}

    protected event Action<bool> OnInited;
    public bool IsInited {
        get {
            return _IsInited;
        }
        // Each assignment, true or false, notifies and then removes all OnInited handlers, so each
        // handler runs at most once.
        protected set {
            _IsInited = value;
            if(OnInited != null) {
                OnInited(_IsInited);
            }

            OnInited = null;
        }
    }
	
	protected virtual void preloader(bool show = true) {
	}
	
	public virtual bool IsConnectingToServiceInProcess() {
		return false;
	}

	public virtual void restore() {
		// Without a store, restore grants every non-consumable.
		foreach(string purchase in nonConsumablePurchases) {
			if(OnPurchased != null) {
				OnPurchased(purchase);
			}
		}
	}
	
	public virtual void purchase(string productIdentifier) {
		int consumableIndex = Array.IndexOf(consumablePurchases, productIdentifier);
		if(consumableIndex > -1) {
			if(OnPurchasedConsumable != null) {
				OnPurchasedConsumable(productIdentifier);
			}
		}
		
		int nonConsumableIndex = Array.IndexOf(nonConsumablePurchases, productIdentifier);
		if(nonConsumableIndex > -1) {
			if(OnPurchased != null) {
				OnPurchased(productIdentifier);
			}
		}
	}
	
	public virtual string GetPrice(string SKU) {
		// The base returns a fixed string for any SKU.
		return "0 USD";
	}
	#region android store
	private class InAppsManagerGoogle : InAppsManager {
		const string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		public InAppsManagerGoogle() {
			// Startup inventory loading is silent, so owned items are delivered without dialogs;
			// IsInited becomes true only in OnRetrieveProductsFinised.
			IsInited = false;
			SilentMode = true;
			
			foreach(string purchuse in consumablePurchases) {
				AndroidInAppPurchaseManager.Client.AddProduct(purchuse);
			}
			
			foreach(string purchuse in nonConsumablePurchases) {
				AndroidInAppPurchaseManager.Client.AddProduct(purchuse);
			}
			
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			
			LoadStore();
		}
		
		protected override void preloader(bool show = true) {
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
			if(show) {
				Handheld.StartActivityIndicator();
			} else {
				Handheld.StopActivityIndicator();
			}
		}
		
		public override string GetPrice(string SKU) {
			if (AndroidInAppPurchaseManager.Client.IsInventoryLoaded) {
				GoogleProductTemplate tmpl = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(SKU);
				return string.Format("{0} {1}", tmpl.Price, tmpl.PriceCurrencyCode);
			} else {
				// Null until the inventory has loaded, so callers must handle null.
				return null;
			}
		}
		
		public override bool IsConnectingToServiceInProcess() {
			return AndroidInAppPurchaseManager.Client.IsConnectingToServiceInProcess;
		}
		
		public override void purchase(string SKU) {
			SilentMode = true;
			
			
			if(!IsInited) {
				// Queues a retry: after a successful load the same SKU is purchased again, and
				// after a failed load the handler is discarded by the IsInited setter.
				OnInited += (bool obj) => {
					if(obj) {
						purchase(SKU);
					}
				};
				LoadStore();
			} else {
				// Clears both flags so the purchase result shows the thank-you dialog.
				IsRestore = SilentMode = false;
				AndroidInAppPurchaseManager.Client.Purchase(SKU);
				preloader();
			}
		}
		
		public override void restore() {
			// Before init this only starts LoadStore; the later inventory pass in UpdateStoreData
			// delivers owned items and shows "Products were restored" because SilentMode is false.
			IsRestore = true;
			SilentMode = false;
			
			if(!IsInited) {
				LoadStore();
			} else {
				AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
				preloader();
			}
		}


		private void LoadStore() {
			// Skips Connect while a connection attempt is already pending.
			if (IsConnectingToServiceInProcess()) {
				return;
			}
			
			AndroidInAppPurchaseManager.Client.Connect (base64EncodedPublicKey);
		}
		
		private void consume(string SKU) {
			preloader();
			AndroidInAppPurchaseManager.Client.Consume(SKU);
		}
		
		
		//Events
		private void OnBillingConnected(BillingResult result) {
			if (result.IsSuccess) {
				// Inventory is requested only after billing connects; its result arrives in
				// OnRetrieveProductsFinised.
				AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
				AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
			} else {
				// Setting false here still fires and discards any queued purchase retry.
				IsInited = false;
				AndroidMessage.Create("Attention", "To make purchase, please sign in with your google account");
			}
			
			Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
		}
		
		private void OnRetrieveProductsFinised(BillingResult result) {
			//The product list is loaded
			if (result.IsSuccess) {
				UpdateStoreData();
			}
			preloader(false);
			// Fires the queued OnInited handlers, such as a pending purchase retry.
			IsInited = result.IsSuccess;
		}
		
		void UpdateStoreData() {
			foreach(GoogleProductTemplate item in AndroidInAppPurchaseManager.Client.Inventory.Products) {
				Debug.Log("Loaded product: " + item.Title);
			}
			
			foreach(string id in consumablePurchases) {
				// Owned consumables found in the inventory are sent to
				// OnProcessingPurchasedProduct, which consumes them and so delivers their content.
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased (id)) {
					OnProcessingPurchasedProduct(AndroidInAppPurchaseManager.Client.Inventory.GetPurchaseDetails (id));
				}
			}
			
			foreach(string id in nonConsumablePurchases) {
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased (id)) {
					OnProcessingPurchasedProduct(AndroidInAppPurchaseManager.Client.Inventory.GetPurchaseDetails (id));
				}
			}
			
			if(IsRestore == true && SilentMode == false) {
				AndroidMessage.Create(string.Empty, "Products were restored");
			}
			
			// Restore mode lasts for one inventory pass only.
			IsRestore = false;
		}
		
		void OnProductPurchased(BillingResult result) {
			preloader(false);
			if(result.IsSuccess) {
				OnProcessingPurchasedProduct(result.Purchase);
			} else if (result.Response == 7) {
				//user already owns this item
				AndroidMessage.Create("Product Already Owned", "Please restore purchases");
			} else if (result.Response != -1005) {
				//Purchase was not cancelled by user
				AndroidMessage.Create("Product Purchase Failed", result.Response.ToString() + " " + result.Message);
			}
			
			Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
		}
		
		void OnProductConsumed(BillingResult result) {
			preloader(false);
			if(result.IsSuccess) {
				OnProcessingConsumeProduct(result.Purchase);
			} else {
				AndroidMessage.Create("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
			}
			
			Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
		}
		
		void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
			GoogleProductTemplate p = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails (purchase.SKU);
			
			Debug.Log(p.ToString());
			
			int consumableIndex = Array.IndexOf(consumablePurchases, purchase.SKU);
			if(consumableIndex > -1) {
				// Consumables are not announced here; OnProcessingConsumeProduct raises
				// OnPurchasedConsumable only after the consume succeeds.
				consume(purchase.SKU);
				return;
			}
			
			
			//Non Consumable Item Purchased!
			int nonConsumableIndex = Array.IndexOf(nonConsumablePurchases, purchase.SKU);
			if(nonConsumableIndex > -1) {
				// The dialog appears only for user-started purchases; restores and silent loads
				// just raise the event.
				if(SilentMode == false && IsRestore != true) {
					AndroidMessage.Create("Product Purchased", p.Title + " was purchased.\nThank you!");
				}
				
				if(OnPurchased != null) {
					OnPurchased(purchase.SKU);
				}
			}
		}
		
		void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
			GoogleProductTemplate p = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails (purchase.SKU);
			
			//Consumed. Content unlocked.
			if(SilentMode == false && IsRestore != true) {
				AndroidMessage.Create("Product Purchased", p.Title + " was purchased.\nThank you!");
			}
			
			if(OnPurchasedConsumable != null) {
				OnPurchasedConsumable(purchase.SKU);
			}
		}	
		/// <summary>
		/// SilentMode suppresses dialogs during startup loads; IsRestore marks an inventory pass
		/// started by restore.
		/// </summary>
		private bool SilentMode = true;
		private bool IsRestore = false;
	}
	#endregion
}
