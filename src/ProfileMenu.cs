/*
 * Profile screen with sound and notification switches plus back and share buttons. Awake sets each
 * switch's on and off objects from the stored state, and a click flips that state and both objects
 * together. Back also closes the menu with a 0.3 second shrink.
 */
using System.Collections;
using UnityEngine;

public class ProfileMenu : MonoBehaviour {
	
	[Header("Buttons")]
	[SerializeField] private tk2dUIItem btn_back;
	[SerializeField] private tk2dUIItem btn_statistic;
	[SerializeField] private tk2dUIItem btn_settings;
	[SerializeField] private tk2dUIItem btn_shareFacebook;
	[Header("SoundSwitcher")]
	[SerializeField] private tk2dUIItem btn_sound;
	
	[SerializeField] private GameObject offStateSound;
	[SerializeField] private GameObject onStateSound;
	[Header("NotificationsSwitcher")]
	[SerializeField] private tk2dUIItem btn_notification;
	
	[SerializeField] private GameObject offStateNotifications;
	[SerializeField] private GameObject onStateNotifications;
	
	[Header("Menus")]
	[SerializeField] private GameObject statistics;
	[SerializeField] private GameObject settings;
	
	[SerializeField] private GameObject[] animationParts;
	
	
	void Awake(){
		btn_back.OnClickUIItem += GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem += HideMenu;

		btn_shareFacebook.OnClick += GUIManager.Instance.postFbScore;
		
		btn_sound.OnClick += Sound;
		// Sound defaults to 1 (on) when the key is absent; any other stored value shows the off
		// state.
		int soundState = PlayerPrefs.GetInt ("Sound", 1);
		if (soundState == 1) {
			onStateSound.SetActive(true);
			offStateSound.SetActive(false);
		} else {
			onStateSound.SetActive(false);
			offStateSound.SetActive(true);
		}
		btn_notification.OnClick += Notifications;
		onStateNotifications.SetActive(HelperClass.NotificationsEnabled);
		offStateNotifications.SetActive(!HelperClass.NotificationsEnabled);
	}
	
	void Start () {
		foreach (GameObject part in animationParts) {
			iTween.ScaleFrom(part, iTween.Hash("x",0,"y",0,"z",0,"time",0.3f));
		}
	}
	
	void UnscribeEvent(){
		btn_back.OnClickUIItem -= GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem -= HideMenu;
		
		btn_shareFacebook.OnClick -= GUIManager.Instance.postFbScore;
		btn_sound.OnClick -= Sound;
		btn_notification.OnClick -= Notifications;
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
	/// Settings and Statistic each show one panel and hide the other, so at most one of the two
	/// panels is visible after either call.
	/// </summary>
	void Settings(){
		AudioManager.Instance.PlayButtonTap();
		settings.SetActive(true);
		statistics.SetActive(false);
	}
	
	void Statistic(){
		AudioManager.Instance.PlayButtonTap();
		statistics.SetActive(true);
		settings.SetActive(false);
	}
	
	void Sound(){
		AudioManager.Instance.PlayButtonTap();
		
		int i = PlayerPrefs.GetInt ("Sound", 1);
		// Flips the stored value: 1 becomes 0 and mutes background music, and 0 becomes 1 and
		// unmutes it. The new value is saved last.
		i = ++i % 2;
		 
		if ( i == 0) {
			AudioManager.Instance.MuteBackgroundMusic();
			onStateSound.SetActive(false);
			offStateSound.SetActive(true);
		} else {
			AudioManager.Instance.UnmuteBackgroundMusic();
			onStateSound.SetActive(true);
			offStateSound.SetActive(false);
		}
		
		PlayerPrefs.SetInt ("Sound", i);
	}
	
	void Notifications(){
		AudioManager.Instance.PlayButtonTap();
		
		// The static flag drives both switch objects; turning it off also cancels every scheduled
		// local notification.
		HelperClass.NotificationsEnabled = !HelperClass.NotificationsEnabled;

		onStateNotifications.SetActive(HelperClass.NotificationsEnabled);
		offStateNotifications.SetActive(!HelperClass.NotificationsEnabled);
		
		if (!HelperClass.NotificationsEnabled) {
			AndroidNotificationManager.instance.CancelAllLocalNotifications();
		}
	}
}
