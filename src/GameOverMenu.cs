/*
 * Runs the end-of-run screen. It saves the finished run's score, coins, distance and best combo to
 * PlayerPrefs, unlocks score achievements, and counts the score and then the coins up on screen.
 * Unity calls Awake, then OnEnable, then Start, so OnEnable sets score and countCoins before
 * Start's coroutine posts the score. The score count-up ends in tweens that call startShowCoins,
 * which starts the coin count-up; when that finishes, the best score appears and disableCollider's
 * object is switched off. Each button that leaves the screen also runs HideMenu, which removes the
 * handlers, shrinks the parts and destroys the object 0.3 seconds later.
 */
using System.Collections;
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
	[SerializeField] private tk2dUIItem
		btn_home,
		btn_restart,
		btn_share,
		btn_topPlayers,
		btn_buyCoins,
		btn_buyTurbo;

	[SerializeField] private tk2dTextMesh highScore, facebookScore, comboScore, coinsScore;
	[SerializeField] private GameObject coin;
	[SerializeField] private GameObject[] animationParts;
	[SerializeField] private GameObject PleaseBuyPlanePopup;
	
	/// <summary>
	/// Its object is switched on in OnEnable and off only at the end of showCoins, so it stays
	/// active through both count-ups.
	/// </summary>
	[SerializeField] private BoxCollider disableCollider;
	
	/// <summary>
	/// runScore and runCoins hold the values currently shown during the count-ups; score and
	/// countCoins are their targets, read from PlaneController in OnEnable.
	/// </summary>
	private int runScore;
	private int score, countCoins, runCoins;
	/// <summary>
	/// Rest scales captured in Awake, so the scale-from tweens can start from multiples of the
	/// normal size.
	/// </summary>
	private Vector3 scaleScore, scaleCoin, scaleScoreCoin;
	
	void Awake(){
		// Each button adds its GUIManager action before HideMenu, and event handlers run in the
		// order they were added, so the action runs before this menu starts closing.
		btn_restart.OnClickUIItem += GUIManager.Instance.RestartEvent;
		btn_restart.OnClickUIItem += HideMenu;
		
		btn_share.OnClick += GUIManager.Instance.postFbScore;
		
		btn_buyCoins.OnClickUIItem += GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem += HideMenu;
		btn_buyTurbo.OnClickUIItem += GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem += HideMenu;
		
		btn_topPlayers.OnClickUIItem += GUIManager.Instance.ShowGameCenter;
		scaleScore = highScore.transform.localScale;
		scaleScoreCoin = coinsScore.transform.localScale;
		scaleCoin = coin.transform.localScale;
		
		// In a challenge run the menu warns when offline, hides top players, moves share to a
		// fixed position and sends home to ChalengeWithoutResult.
		if (GUIManager.gameStartFromChallenge) {
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				UIAlertController.Dialog(LanguageManager.Instance.StringForCurrentLanguage("Internet problem"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Please check your internet connection"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Retry"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Exit"), onDialogClose);
			}
			btn_topPlayers.gameObject.SetActive(false);
			btn_share.transform.localPosition = new Vector3(7.7f, 0, -1f);
			btn_home.OnClickUIItem += GUIManager.Instance.ChalengeWithoutResult;
			btn_home.OnClickUIItem += HideMenu;
		} else {
			btn_home.OnClickUIItem += GUIManager.Instance.MainMenu;
			btn_home.OnClickUIItem += HideMenu;
		}
		
		GameObject PleaseBuyPlane = Instantiate(PleaseBuyPlanePopup,new Vector3(0,0,-4), Quaternion.identity);
		PleaseBuyPlane.transform.parent = transform;
	}
	
	IEnumerator Start () {
		HelperClass.LeaderboardSentScore(PlaneController.getSelf(this.gameObject).getScore());
		foreach (GameObject part in animationParts) {
			iTween.ScaleFrom(part, iTween.Hash("x",0,"y",0,"z",0,"time",0.3f));
		}
		
		AdsManager.Instance.ShowChartboostInterstitial();
		// score is already set here because OnEnable runs before Start.
		yield return StartCoroutine(TrySendHighScore());
		print("TrySendHighScore is done");
	}
	
	/// <summary>
	/// Must remove exactly what Awake added; the home branch relies on gameStartFromChallenge
	/// having the same value it had in Awake.
	/// </summary>
	void UnscribeEvent(){
		btn_topPlayers.OnClickUIItem -= GUIManager.Instance.ShowGameCenter;
		
		if (GUIManager.gameStartFromChallenge) {
			btn_home.OnClickUIItem -= GUIManager.Instance.ChalengeWithoutResult;
			btn_home.OnClickUIItem -= HideMenu;
		} else {
			btn_home.OnClickUIItem -= GUIManager.Instance.MainMenu;
			btn_home.OnClickUIItem -= HideMenu;
		}
		
		btn_restart.OnClickUIItem -= GUIManager.Instance.RestartEvent;
		btn_restart.OnClickUIItem -= HideMenu;
		
		btn_share.OnClick -= GUIManager.Instance.postFbScore;
		
		btn_buyCoins.OnClickUIItem -= GUIManager.Instance.PurchaseShop;
		btn_buyCoins.OnClickUIItem -= HideMenu;
		btn_buyTurbo.OnClickUIItem -= GUIManager.Instance.TurboShop;
		btn_buyTurbo.OnClickUIItem -= HideMenu;
	}
	
	/// <summary>
	/// btn is not read, so onDialogClose can pass null. The 0.3 second shrink matches the wait in
	/// DestroyObject, so the object is removed once the tween ends.
	/// </summary>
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
	
	void OnEnable(){
		// Resets the reveal: the best score, combo and coin labels start hidden and appear in turn
		// as the count-ups proceed.
		disableCollider.gameObject.SetActive(true);
		facebookScore.gameObject.SetActive(false);
		
		ChangeStatistic();
		
		runScore = 0;
		score = PlaneController.getSelf(this.gameObject).getScore();
		// Unlocks every achievement whose threshold key is at most this score; with thresholds
		// 100, 500 and 1000, a score of 600 unlocks the first two. Thresholds reached earlier are
		// requested again on every game over.
		foreach(var i in HelperClass.achievementScore)
		{
			if(score >= i.Key)
				HelperClass.UnlockAchievement(i.Value);
		}
		
		runCoins = 0;
		countCoins = PlaneController.getSelf(this.gameObject).getCountOfCoins();
		comboScore.text = "x" + PlaneController.highestComboCounter.ToString();
		comboScore.gameObject.SetActive(false);
		LevelGenerat.Instance.mobileController.SetActive(false);
		coinsScore.gameObject.SetActive(false);
		
		// Stored best, 0 when the key is missing; facebookScore shows it unless this run beats it.
		int record = PlayerPrefs.GetInt("Player Score");
		
		facebookScore.text = record.ToString();
		
		if(score > record){
			PlayerPrefs.SetInt("Player Score", score);
			facebookScore.text = score.ToString();
			int countOfHighScore = PlayerPrefs.GetInt("CountOfHighScore", 0);
			countOfHighScore++;
			PlayerPrefs.SetInt("CountOfHighScore", countOfHighScore);
			// Counts new bests. The rate prompt appears on the 3rd, 6th, 8th, 10th and every later
			// even new best, because counts 2 and 4 are excluded and no odd count other than 3
			// matches.
			if(countOfHighScore == 3 || (countOfHighScore % 2 == 0 && countOfHighScore != 4 && countOfHighScore != 2)){
				string link = "market://details?id=com.example.jetgame";
				UIAlertController.RateUsPopUp(LanguageManager.Instance.StringForCurrentLanguage("Like this game?"),
				                              LanguageManager.Instance.StringForCurrentLanguage("Please rate to support future updates!"),
				                              LanguageManager.Instance.StringForCurrentLanguage("Rate app"), 
				                              LanguageManager.Instance.StringForCurrentLanguage("Later"),
				                              LanguageManager.Instance.StringForCurrentLanguage("No, thanks"),
				                              link, null);
			}
		}
		
		StartCoroutine(showScore());
		
		
	}
			
	
	/// <summary>
	/// LastFlight is always written, BestFlight and BestCombo only when beaten, and TotalLength
	/// grows by this run's distance truncated to an int.
	/// </summary>
	void ChangeStatistic(){
		PlayerPrefs.SetInt("LastFlight", PlaneController.getSelf(this.gameObject).getScore());
		if(PlaneController.getSelf(this.gameObject).getScore() > PlayerPrefs.GetInt("BestFlight", 0)){
			PlayerPrefs.SetInt("BestFlight", PlaneController.getSelf(this.gameObject).getScore());
		}
		
		int totalLength = PlayerPrefs.GetInt("TotalLength", 0);
		PlayerPrefs.SetInt("TotalLength", totalLength + (int) PlaneController.getSelf(this.gameObject).GetDistance());
		
		int bestCombo = PlayerPrefs.GetInt("BestCombo", 0);
		if(PlaneController.highestComboCounter > bestCombo){
			PlayerPrefs.SetInt("BestCombo", PlaneController.highestComboCounter);
		}
	}
	
	/// <summary>
	/// Counts runScore up to score, with a 0.01 second wait per step. The step is score/120
	/// truncated and is clamped on the last step. For example, a score of 1000 gives steps of 8 and
	/// reaches 1000 after 125 waits. Below 120 the step is 0, so the count goes up by one each
	/// time: a score of 50 takes 50 steps. A score of 0 skips the loop.
	/// </summary>
	IEnumerator showScore(){
		while(runScore < score){
			highScore.text = NumberToString(runScore);
			if((int)(score / 120f) != 0){
				if(runScore + (int)(score / 120f) > score){
					runScore = score;
				}
				else{
					runScore += (int)(score / 120f);
				}
			}
			else{
				runScore++;
			}
			yield return new WaitForSeconds(0.01f);
		}
		// The loop shows the value before each step, so the final value is written here.
		highScore.text = NumberToString(runScore);
		// Both tweens name startShowCoins as their oncomplete; only the first call starts showCoins.
		iTween.ScaleFrom(highScore.gameObject, iTween.Hash("x", scaleScore.x*2, "y", scaleScore.y*2,
		                                                   "time",1f,"oncomplete","startShowCoins", "oncompletetarget",this.gameObject));
		comboScore.gameObject.SetActive(true);
		iTween.ScaleFrom(comboScore.gameObject, iTween.Hash("x",scaleScore.x*2,"y",scaleScore.y*2,"time",1f,
		                                                    "oncomplete","startShowCoins", "oncompletetarget",this.gameObject));
		yield return null;
	}
	
	/// <summary>
	/// Only for logged-in challenge runs: it asks for user data every 0.2 seconds until
	/// userInfoGetted is set, then posts score to DailyScores.
	/// </summary>
	IEnumerator TrySendHighScore(){
		if(FacebookManager.IsLoggedIn && GUIManager.gameStartFromChallenge){
			while(!FacebookManager.shared().userInfoGetted){
				FacebookManager.shared().GetUserData();
				yield return new WaitForSeconds(0.2f);
			}
			BrainCloudManager.Instance.PostScore("DailyScores", score);
		}
	}
	
	void startShowCoins(){
		// The active label serves as the flag, and OnEnable hides it before each showing.
		if(coinsScore.gameObject.activeSelf) return;
		coinsScore.gameObject.SetActive(true);
		StartCoroutine(showCoins());
	}
	
	/// <summary>
	/// Unlike the score, coins always count by one, so n coins take n waits of 0.01 seconds.
	/// </summary>
	IEnumerator showCoins(){
		while(runCoins < countCoins){
			coinsScore.text = NumberToString(runCoins);
			runCoins++;
			yield return new WaitForSeconds(0.01f);
		}
		// Scales are set to one first; the tweens then run from 1.7 times the Awake scales down to
		// one, ignoring Time.timeScale.
		coinsScore.transform.localScale = Vector3.one;
		coin.transform.localScale = Vector3.one;
		
		coinsScore.text = NumberToString(runCoins);
		
		iTween.ScaleFrom(coinsScore.gameObject, iTween.Hash("x",scaleScoreCoin.x*1.7f,"y",scaleScoreCoin.y*1.7f,"time",1f,"ignoretimescale",true));
		iTween.ScaleFrom(coin, iTween.Hash("x",scaleCoin.x*1.7f,"y",scaleCoin.y*1.7f,"time",1f,"ignoretimescale",true));
		
		facebookScore.gameObject.SetActive(true);
		disableCollider.gameObject.SetActive(false);
		yield return null;
	}	
	
	
	/// <summary>
	/// Formats a non-negative number with a comma every three digits. 1234567 gives a count of 3
	/// groups, filled from the right as [1, 234, 567]. The first group is written unpadded and the
	/// rest are padded to three digits, giving 1,234,567; 1005 gives 1,005 and 0 gives 0.
	/// </summary>
	string NumberToString(int numberToDivide)
	{
		int tmp = numberToDivide;
		int count = 1;
		tmp /= 1000;
		while(tmp != 0)
		{
			count++;
			tmp /= 1000;
		}
		
		tmp = numberToDivide;
		int[] thousands = new int[count];
		for(int j = count; j > 0; j--)
		{
			thousands[j-1] = tmp % 1000;
			tmp /= 1000;
		}
		
		string strReturn = string.Empty;
		for(int i = 0; i < count; i++)
		{
			if(i == 0)
			{
				if(i != count - 1)
					strReturn += thousands[i].ToString() + ",";
				else
					strReturn += thousands[i].ToString();
			}
			else
			{
				if(i < count - 1)
					strReturn += ThousandToString(thousands[i]) + ",";
				else
					strReturn += ThousandToString(thousands[i]);
			}
		}
		
		return strReturn;
	}
	
	/// <summary>
	/// Pads a group to three digits: 5 becomes 005 and 42 becomes 042.
	/// </summary>
	string ThousandToString(int number)
	{
		number = number % 1000;
		if(number >= 0 && number < 10)
			return "00" + number.ToString();
		else if(number >= 10 && number < 100)
			return "0" + number.ToString();
		else
			return number.ToString();
	}
	
	/// <summary>
	/// Skips the running count-up to its end: the score first, and once the score has finished, the
	/// coins; the loop then ends on its next check.
	/// </summary>
	void ThrowShowResult()
	{
		if(runScore < score)
		{
			runScore = score;
		}	
		else
		{
			runCoins = countCoins;
		}
	}
	
	void ClickNoOnDialog()
	{
		onDialogClose(UIAlertController.DialogResult.NO);
	}
	
	/// <summary>
	/// YES acts as Retry: if still offline, the same dialog opens again with this method as its
	/// callback, so it repeats until the connection returns or Exit is chosen.
	/// </summary>
	void onDialogClose(UIAlertController.DialogResult result)
	{	
		switch (result)
		{
		case UIAlertController.DialogResult.YES:
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				UIAlertController.Dialog(LanguageManager.Instance.StringForCurrentLanguage("Internet problem"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Please check your internet connection"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Retry"),
				                         LanguageManager.Instance.StringForCurrentLanguage("Exit"), onDialogClose);
			}
			break;
		}
		case UIAlertController.DialogResult.NO:
		{
			// Stops the count-ups and TrySendHighScore; it runs before HideMenu, so the
			// DestroyObject coroutine that HideMenu starts is not cancelled.
			StopAllCoroutines();
			GUIManager.Instance.MainMenu(btn_home, true);
			HideMenu(null);
			break;
		}
		}
	}
}
