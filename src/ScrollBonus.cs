/*
 * Moves a bonus left at the plane's forward speed until it is collected, and hides it when a cloud
 * touches it or it scrolls past x -50.
 */
using UnityEngine;

public class ScrollBonus : MonoBehaviour {

	public bool isGet;
	
	void Update () {
		
		if( PlaneController.heroDied){
			return;
		}
		
		
		Vector3 pos = transform.position;
		if(!isGet)
		{
			// Deg2Rad converts degrees to radians, so the speed is scaled by cos(angle).
			float deltaDistance = PlaneController.getSelf(gameObject).moveSpeed * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle+90)* Mathf.Deg2Rad);
			transform.Translate(deltaDistance*Vector3.left*Time.deltaTime);
			
			if(pos.x<-50f)
			{
				gameObject.SetActive(false);
			}
		}
	}

	
	void OnTriggerEnter (Collider other)
    {
		if(other.tag=="Cloud")
        {
			// The flag is set on any cloud contact, even for a collected bonus. Only an
			// uncollected bonus lowers a count: coins for the "coin" tag, the tank count for any
			// other tag.
			BonusGenerator.flagGenerateOneBonus=true;
			if(!isGet)
            {
				if(tag=="coin")
                {
					BonusGenerator.Instance.countCoins--;
				}else
                {
					BonusGenerator.Instance.countTank--;
				}
				gameObject.SetActive(false);
			}
		}
	}	
}
