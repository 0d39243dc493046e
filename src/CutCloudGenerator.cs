/*
 * While enabled, spawns pairs of loop prefabs 3 units nearer in z whenever the hero is alive and
 * TriggerPropeller.cutCloud is set. Each pair is parented to LoopStorage, with one copy marked to
 * move up and the other down.
 */
using UnityEngine;
using System.Collections;

public class CutCloudGenerator : MonoBehaviour
{
	public GameObject prefabBlueLoop;
	public GameObject LoopStorage;

	void OnEnable ()
	{
		StartCoroutine (SpawnObjects ());
	}

	IEnumerator SpawnObjects ()
	{
		while (true) {
			var multiplier = 1f;
			if (PlaneController. isBurst)
				multiplier = 2;
			if (!PlaneController.heroDied && TriggerPropeller.cutCloud) {
				var tmp = Instantiate (prefabBlueLoop,
					new Vector3 (transform.position.x, transform.position.y,
					             transform.position.z - 3),
					prefabBlueLoop.transform.rotation);
				tmp.transform.parent = LoopStorage.transform;
				var cloud = tmp.GetComponent <ScrollCutCloud> ();
				cloud.moveUp = true;
				var tmp2 = Instantiate (prefabBlueLoop,
					new Vector3 (transform.position.x, transform.position.y,
					             transform.position.z - 3),
					prefabBlueLoop.transform.rotation);
				tmp2.transform.parent = LoopStorage.transform;
				cloud = tmp2.GetComponent <ScrollCutCloud> ();
				cloud.moveUp = false;
			}
			
			// The rate is 5 to 11 per second, a 0.09 to 0.2 second wait, doubled during a burst.
			yield return new WaitForSeconds (1.0f / ((Random.value * 6 + 5) * multiplier));
		}
	}
}
