/*
 * Runs the daily bonus wheel. OnEnable turns the wheel to a random angle, fills its DailyBonus
 * segments through GenerateBonus and starts a countdown that ticks once a second. A spin saves the
 * next allowed time in the "CollectBonusDate" pref, shared with BonusButtonAlert, and then turns
 * the wheel. It makes three linear turns, eases onto a randomly chosen segment and calls RollEnd,
 * which grants that segment's prize.
 */
using System;
using UnityEngine;

public class BonusCircleManager : MonoBehaviour
{
	
	[SerializeField]
	private Transform circle;
	[SerializeField]
	private tk2dUIItem btn_spin;
	[SerializeField]
	private GameObject blockCollider;
	[SerializeField]
	private GameObject congratulation;
	[SerializeField]
	private GameObject sun;
	private DailyBonus[] segments;
	private tk2dTextMesh btn_text;
	public float deg;

	DateTime CollectNextBonusDate{
		get {
			long temp = PlayerPrefsX.GetLong("CollectBonusDate");
			DateTime dt = DateTime.FromBinary (temp);
			return dt;
		}

		set {
			PlayerPrefsX.SetLong("CollectBonusDate", value.ToBinary());
		}
	}

	/// <summary>
	/// Given in minutes: 1440 minutes is a 24-hour wait between spins.
	/// </summary>
	private static double BonusTime = 1440;

	private void GenerateBonus ()
	{
		// Shuffling changes which segment holds which prize each time the wheel is enabled.
		segments.Shuffle ();
		int index = 0;
		// This looks for the highest plane index whose pref exists, with -1 meaning unset; it
		// stays at 0 if none is set.
		for (int i = HelperClass.Planes.Length - 1; i >= 0; i--) {
			if (PlayerPrefs.GetInt (HelperClass.Planes [i], -1) > -1) {
				index = i;
				break;
			}
		}
		int coinsRange = 4;
		int anotherRange = 4;
		
		// Prices are based on Planes[4] up to index 4 and on the plane before the found one after
		// that, e.g. index 2 uses Planes[4] and index 6 uses Planes[5].
		string currentplaneName = HelperClass.Planes [index < 4 ? 4 : index - 1];
		
		int planeCost = int.Parse (ConfigManager.Instance.configDict [currentplaneName + "Price"].ToString ());
		int tankPrice = int.Parse (ConfigManager.Instance.configDict ["PriceOfOneTank"].ToString ());
		// If the found plane is not one of the last two, the tank prizes shrink from 4 to 3, which
		// leaves one more segment for the plane prize.
		if (index < HelperClass.Planes.Length - 2) {
			anotherRange = 3;
		}
		
		float[] coinsPercent = new float[] { 0.1f, 0.2f, 0.3f, 0.5f };
		for (int i = 0; i < segments.Length; i++) {
			DailyBonus seg = segments [i];
			if (i < coinsRange) {
				// The first four segments hold 10, 20, 30 and 50 percent of the plane price, e.g.
				// a price of 1000 gives 100, 200, 300 and 500 coins.
				int cashValue = (int)(coinsPercent [i] * planeCost);
				seg.SetValue (DailyBonus.Type.Coin, cashValue);
			} else if (i < coinsRange + anotherRange) {
				// Tank prizes use the same percentages converted to tanks and truncated; e.g. 1000
				// * 0.1 / 300 is 0.33, which becomes 0 and is then clamped up to 1.
				int tankValue = (int)(coinsPercent [i - coinsRange] * planeCost / tankPrice);
				tankValue = Mathf.Clamp (tankValue, 1, int.MaxValue);
				seg.SetValue (DailyBonus.Type.Tank, tankValue);
			} else {
				// The remaining segments offer the next plane in the list, so the amount holds a
				// plane index rather than a count.
				seg.SetValue (DailyBonus.Type.Plane, index + 1);
			}
		}
	}

	void OnEnable ()
	{
		btn_spin.OnClickUIItem += Btn_spin_OnClickUIItem;
		btn_text = btn_spin.GetComponentInChildren<tk2dTextMesh> ();
		circle.rotation = Quaternion.Euler (Vector3.forward * UnityEngine.Random.value * 360);
		segments = circle.GetComponentsInChildren<DailyBonus> ();
		blockCollider.SetActive (false);
		congratulation.SetActive (false);
		sun.gameObject.SetActive (false);
		GenerateBonus ();
		CheckBtnState ();
		CancelInvoke ("CountDown");
		InvokeRepeating ("CountDown", 0, 1);
	}

