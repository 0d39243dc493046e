/*
 * Purchase screen with two tabs, coin packs and specials, that sends in-app purchases through
 * InAppsManager. Awake subscribes the button handlers and the static OnTransactionComplete to the
 * purchase events and fills in the price labels. Start then picks the opening tab from the
 * "PurchaseMenu" pref and plays the scale-in animation. A finished transaction updates HelperClass
 * or PlayerPrefs, and CheckButtonStateCor polls that state so owned specials switch to a "done"
 * look. HideMenu undoes every subscription, shrinks the parts and destroys the object after the
 * 0.3 s animation.
 */
using UnityEngine;
using System.Collections;
using System;

public class PurchaseMenu : MonoBehaviour
{

	[SerializeField]
	tk2dUIItem btn_back;
	[SerializeField]
	tk2dUIItem btn_buyCoins;
	[SerializeField]
	tk2dUIItem btn_buyTurbo;
	[SerializeField]
	tk2dUIItem btn_buySmallPackCoins;
	[SerializeField]
	tk2dUIItem btn_buyMediumPackCoins;
	[SerializeField]
	tk2dUIItem btn_buyLargePackCoins;
	[SerializeField]
	tk2dUIItem btn_buyMultiplierCoin;
	[SerializeField]
	tk2dUIItem btn_buyAllPlanes;
	[SerializeField]
	tk2dUIItem btn_buyRemoveAds;
	[SerializeField]
	tk2dUIItem btn_promo;


	[SerializeField]
	GameObject promoScreen;

	[SerializeField]
	GameObject[] animationParts;

	[SerializeField]
	GameObject specials;
	[SerializeField]
	GameObject coins;

	/// <summary>
	/// Starts true, so the first tab selection made by Start plays no tap sound, while every later
	/// tab switch does.
	/// </summary>
	private bool dontSoundTap = true;

	/// <summary>
	/// Static, so it is shared by every PurchaseMenu. It keeps a second "Not enough coins" dialog
	/// from opening until onDialogClose resets it.
	/// </summary>
	static private bool isDialogShowed = false;


	// Use this for initialization
	void Awake()
	{
		// These purchase handlers stay attached until UnscribeEvent runs from HideMenu.
		InitPurchase();

		// Handlers run in the order they were added, so GUIManager opens the shop screen before
		// this menu hides itself.
		btn_back.OnClickUIItem += GUIManager.Instance.Shop;
		btn_back.OnClickUIItem += HideMenu;
		
		if(btn_promo != null)
			btn_promo.OnClick += promo_OnClick;

		btn_buyCoins.OnClick += Coins;

		if(btn_buyTurbo != null)
		{
			btn_buyTurbo.OnClickUIItem += GUIManager.Instance.TurboShop;
			btn_buyTurbo.OnClickUIItem += HideMenu;
		}

		btn_buySmallPackCoins.OnClickUIItem += buyPackCoins;
		btn_buyMediumPackCoins.OnClickUIItem += buyPackCoins;
		btn_buyLargePackCoins.OnClickUIItem += buyPackCoins;


		//Set price
		Action<tk2dUIItem, string> SetPrice = (btn, sku) =>
		{
			tk2dTextMesh priceTxt = btn.GetComponent<tk2dTextMesh>();
			string price = InAppsManager.Instance.GetPrice( sku );

			// When GetPrice returns null or empty, the label keeps whatever text it already has.
			if (!string.IsNullOrEmpty(price))
				priceTxt.text = price;
		};

		SetPrice( btn_buySmallPackCoins, InAppsManager.SMALL_PACK );
		SetPrice( btn_buyMediumPackCoins, InAppsManager.MEDIUM_PACK );
		SetPrice( btn_buyLargePackCoins, InAppsManager.BIG_PACK );

		// The specials buttons are wired only when btn_buyMultiplierCoin is assigned, and the
		// other two are then used as assigned.
		if(btn_buyMultiplierCoin != null)
		{
			btn_buyMultiplierCoin.OnClickUIItem += buySpecial;
			btn_buyAllPlanes.OnClickUIItem += buySpecial;
			btn_buyRemoveAds.OnClickUIItem += buySpecial;

			SetPrice( btn_buyMultiplierCoin, InAppsManager.MULTIPLIER_COINS_2X );
			SetPrice( btn_buyAllPlanes, InAppsManager.UNLOCK_ALL_PLANES );
			// btn_buyRemoveAds is priced and sold as MULTIPLIER_FUEL_2X, which matches the
			// FuelMultiplier check in CheckButtonState.
			SetPrice( btn_buyRemoveAds, InAppsManager.MULTIPLIER_FUEL_2X );
		}
	}

