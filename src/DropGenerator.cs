/*
 * Each instance adds itself to a shared static count in Start, then emits drops slightly nearer in
 * z forever, faster as more generators exist.
 */
using UnityEngine;
using System.Collections;

public class DropGenerator : MonoBehaviour
{		
	public GameObject dropPrefab;
	public static int countOfVolcanoStationedInGame = 0;

    void Start()
    {
        StartCoroutine("GenerateDrop");
        countOfVolcanoStationedInGame++;
    }

    IEnumerator GenerateDrop()
    {
        while (true)
        {
			GameObject tmp = Instantiate(dropPrefab, transform.position - new Vector3(0, 0, 0.32f), Quaternion.identity);
			tmp.transform.parent = transform;
			// The count is read each loop: with 1 the wait is 3 seconds, with 2 to 4 it is 1
			// second, and with 5 or more 0.75 seconds; nothing here decrements it.
			if (countOfVolcanoStationedInGame < 2)
				yield return new WaitForSeconds(3);
			if (countOfVolcanoStationedInGame > 1  && countOfVolcanoStationedInGame < 5)
				yield return new WaitForSeconds(1);
			if (countOfVolcanoStationedInGame > 4)
				yield return new WaitForSeconds(0.75f);
        }
    }
}
