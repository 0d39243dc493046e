/*
 * Lets the player redeem a typed promo code for coins. OnEnable hooks the three buttons and clears
 * the input, and OnDisable unhooks them, so each showing of the panel subscribes once.
 * Btn_done_OnClick checks the code against two lists: the codes already redeemed here, saved as a
 * "Promotions" string array through PlayerPrefsX, and the keys of the "Promotions" config
 * dictionary, whose values are coin amounts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PromoMenu : MonoBehaviour
{
	[SerializeField]
	tk2dUIItem btn_done;

	[SerializeField]
	tk2dUIItem btn_close;

	[SerializeField]
	tk2dUIItem btn_clear;

	[SerializeField]
	tk2dUITextInput inputField;


	private void OnEnable()
	{
		if(btn_done != null)
			btn_done.OnClick += Btn_done_OnClick;

		if(btn_clear != null)
			btn_clear.OnClick += Btn_clear_OnClick;

		if(btn_close != null)
			btn_close.OnClick += Btn_close_OnClick;

		if(inputField != null)
			inputField.Text = string.Empty;

	}

	private void OnDisable()
	{
		if(btn_done != null)
			btn_done.OnClick -= Btn_done_OnClick;

		if(btn_clear != null)
			btn_clear.OnClick -= Btn_clear_OnClick;

		if(btn_close != null)
			btn_close.OnClick -= Btn_close_OnClick;
	}


	void Btn_clear_OnClick ()
	{
		inputField.Text = string.Empty;
	}


	void Btn_close_OnClick ()
	{
		// Deactivating the object runs OnDisable, which removes the button handlers.
		gameObject.SetActive(false);
	}


	void Btn_done_OnClick ()
	{
		if(!HelperClass.CheckInternetConnection())
			return;

		List<string> promo = new List<string>( PlayerPrefsX.GetStringArray("Promotions") );
		string val = inputField.Text;

		if(promo.Contains(val))
		{
			UIAlertController.Show(string.Empty, "This code already used. Please try another code", "Ok", null);
			return;
		}


		object value;

		// When the config has no "Promotions" entry, every code is reported as not valid.
		if(!ISN_Singleton<ConfigManager>.Instance.configDict.TryGetValue("Promotions", out value))
		{
			UIAlertController.Show(string.Empty, "Sorry. Not valid code", "Ok", null);
			return;
		}


		Dictionary<string, object> promodict = value as Dictionary<string, object> ;
		// Except lazily yields the config codes not yet redeemed here, with no duplicates.
		IEnumerable<string> promos = promodict.Keys.Except( promo );

		if(!promos.Contains(val))
		{
			UIAlertController.Show(string.Empty, "Sorry. Not valid code", "Ok", null);
			return;
		}


		UIAlertController.Show(string.Empty, "Thanks. Get your coins", "Ok", null);
		promo.Add(val);
		PlayerPrefsX.SetStringArray( "Promotions", promo.ToArray() );
		// The config value is converted to a 16-bit integer, so amounts above 32767 throw
		// OverflowException. For example, a value of 500 with 1200 coins gives 1700.
		HelperClass.CountOfAllCoins += System.Convert.ToInt16( promodict[val] );
		Btn_close_OnClick();
	}
}
