/*
 * While enabled, a coroutine spawns a random plane prefab every 4.5 s. Each plane is placed at
 * this object's position, with x mirrored by a random sign and y raised 0 to 4 units, and is
 * parented here. A positive sign makes the plane fly right, a negative one left, and each plane's
 * loopGenerator receives LoopStorage. Disabling stops the spawning and switches LoopStorage off
 * and on again.
 */
using UnityEngine;
using System.Collections;

public class PlaneAnimationGenerator : MonoBehaviour {

		[SerializeField] GameObject[] prefabPlane;
		[SerializeField] GameObject LoopStorage;

		void OnEnable()
		{	
				StartCoroutine ("GeneratePlane");
		}

		void OnDisable()
		{
				// Stopping by name works only because the coroutine was started by the same string
				// name.
				StopCoroutine ("GeneratePlane");

				if(LoopStorage != null)
				{
						LoopStorage.SetActive(false);
						LoopStorage.SetActive(true);
				}
		}

		IEnumerator GeneratePlane()
		{
				while (true) {
			

						float sign = Mathf.Sign (Random.Range (-1f, 1f));

						if (sign == 0) {
								sign = 1;
						}

						Vector3 pos = transform.position;
						pos.x *= sign;

						GameObject tmp = prefabPlane [Random.Range (0, prefabPlane.Length)];

						tmp = Instantiate (tmp, pos + new Vector3 (0, Random.Range (0f, 4f),-0.01f), Quaternion.identity);

						tmp.transform.parent = transform;	

						if(sign > 0)
						{
						
						tmp.GetComponent<PlaneAnimation>().StartFly(true);
						tmp.GetComponent<PlaneAnimation>().loopGenerator.LoopStorage = LoopStorage;
						}
					else
					{
						tmp.GetComponent<PlaneAnimation>().StartFly(false);
						tmp.GetComponent<PlaneAnimation>().loopGenerator.LoopStorage = LoopStorage;
					}

						yield return new WaitForSeconds (4.5f);
				}
		}
}