	void OnDisable ()
	{
		CancelInvoke ("CountDown");
		btn_spin.OnClickUIItem -= Btn_spin_OnClickUIItem;
	}

	private void Btn_spin_OnClickUIItem (tk2dUIItem obj)
	{
		// The deadline is written before CheckBtnState so that the button is disabled straight
		// away.
		CollectNextBonusDate = DateTime.Now.AddMinutes (BonusTime);
		CheckBtnState ();
		CancelInvoke ("CountDown");
		InvokeRepeating ("CountDown", 0, 1);
		Notification ();
		// The blocking collider stays on until RollEnd, which keeps input off the screen while the
		// wheel is turning.
		blockCollider.SetActive (true);
		int winSeg = UnityEngine.Random.Range (0, segments.Length);
		//fin deg
		float winDeg = 360 - segments [winSeg].transform.localEulerAngles.z;
		// The amount is given in full turns, so the wheel makes three linear turns in 2 s and then
		// eases onto winDeg in 1 s before RollEnd gets the segment index.
		iTween.RotateBy (circle.gameObject, iTween.Hash ("time", 2, "amount", Vector3.forward * 3, "easetype", iTween.EaseType.linear, "oncompleteparams", circle.gameObject, "oncomplete", new Action<GameObject> ((val) => {
			deg = winDeg;
			iTween.RotateTo (circle.gameObject, iTween.Hash ("time", 1, "z", deg, "easetype", iTween.EaseType.easeOutExpo, "oncompletetarget", gameObject, "oncomplete", "RollEnd", "oncompleteparams", winSeg));
		})));
	}

	private void CheckBtnState ()
	{
		// The button can be clicked only once the deadline is reached; CountDown replaces the
		// "Spin" text every second until then.
		btn_spin.GetComponent<Collider> ().enabled = DateTime.Now >= CollectNextBonusDate;
		btn_text.text = "Spin";
	}

	private void RollEnd (int index)
	{
		blockCollider.SetActive (false);
		DailyBonus bonus = segments [index];
		switch (bonus.bonusType) {
		case DailyBonus.Type.Coin:
			HelperClass.CountOfAllCoins += bonus.bonusAmount;
			break;
		case DailyBonus.Type.Tank:
			HelperClass.CountOfTanks += bonus.bonusAmount;
			break;
		case DailyBonus.Type.Plane:
			// Every plane pref above 0 is reset to 0 and the won plane is set to 1, which leaves
			// it as the only plane above 0.
			var plane = HelperClass.Planes [bonus.bonusAmount];
			HelperClass.BoughtPlane = plane;
			foreach (var item in HelperClass.Planes) {
				if (PlayerPrefs.GetInt (item, -1) > 0) {
					PlayerPrefs.SetInt (item, 0);
				}
			}
			PlayerPrefs.SetInt (plane, 1);
			congratulation.SetActive (true);
			break;
		}
		winShine (bonus.gameObject);
	}

	private void winShine (GameObject segment)
	{
		Vector3 temp = segment.transform.localPosition;
		temp.z = -1.5f;
		segment.transform.localPosition = temp;
		sun.gameObject.SetActive (true);
		sun.transform.localScale = Vector3.one * 0.8f;
		// The sun pulses between 0.8 and full scale and also keeps rotating, both on endless
		// loops.
		iTween.ScaleTo (sun, iTween.Hash ("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		iTween.RotateBy (sun, iTween.Hash ("z", 1f, "speed", 10f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}

	private void CountDown ()
	{
		TimeSpan dt = CollectNextBonusDate - DateTime.Now;
		// One hour or more shows hours and minutes, e.g. "02:05 h"; under an hour shows minutes
		// and seconds, e.g. "45:30 m".
		string str = string.Format ("{0:D2}:{1:D2} h", dt.Hours, dt.Minutes);

		if (dt.TotalHours < 1) {
			str = string.Format ("{0:D2}:{1:D2} m", dt.Minutes, dt.Seconds);
		}

		// Once the deadline passes, the button is re-enabled and the repeating call stops.
		if (dt.TotalMilliseconds <= 0) {
			CheckBtnState ();
			CancelInvoke ("CountDown");
		} else
			btn_text.text = str;
	}

	private void Notification ()
	{
		if (!HelperClass.NotificationsEnabled)
			return;
		// The notification is scheduled for the same deadline under the "dailySpin" id, and only
		// when notifications are enabled.
		HelperClass.Notification (CollectNextBonusDate, "Your daily bonus is waiting for you! Come back and win great prizes", "dailySpin");
	}
}