	void Start()
	{
		// A stored 0, or no stored value, opens the specials tab. Any other value opens the coins
		// tab.
		if (PlayerPrefs.GetInt("PurchaseMenu", 0) == 0)
			Specials();
		else 
			Coins();

		foreach(GameObject child in animationParts)
		{
			// Only parts active in the hierarchy are animated, each growing from zero scale over
			// 0.3 s.
			if (child.gameObject.activeInHierarchy)
				iTween.ScaleFrom(child, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}
	}

	/// <summary>
	/// The removals must mirror Awake and InitPurchase. A delegate is removed only when its target
	/// and method match, so GUIManager.Instance must be the same object as when the handlers were
	/// added.
	/// </summary>
	void UnscribeEvent()
	{
		btn_back.OnClickUIItem -= GUIManager.Instance.Shop;
		btn_back.OnClickUIItem -= HideMenu;

		btn_buyCoins.OnClick -= Coins;
		
		if(btn_buyTurbo != null)
		{
			btn_buyTurbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
			btn_buyTurbo.OnClickUIItem -= HideMenu;
		}

		btn_buySmallPackCoins.OnClickUIItem -= buyPackCoins;
		btn_buyMediumPackCoins.OnClickUIItem -= buyPackCoins;
		btn_buyLargePackCoins.OnClickUIItem -= buyPackCoins;
		
		if(btn_promo != null)
			btn_promo.OnClick -= promo_OnClick;

		if(btn_buyMultiplierCoin != null)
		{
			btn_buyMultiplierCoin.OnClickUIItem -= buySpecial;
			btn_buyAllPlanes.OnClickUIItem -= buySpecial;
			btn_buyRemoveAds.OnClickUIItem -= buySpecial;
		}
		
		InAppsManager.Instance.OnPurchased -= OnTransactionComplete;
		InAppsManager.Instance.OnPurchasedConsumable -= OnTransactionComplete;
	}

	void HideMenu(tk2dUIItem btn)
	{
		UnscribeEvent();

		foreach(GameObject child in animationParts)
		{
			iTween.ScaleTo(child, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}

		StartCoroutine("DestroyObject");
	}

	IEnumerator DestroyObject()
	{
		// The wait equals the 0.3 s shrink animation, so the object is destroyed after the parts
		// reach zero scale.
		yield return new WaitForSeconds(0.3f);

		// Stopping by name ends every CheckButtonStateCor started on this behaviour, including
		// repeated starts from buySpecial or RestorePurchase.
		StopCoroutine("CheckButtonStateCor");
		
		Destroy(this.gameObject);
	}


	void Coins()
	{
		if(!dontSoundTap)
			AudioManager.Instance.PlayButtonTap();

		dontSoundTap = false;

		specials.SetActive(false);
		coins.SetActive(true);

		// Turning off the coins tab's collider keeps the selected tab from being clicked again.
		// Specials turns it back on.
		btn_buyCoins.gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	void Specials()
	{
		if(!dontSoundTap)
			AudioManager.Instance.PlayButtonTap();

		dontSoundTap = false;

		specials.SetActive(true);
		coins.SetActive(false);

		btn_buyCoins.gameObject.GetComponent<BoxCollider>().enabled = true;

		// This check runs once on the switch, so specials that are already owned show as done at
		// once.
		CheckButtonState();
	}

	void CheckButtonState()
	{
		if(btn_buyRemoveAds != null)
		{
			// An owned special gets a blank price, the "done" sprite on its child and a disabled
			// collider. Nothing here reverts a button.
			if (HelperClass.FuelMultiplier == 2)
			{
				btn_buyRemoveAds.GetComponent<tk2dTextMesh>().text = " ";
				
				btn_buyRemoveAds.GetComponentInChildren<tk2dSprite>().SetSprite("done");

				btn_buyRemoveAds.GetComponent<BoxCollider>().enabled = false;
			}
		}

		if(btn_buyAllPlanes != null)
		{
			if (PlayerPrefs.GetInt("BuyAllPlanes", 0) == 1)
			{
				btn_buyAllPlanes.GetComponent<tk2dTextMesh>().text = " ";

				btn_buyAllPlanes.GetComponentInChildren<tk2dSprite>().SetSprite("done");

				btn_buyAllPlanes.GetComponent<BoxCollider>().enabled = false;
			}
		}

		if(btn_buyMultiplierCoin != null)
		{
			if (HelperClass.CoinMultiplier == 2)
			{
				btn_buyMultiplierCoin.GetComponent<tk2dTextMesh>().text = " ";

				btn_buyMultiplierCoin.GetComponentInChildren<tk2dSprite>().SetSprite("done");

				btn_buyMultiplierCoin.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	void promo_OnClick ()
	{
		if(HelperClass.CheckInternetConnection())
			promoScreen.SetActive(true);
	}

	IEnumerator CheckButtonStateCor()
	{
		// Runs until DestroyObject stops it. Every 0.02 s, while the specials tab is visible, it
		// rechecks, so a button flips to done soon after OnTransactionComplete stores the
		// purchase.
		while(true)
		{
			if (specials.activeInHierarchy)
				CheckButtonState();
			yield return new WaitForSeconds(0.02f);;
		}
	}


	//Purchase
	void InitPurchase()
	{
		InAppsManager.Instance.OnPurchased += OnTransactionComplete;
		InAppsManager.Instance.OnPurchasedConsumable += OnTransactionComplete;
	}

	void buyPackCoins(tk2dUIItem item)
	{
		AudioManager.Instance.PlayButtonTap();

		if(!HelperClass.CheckInternetConnection())
			return;

		// The clicked item is matched by reference to choose the product id. An item that matches
		// none starts no purchase.
		if( item == btn_buySmallPackCoins )
		{
			InAppsManager.Instance.purchase(InAppsManager.SMALL_PACK);
		}
		else if( item == btn_buyMediumPackCoins )
		{
			InAppsManager.Instance.purchase(InAppsManager.MEDIUM_PACK);
		}
		else if( item == btn_buyLargePackCoins )
		{
			InAppsManager.Instance.purchase(InAppsManager.BIG_PACK);
		}
	}

	public void buySpecial(tk2dUIItem item)
	{
		AudioManager.Instance.PlayButtonTap();

		if(!HelperClass.CheckInternetConnection())
			return ;

		// Polling starts before the purchase request and keeps running whatever the store result.
		StartCoroutine("CheckButtonStateCor");

		if( item == btn_buyMultiplierCoin )
		{
			InAppsManager.Instance.purchase(InAppsManager.MULTIPLIER_COINS_2X);
		}
		else if( item == btn_buyRemoveAds)
		{
			InAppsManager.Instance.purchase(InAppsManager.MULTIPLIER_FUEL_2X);
		}
		else if( item == btn_buyAllPlanes)
		{
			InAppsManager.Instance.purchase(InAppsManager.UNLOCK_ALL_PLANES);
		}
	}

	/// <summary>
	/// Static and uses no instance fields. It maps the product id reported by InAppsManager to a
	/// reward, and an unknown id changes nothing. For example, if "SizeOfFirstPackOfCoin" is 100, a
	/// small pack turns 40 coins into 140.
	/// </summary>
	static void OnTransactionComplete(string result)
	{
		if (result.Equals(InAppsManager.SMALL_PACK))
		{
			// The config value is turned into text and parsed, so a non-numeric entry throws
			// FormatException.
			HelperClass.CountOfAllCoins += int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["SizeOfFirstPackOfCoin"].ToString());
		}
		else if (result.Equals(InAppsManager.MEDIUM_PACK))
		{
			HelperClass.CountOfAllCoins += int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["SizeOfSecondPackOfCoin"].ToString());
		}
		else if (result.Equals(InAppsManager.BIG_PACK))
		{
			HelperClass.CountOfAllCoins += int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["SizeOfThirdPackOfCoin"].ToString());
		}
		else if (result.Equals(InAppsManager.UNLOCK_ALL_PLANES))
		{
			PlayerPrefs.SetInt("BuyAllPlanes", 1);
		}
		else if (result.Equals(InAppsManager.MULTIPLIER_COINS_2X))
		{
			HelperClass.CoinMultiplier = 2;
		}
		else if (result.Equals(InAppsManager.MULTIPLIER_FUEL_2X))
		{
			HelperClass.FuelMultiplier = 2;
		}
		else if (result.Equals(InAppsManager.GOLD_PLANE))
		{
			PlayerPrefs.SetInt("gold", 0);
		}
	}


	public void RestorePurchase()
	{
		AudioManager.Instance.PlayButtonTap();

		if(!HelperClass.CheckInternetConnection())
			return;

		StartCoroutine("CheckButtonStateCor");
		Debug.Log("RestorePurchase PurchaseMenu");
		InAppsManager.Instance.restore();
	}

	void BuyOneTank()
	{
		AudioManager.Instance.PlayButtonTap();

		int countCoins = HelperClass.CountOfAllCoins;
		int priceTapik = int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["PriceOfOneTank"].ToString());

		// A balance equal to the price is enough: 30 coins at a price of 30 leaves 0 coins and one
		// more tank.
		if (countCoins >= priceTapik)
		{
			HelperClass.CountOfAllCoins -= priceTapik;
			HelperClass.CountOfTanks++;

			// tankDel is optional. When it is set, it is invoked after the counts change.
			if (GUIManager.Instance.tankDel != null)
				GUIManager.Instance.tankDel.Invoke();
		}
		else
		{
			// When coins fall short, the dialog opens only if none is showing.
			if (!isDialogShowed)
			{
				isDialogShowed = true;

				UIAlertController.Dialog(LanguageManager.Instance.StringForCurrentLanguage("Not enough coins"), 
				                         LanguageManager.Instance.StringForCurrentLanguage("Do you want to get more coins?"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Yes"),
				                         LanguageManager.Instance.StringForCurrentLanguage("No"),
				                         onDialogClose);
			}
		}
	}

	void BuyFiveTank()
	{
		AudioManager.Instance.PlayButtonTap();

		int countCoins = HelperClass.CountOfAllCoins;
		// Same flow as BuyOneTank, priced by "PriceOfFiveTanks" and adding five tanks.
		int priceTapik = int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["PriceOfFiveTanks"].ToString());

		if (countCoins >= priceTapik)
		{
			HelperClass.CountOfAllCoins -= priceTapik;
			HelperClass.CountOfTanks += 5;

			if (GUIManager.Instance.tankDel != null)
				GUIManager.Instance.tankDel.Invoke();
		}
		else
		{
			if (!isDialogShowed)
			{
				isDialogShowed = true;

				UIAlertController.Dialog(LanguageManager.Instance.StringForCurrentLanguage("Not enough coins"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Do you want to get more coins?"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Yes"),
				                         LanguageManager.Instance.StringForCurrentLanguage("No"),
				                         onDialogClose);
			}
		}
	}

	void BuyTenTank()
	{
		AudioManager.Instance.PlayButtonTap();

		int countCoins = HelperClass.CountOfAllCoins;
		// Same flow, priced by "PriceOfTenTanks" and adding ten tanks.
		int priceTapik = int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["PriceOfTenTanks"].ToString());

		if (countCoins >= priceTapik)
		{
			HelperClass.CountOfAllCoins -= priceTapik;
			HelperClass.CountOfTanks += 10;

			if (GUIManager.Instance.tankDel != null)
				GUIManager.Instance.tankDel.Invoke();
		}
		else
		{
			if (!isDialogShowed)
			{
				isDialogShowed = true;

				UIAlertController.Dialog(LanguageManager.Instance.StringForCurrentLanguage("Not enough coins"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Do you want to get more coins?"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Yes"),
				                         LanguageManager.Instance.StringForCurrentLanguage("No"),
				                         onDialogClose);
			}
		}
	}

	private void onDialogClose(UIAlertController.DialogResult result)
	{
		// YES opens a new purchase screen through GUIManager, with btn_buyCoins as the sender,
		// then hides this one. NO only closes the dialog. In both cases the flag resets so a later
		// shortfall can show the dialog again.
		switch (result)
		{
			case UIAlertController.DialogResult.YES:
				GUIManager.Instance.PurchaseShop(btn_buyCoins);
				this.HideMenu(btn_buyCoins);
				break;
			
			case UIAlertController.DialogResult.NO:
				break;
		}
		
		isDialogShowed = false;
	}
}
