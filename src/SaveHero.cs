/*
 * Runs a save-me popup with a three-second countdown. Awake wires the buttons, and Update
 * refreshes the seconds label every 60 frames. At 180 frames Update shows game over and hides the
 * popup. Watching a video ad pauses the countdown until AdsManager reports whether the ad
 * completed. The no-argument HideMenu unsubscribes the buttons, scales the popup to zero over 0.3
 * seconds and then destroys it.
 */
using UnityEngine;
using System.Collections;

public class SaveHero : MonoBehaviour {

	[SerializeField] private tk2dUIItem btn_buyCoins;
	[SerializeField] private tk2dUIItem btn_saveHero;
	[SerializeField] private tk2dUIItem btn_watchVideoAndSaveHero;
	public tk2dTextMesh timeRemaining;
	public tk2dTextMesh needCoin;

	private bool shrinkedPrice = false;

	private int timeLeft = 3;
	private bool isStop = false;
	private int timer;
	private float startScaleBar;

	void Awake () {
		btn_saveHero.OnClickUIItem += GUIManager.Instance.ClickSaveHero;
		// HideMenu here resolves to the tk2dUIItem overload, which only deactivates the popup and
		// so runs OnDisable.
		btn_saveHero.OnClickUIItem += HideMenu;
		btn_buyCoins.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem += HideMenu;
		btn_watchVideoAndSaveHero.OnClickUIItem += WatchVideo;
	}

	// Use this for initialization
	void Start () {
		AudioManager.Instance.PlaySaveMeSound ();
		isStop = false;
   		timer = 0;
		timeLeft = 3;
		rescribeTimeLabel();
	}

	// Update is called once per frame
	void Update () {
		// Removes any PauseMenu on every frame while this popup exists, even while the countdown
		// is paused.
		PauseMenu menu = FindObjectOfType<PauseMenu>();
		if (menu != null) {
			Destroy(menu.gameObject);
		}

		if (isStop ) {
			return; 
		}

		// timer counts frames, not seconds, so the label drops at frames 60, 120 and 180. The
		// three seconds hold only at 60 frames per second.
		timer += 1;
		if (timer % 60 == 0){
				timeLeft -=1;
				rescribeTimeLabel(); 
		}

		if (timer >= 3 * 60) {
			if(PlaneController.getSelf(this.gameObject) != null){
				PlaneController.getSelf(this.gameObject).burstOff();
			}

			GUIManager.Instance.showGameOver();
			HideMenu();
			isStop = true;

		}
	}

	private void rescribeTimeLabel(){
	
		this.timeRemaining.text = timeLeft + " " + LanguageManager.Instance.StringForCurrentLanguage ("Sec");
	}

	public bool Restart(){
		// Resets only when no frame has been counted yet. Otherwise it returns false and changes
		// nothing.
		if (timer <= 0) {
			timer = 0;
			timeLeft = 3;
			rescribeTimeLabel();
			return true;
		}

		return false;
	}


	void UnscribeEvent() {
		btn_saveHero.OnClickUIItem -= GUIManager.Instance.ClickSaveHero;
		btn_saveHero.OnClickUIItem -= HideMenu;
		btn_buyCoins.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem -= HideMenu;
		btn_watchVideoAndSaveHero.OnClickUIItem -= WatchVideo;
	}

	private void HideMenu() {
		UnscribeEvent();
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		StartCoroutine("DestroyObject");
	}

	private void HideMenu(tk2dUIItem btn) {
		gameObject.SetActive(false);
	}

	private void WatchVideo(tk2dUIItem btn) {
		AudioManager.Instance.PlayButtonTap();
		// The countdown pauses only while the ad call returns true.
		isStop = AdsManager.Instance.VungleShowAds();
	}

	private void AdsWatched(bool completed)
	{
		// An unfinished ad resumes the countdown where it stopped.
		if (!completed) {
			isStop = false;
			return;
		}

		Destroy(btn_watchVideoAndSaveHero.gameObject);
		PlayerPrefs.SetInt("VideoAdsWatched", 1);
		GUIManager.Instance.ClickSaveHero(btn_saveHero);
		HideMenu();
	}

	private IEnumerator DestroyObject() {
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}

	void OnEnable() {
		AdsManager.Instance.OnVideoAdsWatched += AdsWatched;
		this.btn_saveHero.transform.localScale = Vector3.one;
		gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.3f));
		// A price above 999 anchors the label left at a fixed x. Above 9999 and above 99999 the
		// scale shrinks by a further 0.1 each time. shrinkedPrice keeps later enables from
		// shrinking it again.
		needCoin.text = PlayerPrefs.GetInt("SaveHeroPrice", 50).ToString();
		if (PlayerPrefs.GetInt("SaveHeroPrice", 50) > 999 && !shrinkedPrice) {
			needCoin.anchor = TextAnchor.MiddleLeft;
			var thisPos = needCoin.transform.localPosition;
			thisPos.x = -0.8769152f;
			needCoin.transform.localPosition = thisPos;
			if (PlayerPrefs.GetInt("SaveHeroPrice", 50) > 9999) {
				needCoin.scale -= new Vector3(0.1f, 0.1f, 0.1f);
			}
			if (PlayerPrefs.GetInt("SaveHeroPrice", 50) > 99999) {
				needCoin.scale -= new Vector3(0.1f, 0.1f, 0.1f);
			}
			shrinkedPrice = true;
		}
	}

	void OnDisable() {
		if (AdsManager.Instance != null) {
			AdsManager.Instance.OnVideoAdsWatched -= AdsWatched;
		}
	}
}
