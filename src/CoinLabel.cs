/*
 * Finds the CoinLabel on first use and caches it; pulse scales it to 1.3 times over 0.1 seconds
 * and back.
 */
using UnityEngine;

public class CoinLabel : MonoBehaviour
{
	private static CoinLabel myInstance;
	private Vector3 scaleCoin;
	
	void Start()
	{
		scaleCoin = gameObject.transform.localScale;
	}

	public static CoinLabel Instance
	{
		get
		{
			if (myInstance == null)
				myInstance = (CoinLabel)FindObjectOfType(typeof(CoinLabel));
			return myInstance;
			
		}
	}
	public void pulse()
	{
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", scaleCoin.x * 1.3f,
			"y", scaleCoin.y * 1.3f,
			"time", 0.1f,
			"easetype", "linear",
			"oncomplete", "pulseOff",
			"oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Invoked by name by iTween's oncomplete; it restores the scale recorded in Start.
	/// </summary>
	private void pulseOff()
	{
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", scaleCoin.x,
			"y", scaleCoin.y,
			"easetype", "linear",
			"time", 0.1f));
	}
}
