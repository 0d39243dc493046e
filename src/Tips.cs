/*
 * Waits until LanguageManager has downloaded its dictionary, then shows one of four localized
 * tips. It advances a PlayerPrefs counter so that each run shows the next tip.
 */
using UnityEngine;
using System.Collections;

public class Tips : MonoBehaviour {

	private tk2dTextMesh label;
   
	private int countTips = 4;

	// Use this for initialization
	IEnumerator Start () {
		// Polls every 0.02 seconds, and the label is fetched only after this wait.
		while (!LanguageManager.Instance.DictionaryDownloaded) {
			yield return new WaitForSeconds(0.02f);
		}

		label = GetComponent<tk2dTextMesh> ();

		int numberTips = PlayerPrefs.GetInt ("NumberTips", 0);
		switch (numberTips) {
		case 0:
			{
				label.text =LanguageManager.Instance.StringForCurrentLanguage("Tip1");
				break;
			}
		case 1:
			{
				
				label.text =LanguageManager.Instance.StringForCurrentLanguage("Tip2");
				break;
			}
		case 2:
			{
				
				label.text =LanguageManager.Instance.StringForCurrentLanguage("Tip3");
				break;
			}
		case 3:
			{
				
				label.text =LanguageManager.Instance.StringForCurrentLanguage("Tip4");
				break;
			}
		};

		// The counter wraps, so index 3 is followed by 0. A stored value outside 0 to 3 leaves the
		// text unchanged but is still advanced and wrapped.
		numberTips++;
		numberTips %= countTips;
		PlayerPrefs.SetInt ("NumberTips", numberTips);
	}
}
