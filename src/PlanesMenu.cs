/*
 * Plane screen: back returns to the shop and the buy buttons open the coin or turbo shop, each
 * then closing this menu with a 0.3 second shrink before destruction.
 */
using System.Collections;
using UnityEngine;

public class PlanesMenu : MonoBehaviour {
	[SerializeField] private tk2dUIItem
		btn_back,
		btn_buyCoins,
		btn_buyTurbo;

	[SerializeField] private GameObject[] animationParts;
	[SerializeField] private GameObject congratulation;
	
	void Awake(){
		btn_back.OnClickUIItem += GUIManager.Instance.Shop;
		btn_back.OnClickUIItem += HideMenu;

		btn_buyCoins.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem += HideMenu;
		
		btn_buyTurbo.OnClickUIItem += GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem += HideMenu;
	}
	
	void Start () {
		foreach (GameObject part in animationParts) {
			iTween.ScaleFrom(part, iTween.Hash("x",0,"y",0,"z",0,"time",0.3f));
		}
	}
	
	/// <summary>
	/// Does from code what a coins button click does, passing btn_buyCoins as the sender, so the
	/// same menu change and close happen.
	/// </summary>
	public void GoToPurchaseMenu()
	{
		GUIManager.Instance.PurchaseShop(btn_buyCoins);
		HideMenu(btn_buyCoins);
	}
	
	void UnscribeEvent(){
		btn_back.OnClickUIItem -= GUIManager.Instance.Shop;
		btn_back.OnClickUIItem -= HideMenu;
		
		btn_buyCoins.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem -= HideMenu;
		
		btn_buyTurbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem -= HideMenu;
	}

	void HideMenu(tk2dUIItem btn){
		UnscribeEvent();
		foreach (GameObject part in animationParts) {
			iTween.ScaleTo(part, iTween.Hash("x",0,"y",0,"z",0,"time",0.3f));
		}
		StartCoroutine("DestroyObject");
	}
	
	IEnumerator DestroyObject(){
		yield return new WaitForSeconds(0.3f);
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// Only activates the congratulation object; nothing here hides it again.
	/// </summary>
	public void CreateCongratulation()
	{
		congratulation.SetActive(true);
	}
}
