/*
 * Shows five saved player statistics as text, read from PlayerPrefs. A missing key shows 0.
 */
using UnityEngine;

public class StatisticsMenu : MonoBehaviour 
{
	[SerializeField]
	tk2dTextMesh lastFlight;

	[SerializeField]
	tk2dTextMesh totalLength;

	[SerializeField]
	tk2dTextMesh bestCombo;

	[SerializeField]
	tk2dTextMesh wonChallenges;

	[SerializeField]
	tk2dTextMesh lastChallengePlace;

	// Use this for initialization
	void OnEnable()
	{
		// Reading in OnEnable refreshes the labels each time the panel is shown.
		lastFlight.text = PlayerPrefs.GetInt("LastFlight", 0).ToString();
		totalLength.text = PlayerPrefs.GetInt("TotalLength",0).ToString();
		bestCombo.text = PlayerPrefs.GetInt("BestCombo",0).ToString();
		wonChallenges.text = PlayerPrefs.GetInt("WonChallenges",0).ToString();
		lastChallengePlace.text = PlayerPrefs.GetInt("LastChallengePlace",0).ToString();
	}	
}
