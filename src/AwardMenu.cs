/*
 * Shows the end-of-challenge prize popup: its parts scale in on Start and a sun sprite spins every
 * frame. A single click on the collect button runs CollectPrize and then HideMenu, in the order
 * Awake subscribed them. Together they credit the coins for the player's place, scale the popup
 * out and destroy it after the 0.3 s tween.
 */
using UnityEngine;
using System.Collections;

public class AwardMenu : MonoBehaviour {

	[SerializeField]
	private tk2dUIItem btn_collectPrize;
	[SerializeField]
	private GameObject[] animationParts;
	public tk2dTextMesh awardCount;
	[SerializeField]
	private GameObject sun;
	/// <summary>
	/// This must be set before the button is clicked, because CollectPrize reads it to pick the
	/// award.
	/// </summary>
	[HideInInspector] public int playerPlace;
	void Awake(){
		btn_collectPrize.OnClickUIItem += CollectPrize;
		btn_collectPrize.OnClickUIItem += HideMenu;
	}
	void Start(){
		foreach(var item in animationParts){
			iTween.ScaleFrom(item, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
		}
	}
	void Update(){
		float speedRotation = 10f;
		Quaternion q = sun.transform.localRotation;
		Vector3 euler = q.eulerAngles;
		// The angle drops by 10 degrees per second, so the sun turns clockwise at the same speed
		// at any frame rate.
		euler += new Vector3(0,0,-Time.deltaTime * speedRotation);
		q = Quaternion.Euler(euler);
		sun.transform.localRotation = q; 
	}
	
	private void CollectPrize(tk2dUIItem btn){
	    AudioManager.Instance.PlayButtonTap();
		// Unsubscribing first means a second click cannot credit the award again.
		btn_collectPrize.OnClickUIItem -= CollectPrize;
		HelperClass.CountOfAllCoins += ConfigManager.Instance.GetAward(playerPlace);
		// Only places 1 to 3 count as a won challenge; 0 and places above 3 still get the coin
		// award.
		if(playerPlace > 0 && playerPlace <= 3){
			int wonChallenges = PlayerPrefs.GetInt("WonChallenges", 0);
			wonChallenges++;
			PlayerPrefs.SetInt("WonChallenges", wonChallenges);		
		}
		PlayerPrefs.SetInt("CollectToday", 1);
    }
    public void HideMenu(tk2dUIItem btn)
    {

        UnscribeEvent();
        foreach (var item in animationParts)
        {
            iTween.ScaleTo(item, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f));
        }
        StartCoroutine ("DestroyObject");
    }
    private void UnscribeEvent (){
        btn_collectPrize.OnClickUIItem -= HideMenu;
    }
    /// <summary>
    /// The wait matches the 0.3 s scale-out tween, so the object is destroyed only once its parts
    /// have shrunk.
    /// </summary>
    IEnumerator DestroyObject(){
        yield return new WaitForSeconds (0.3f);
        Destroy (gameObject);
    }
}
