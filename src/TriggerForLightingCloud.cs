/*
 * Calls lightCloud on every Cloud-tagged collider that enters this trigger.
 */
using UnityEngine;

public class TriggerForLightingCloud : MonoBehaviour {

	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cloud")
        {
            Cloud cloud = other.GetComponent<Cloud>();
            cloud.lightCloud();
        }
    }
}
