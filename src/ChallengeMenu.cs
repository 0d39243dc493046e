/*
 * Challenge popup whose buttons pass their clicks on to GUIManager and close the menu. The restart
 * button and the start/buy group are optional, and each is null-checked in both Awake and
 * UnscribeEvent. The parts scale in on Start; closing removes the handlers, scales the parts out
 * and destroys the object after 0.3 s.
 */
using System.Collections;
using UnityEngine;

public class ChallengeMenu : MonoBehaviour {
	
	[SerializeField]
	private tk2dUIItem btn_back;
	[SerializeField]
	private tk2dUIItem btn_restart;
	[SerializeField]
	private tk2dUIItem btn_start;
	[SerializeField]
	private tk2dUIItem btn_buyCoins;
	[SerializeField]
	private tk2dUIItem btn_buyTurbo;
	[SerializeField]
	private GameObject[] animationParts;
	
	public bool resultMenu;
	/// <summary>
	/// GUIManager.Instance has to exist already when Awake runs, because its handlers are attached
	/// here.
	/// </summary>
	void Awake(){
		btn_back.OnClickUIItem += GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem += HideMenu;
		
		if(btn_restart != null)
			btn_restart.OnClickUIItem += GUIManager.Instance.RestartEvent;
		
		// A non-null btn_start is taken to mean that btn_buyCoins and btn_buyTurbo are also
		// assigned, since they are used without their own checks.
		if(btn_start != null){
			btn_start.OnClickUIItem += GUIManager.Instance.Play;
			btn_buyCoins.OnClickUIItem += GUIManager.Instance.PurchaseShop;
			btn_buyCoins.OnClickUIItem += HideMenu;
			btn_buyTurbo.OnClickUIItem += GUIManager.Instance.TurboShop;
			btn_buyTurbo.OnClickUIItem += HideMenu;
		}
	}
	void Start(){
		foreach(var item in animationParts){
			iTween.ScaleFrom(item, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}
	}
	
	private void UnscribeEvent (){
		btn_back.OnClickUIItem -= GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem -= HideMenu;
		
		if(btn_restart != null)
			btn_restart.OnClickUIItem -= GUIManager.Instance.RestartEvent;
		
		if(btn_start != null){
			btn_start.OnClickUIItem -= GUIManager.Instance.Play;
			btn_start.OnClickUIItem -= HideMenu;
			btn_buyCoins.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
			btn_buyCoins.OnClickUIItem -= HideMenu;
			btn_buyTurbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
			btn_buyTurbo.OnClickUIItem -= HideMenu;
		}
	}
	
	/// <summary>
	/// Lets callers that have no button close the menu.
	/// </summary>
	public void HideMenu() {
		HideMenu (null);
	}
	
	private void HideMenu(tk2dUIItem btn){
        // The handlers are removed before the tweens, so a click during the 0.3 s fade cannot fire
        // GUIManager actions a second time.
        Handheld.StopActivityIndicator();
        UnscribeEvent();
		foreach(var item in animationParts){
			iTween.ScaleTo(item, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}
		StartCoroutine ("DestroyObject");
	}
	
	IEnumerator DestroyObject(){
		yield return new WaitForSeconds (0.3f);
		Destroy (gameObject);
	}

    public void FBDontLoggin(){
	    HideMenu(null);
	}
}
