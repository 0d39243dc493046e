/*
 * Moves clouds left at the plane's forward speed plus their own selfSpeed and destroys them past x
 * -50; Cloud-tagged ones are first removed from the death cloud storage.
 */
using UnityEngine;

public class ScrollCloud : MonoBehaviour {
	[SerializeField]
	private float selfSpeed;
	
	void Update () {
		
		if( PlaneController.heroDied){
			return;
		}
		
		
		float deltaDistance = PlaneController.getSelf(gameObject).moveSpeed * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle+90)* Mathf.Deg2Rad)+selfSpeed;
		transform.Translate(deltaDistance*Vector3.left*Time.deltaTime);
		
		if(transform.position.x<-50f)
        {
			if(tag=="Cloud")
			{
				DeathCloudGenerator.Instance.RemoveCloudFromStorage(gameObject);
			}
			Destroy(gameObject);
		}
	}

}
