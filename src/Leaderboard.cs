/*
 * Shows one of three leaderboard panels at a time: Start hides week and mounth, and each ChangeTo
 * method activates its own panel and deactivates the other two.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour {

	public GameObject day;
	public GameObject week;
	public GameObject mounth;

	// Use this for initialization
	void Start () {
		week.SetActive (false);
		mounth.SetActive (false);
	}

	void ChangeToDay()
	{
		day.SetActive (true);
		week.SetActive (false);
		mounth.SetActive (false);
	}

	void ChangeToWeek()
	{
		day.SetActive (false);
		week.SetActive (true);
		mounth.SetActive (false);
	}

	void ChangeToMounth()
	{
		day.SetActive (false);
		week.SetActive (false);
		mounth.SetActive (true);
	}
}
