/*
 * Keeps the static cutCloud flag true while the propeller overlaps a Cloud-tagged collider; after
 * death, stays no longer refresh it. Leaving a cloud or disabling the propeller clears the flag.
 */
using UnityEngine;

public class TriggerPropeller : MonoBehaviour {

    public static bool cutCloud = false;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cloud")
        {
            cutCloud = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Cloud")
        {
            if (PlaneController.heroDied)
                return;
            cutCloud = true;

        }
    }

    /// <summary>
    /// Leaving one of several clouds clears the flag until the next stay refresh sets it again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Cloud")
        {
            cutCloud = false;
        }
    }

    void OnDisable()
    {
        cutCloud = false;
    }
}
