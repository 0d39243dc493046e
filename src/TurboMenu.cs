/*
 * Turbo shop screen with a back button, a button to the coin purchase screen, and tank purchases
 * paid in coins. Awake subscribes the two navigation buttons, and Start grows the animated parts
 * in. HideMenu unsubscribes, shrinks the parts and destroys the object after 0.3 s. The tank
 * methods deduct config prices from HelperClass.CountOfAllCoins. When coins fall short, they show
 * a localized dialog whose YES answer moves to the purchase screen.
 */
using UnityEngine;
using System.Collections;

public class TurboMenu : MonoBehaviour 
{
	[SerializeField]
	tk2dUIItem btn_back;
	[SerializeField]
	tk2dUIItem btn_buyCoins;
	[SerializeField]
	tk2dUIItem btn_buyTurbo;

	[SerializeField]
	GameObject[] animationParts;

	/// <summary>
	/// Static and separate from PurchaseMenu's flag of the same name. It blocks a second dialog
	/// from any TurboMenu until onDialogClose clears it.
	/// </summary>
	static private bool isDialogShowed = false;
	
	// Use this for initialization
	void Awake()
	{
		// GUIManager's handler runs before HideMenu, because handlers fire in the order they were
		// added.
		btn_back.OnClickUIItem += GUIManager.Instance.Shop;
		btn_back.OnClickUIItem += HideMenu;

		btn_buyCoins.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem += HideMenu;
	}
	
	void Start()
	{
		foreach(GameObject child in animationParts)
		{
			iTween.ScaleFrom(child, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}
	}
	
	/// <summary>
	/// Must mirror Awake exactly. After it runs, clicks during the shrink do nothing.
	/// </summary>
	void UnscribeEvent()
	{
		btn_back.OnClickUIItem -= GUIManager.Instance.Shop;
		btn_back.OnClickUIItem -= HideMenu;
		
		btn_buyCoins.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem -= HideMenu;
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
		// The wait matches the 0.3 s shrink animation.
		yield return new WaitForSeconds(0.3f);
		
		Destroy(this.gameObject);
	}

	void BuyOneTank()
	{
		AudioManager.Instance.PlayButtonTap();
		
		int countCoins = HelperClass.CountOfAllCoins;
		// The price is taken from the config as text and parsed, so a non-numeric entry throws
		// FormatException.
		int priceTapik = int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["PriceOfOneTank"].ToString());
		
		// A balance equal to the price is enough: 25 coins at a price of 25 leaves 0 coins and
		// adds one tank.
		if (countCoins >= priceTapik)
		{
			HelperClass.CountOfAllCoins -= priceTapik;
			HelperClass.CountOfTanks++;

			if (GUIManager.Instance.tankDel != null)
				GUIManager.Instance.tankDel.Invoke();
		}
		else
		{
			// Only one dialog is shown at a time, and a shortfall while it is open is ignored.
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
		// YES asks GUIManager for the purchase screen, with btn_buyCoins as the sender, then hides
		// this menu. NO leaves it open. The flag resets in both cases.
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
