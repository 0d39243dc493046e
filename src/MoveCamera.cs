/*
 * Shakes the camera while a burst has over a tenth of a tank, and otherwise puts it back at (0, 0,
 * -10).
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	
	int counterShake = 0;
	bool shakeIt = true;
	
	private void Update(){
		
		if(Burst.Instance == null)
		{
			return;
		}

		if(PlaneController.isBurst && !PlaneController.heroDied){
			if(Burst.Instance.getVolumeOfTank() > 0.1f){
				if(shakeIt){
					iTween.ShakePosition(gameObject, iTween.Hash("x", -0.6f , "time", 0.1f));
				}else{
					iTween.ShakePosition(gameObject, iTween.Hash("x", -0.2f , "time", 0.1f));
				}
				counterShake++;
				// Strong shakes last for the first 61 burst frames, then weaker ones until the
				// burst ends and the counter resets.
				if(counterShake > 60){
					shakeIt = false;
				}
			}
		}
		else{
			// While paused, shake tweens are stopped but the counter is kept, so resuming keeps
			// the same strength.
			if(Time.timeScale == 0){
				iTween.Stop(gameObject);
				gameObject.transform.position = new Vector3(0, 0, -10);
			}
			else{
				counterShake = 0;
				shakeIt = true;
				gameObject.transform.position = new Vector3(0, 0, -10);
			}
		}
	}
}
