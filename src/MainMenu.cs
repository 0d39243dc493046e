/*
 * Main menu built on BaseMenu. Awake connects each button to a GUIManager action, and every button
 * except challenge and more games also closes the menu. HideMenu and DestroyObject extend the
 * BaseMenu versions: HideMenu removes the handlers and DestroyObject destroys this object.
 */
using System.Collections;
using UnityEngine;

public class MainMenu : BaseMenu {
	[SerializeField] private tk2dUIItem btn_play;
	[SerializeField] private tk2dUIItem btn_shop;
	[SerializeField] private tk2dUIItem btn_profile;
	[SerializeField] private tk2dUIItem btn_chalenge;
	[SerializeField] private tk2dUIItem btn_buyCoin;
	[SerializeField] private tk2dUIItem btn_buyTurbo;
	[SerializeField] private tk2dUIItem btn_moreGames;
	[SerializeField] private tk2dUIItem btn_bonusGame;
	
	[SerializeField] private tk2dSprite playCircle;	
	
	void Awake(){
		btn_play.OnClickUIItem += GUIManager.Instance.Play;
		btn_play.OnClickUIItem += HideMenu;
		
		btn_shop.OnClickUIItem += GUIManager.Instance.Shop;
		btn_shop.OnClickUIItem += HideMenu;
		
		btn_moreGames.OnClick += MoreGames;
		
		btn_profile.OnClickUIItem += GUIManager.Instance.Profile;
		btn_profile.OnClickUIItem += HideMenu;
		
		// Challenge has no HideMenu handler, so this menu stays open when it is pressed.
		btn_chalenge.OnClickUIItem += GUIManager.Instance.Chalenge;
		
		btn_buyCoin.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_buyCoin.OnClickUIItem += HideMenu;
		btn_buyTurbo.OnClickUIItem += GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem += HideMenu;
		
		btn_bonusGame.OnClickUIItem += GUIManager.Instance.BonusGame;
		btn_bonusGame.OnClickUIItem += HideMenu;
	}
	
	protected override void Start () {

		// While FirstPlay is 0 or absent, the play button gets a pulsing circle; the coroutine
		// starts before base.Start runs.
		if (PlayerPrefs.GetInt("FirstPlay", 0) == 0) {
			StartCoroutine("CircleAnimation");
		}
		base.Start ();
	}
	
	void MoreGames()
	{
		AudioManager.Instance.PlayButtonTap();
		// More games are requested only when HelperClass reports a connection; the tap sound plays
		// either way.
		if (HelperClass.CheckInternetConnection()) {
			AdsManager.Instance.ShowChartboostMoreApps();
		}
	}
	
	void UnscribeEvent(){
		btn_play.OnClickUIItem -= GUIManager.Instance.Play;
		btn_play.OnClickUIItem -= HideMenu;
		
		btn_shop.OnClickUIItem -= GUIManager.Instance.Shop;
		btn_shop.OnClickUIItem -= HideMenu;
		
		btn_moreGames.OnClick -= MoreGames;
		
		btn_profile.OnClickUIItem -= GUIManager.Instance.Profile;
		btn_profile.OnClickUIItem -= HideMenu;
		
		btn_chalenge.OnClickUIItem -= GUIManager.Instance.Chalenge;
		
		btn_buyCoin.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_buyCoin.OnClickUIItem -= HideMenu;
		btn_buyTurbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem -= HideMenu;
		
		btn_bonusGame.OnClickUIItem -= GUIManager.Instance.BonusGame;
		btn_bonusGame.OnClickUIItem -= HideMenu;
	}
	
	public override void HideMenu (tk2dUIItem btn)
	{
		base.HideMenu(btn);
		// The base close runs first, then the handlers added in Awake are removed.
		UnscribeEvent();
	}

	protected override void DestroyObject ()
	{
		base.DestroyObject (); 
		GameObject.Destroy(this.gameObject);
	}
	
	
	/// <summary>
	/// Each frame the circle grows by 0.015 per axis and loses 0.01 alpha. At alpha zero it resets
	/// to scale zero and full alpha, so a cycle from full alpha lasts about 100 frames. It loops
	/// until the coroutine stops or the object is destroyed.
	/// </summary>
	IEnumerator CircleAnimation()
	{
		while (true)
		{
			playCircle.scale+= new Vector3(0.015f, 0.015f, 0.015f);
			
			Color tmpColor = playCircle.color;
			tmpColor.a -= 0.01f;
			playCircle.color = tmpColor;
			
			if (playCircle.color.a <= 0)
			{
				playCircle.scale = Vector3.zero;
				
				tmpColor.a = 1;
				playCircle.color = tmpColor;
			}
			yield return null;
			
		}
		
	}
	
	
}
