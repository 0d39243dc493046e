/*
 * Shows an exclamation mark as soon as the stored daily-bonus time has passed, and schedules it to
 * appear when that time comes while the object is enabled.
 */
using System;
using UnityEngine;

public class BonusButtonAlert : MonoBehaviour
{
	
	[SerializeField]
	private GameObject	exclamation_mark;
	

	/// <summary>
	/// This reads the same "CollectBonusDate" key, stored with ToBinary, that BonusCircleManager
	/// writes when the wheel is spun.
	/// </summary>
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

	private void UseTimeEnd(){
		exclamation_mark.SetActive (true);
	}

	void OnEnable ()
	{
		exclamation_mark.SetActive(DateTime.Now > CollectNextBonusDate );
		CancelInvoke ("UseTimeEnd");
		// The delay is the time left until the bonus, for example 3600 seconds when one hour
		// remains.
		Invoke ("UseTimeEnd", (float)(CollectNextBonusDate - DateTime.Now).TotalSeconds);
	}
	void OnDisable ()
	{
		CancelInvoke ("UseTimeEnd");
	}
}
