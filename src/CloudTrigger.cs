/*
 * Handles contact between two clouds with different numbers. If exactly one of them has isCreate
 * set, the cloud without it is destroyed. When both flags match, neither cloud is touched.
 */
using UnityEngine;

public class CloudTrigger : MonoBehaviour {

    public Cloud parentCloud;


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cloud")
        {
            Cloud cloud = other.GetComponent<Cloud>();
            if (cloud.numberOfCloud != parentCloud.numberOfCloud) { 
                if (cloud.isCreate && !parentCloud.isCreate)
                {
                    Destroy(parentCloud.gameObject);
                }
                else if (parentCloud.isCreate && !cloud.isCreate)
                {
                    Destroy(other.gameObject);
                }
            }
        }
    }
}
