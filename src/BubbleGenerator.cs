/*
 * Forever from Start, spawns a bubble every half second at a small random offset around this
 * object, parented to it.
 */
using UnityEngine;
using System.Collections;

public class BubbleGenerator : MonoBehaviour
{
	public GameObject[] bubble;
	
	// Use this for initialization
	void Start ()
	{
	    StartCoroutine ("CreateBubble");
	}
	
	IEnumerator CreateBubble ()
	{
	    while (true) {
	        // The integer Random.Range excludes its upper bound, so only the first two prefabs are
	        // used.
	        var tmp = Instantiate (bubble [Random.Range (0, 2)], transform.position + new Vector3 (Random.Range (-0.7f, 0.7f),
			Random.Range (-0.07f, 0.07f), -0.1f), Quaternion.identity);
	        tmp.transform.parent = transform;
	        yield return new WaitForSeconds (0.5f);
	    }
	}
}
