/*
 * Hub shop screen whose six buttons each open another screen through GUIManager and then close
 * this one. Awake adds both handlers to each button in that order, so the target screen is
 * requested first. HideMenu then unsubscribes everything, shrinks the parts and destroys this
 * object 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class ShopMenu : MonoBehaviour 
{

	[SerializeField]
	tk2dUIItem btn_back;
	[SerializeField]
	tk2dUIItem btn_turbo;
	[SerializeField]
	tk2dUIItem btn_plane;
	[SerializeField]
	tk2dUIItem btn_specials;
	[SerializeField]
	tk2dUIItem btn_buyCoins;
	[SerializeField]
	tk2dUIItem btn_buyTurbo;

	[SerializeField]
	GameObject[] animationParts;
	
	// Use this for initialization
	void Awake()
	{
		btn_back.OnClickUIItem += GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem += HideMenu;
		
		btn_plane.OnClickUIItem += GUIManager.Instance.PlaneShop;
		btn_plane.OnClickUIItem += HideMenu;
		
		btn_specials.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_specials.OnClickUIItem += HideMenu;
		
		btn_turbo.OnClickUIItem += GUIManager.Instance.TurboShop;
		btn_turbo.OnClickUIItem += HideMenu;
		
		// btn_buyCoins and btn_specials both lead to PurchaseShop, and btn_turbo and btn_buyTurbo
		// both lead to TurboShop.
		btn_buyCoins.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem += HideMenu;
		
		btn_buyTurbo.OnClickUIItem += GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem += HideMenu;
	}

	void Start()
	{
		foreach(GameObject child in animationParts)
		{
			// Every part, active or not, grows from zero to its scene scale over 0.3 s.
			iTween.ScaleFrom(child, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}
	}

	/// <summary>
	/// Mirrors Awake, so a second click during the 0.3 s shrink finds no handlers and cannot open a
	/// screen twice.
	/// </summary>
	void UnscribeEvent()
	{
		btn_back.OnClickUIItem -= GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem -= HideMenu;
		
		btn_plane.OnClickUIItem -= GUIManager.Instance.PlaneShop;
		btn_plane.OnClickUIItem -= HideMenu;
		
		btn_specials.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_specials.OnClickUIItem -= HideMenu;
		
		btn_turbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
		btn_turbo.OnClickUIItem -= HideMenu;
		
		btn_buyCoins.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem -= HideMenu;
		
		btn_buyTurbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem -= HideMenu;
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
		// The wait matches the 0.3 s shrink, so destruction follows the animation.
		yield return new WaitForSeconds(0.3f);
		
		Destroy(this.gameObject);
	}
	
}
