/*
 * loginFB starts the Facebook login through GUIManager, then deactivates this popup.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LoginInFBPopup : MonoBehaviour {

	public LoginInFBPopup () {
	}
	
	private void HideSelf()
	{
		this.gameObject.SetActive(false);
	}
	
	private void loginFB()
	{
		GUIManager.Instance.fbLogin();
		HideSelf();
	}
}
