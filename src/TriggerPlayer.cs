/*
 * Handles the plane's contacts. Clouds set the shared heroSlow flag while touched unless the plane
 * is bursting, and the death cloud clears it. Fuel tanks add fuel and vanish. Coins fly to the
 * coin label before getCoin credits one coin.
 */
using UnityEngine;

public class TriggerPlayer : MonoBehaviour {




	
	void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Cloud" && !PlaneController.heroSlow && !PlaneController.isBurst)
        {
            PlaneController.heroSlow = true;
        }

        if (other.tag == "deathCloud")
        {
            PlaneController.heroSlow = false;
        }

        if (other.tag == "tank")
        {
            AudioManager.Instance.PlayGameplayFuelSound();
            // Each tank adds 0.1 fuel scaled by HelperClass.FuelMultiplier; for example, a
            // multiplier of 2 gives 0.2.
            Burst.Instance.addFuel(0.1f * HelperClass.FuelMultiplier);

            other.gameObject.SetActive(false);
        }
		if (other.tag == "coin")
		{
            AudioManager.Instance.PlayGameplayCoinSound();
            ScrollBonus bonusComponent = other.gameObject.GetComponent<ScrollBonus>();
            bonusComponent.isGet = true;
            // ScaleBy multiplies, so the coin shrinks to 30% during its half-second flight to the
            // label. The collider is passed along as oncompleteparams for getCoin.
            iTween.ScaleBy(other.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.5f));
            iTween.MoveTo(other.gameObject, iTween.Hash("x", LevelGenerat.Instance.labels.GetComponentInChildren<CoinLabel>().transform.position.x, "y", LevelGenerat.Instance.labels.GetComponentInChildren<CoinLabel>().transform.position.y,
                "time", 0.5f, "easetype", "linear", "oncomplete", "getCoin", "oncompletetarget", gameObject, "oncompleteparams", other));
		}


	}

    void OnTriggerStay(Collider other)
    {
        // Stay sets slowness again on each physics step, so a cloud entered during a burst still
        // slows the plane once the burst ends. This is skipped after death.
        if (other.tag == "Cloud" && !PlaneController.isBurst)
        {
            if (PlaneController.heroDied)
                return;
            PlaneController.heroSlow = true;

        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Cloud" && PlaneController.heroSlow)
        {
            PlaneController.heroSlow = false;
        }
    }

    void getCoin(Object other)
    {
        // Unity's == on Object treats a destroyed collider as null, so a coin removed mid-flight
        // is not credited.
        if (other == null || PlaneController.getSelf(gameObject) == null)
        {
            return;
        }
        Collider col = other as Collider;
        PlaneController.getSelf(gameObject).getCoin(1);
        col.gameObject.SetActive(false);
    }
}
