/*
 * Scrolls a repeating background decoration at a fraction of the plane's speed and changes its
 * sprite at set distance intervals. When a piece leaves either side, it jumps by twice
 * distanceToTransfer. A new sprite number is picked near each multiple of distanceToChange but
 * only shown on the next left jump, so the change happens off screen.
 */
using UnityEngine;

public class ScrollDecoration : MonoBehaviour {

	private tk2dSprite spriteRenderer;
	[SerializeField]
	private string decorationsType;
	private int decorationsNumber;
	[SerializeField]
	private float xStartPosition;

	private bool decorationsChange = false;
	[SerializeField]
	private int countDecorations=2;
	[SerializeField]
	private float decorationsSpeedScaler=2;
	[SerializeField]
	private float distanceToTransfer=78;
	[SerializeField]
	private float distanceToChange=1000f;

	private bool decorationsChanged=true;

	void Awake (){
		// The PlayerPrefs key is decorationsType with a default of 1, and the sprite name is that
		// type, a space, then the number.
		decorationsNumber = PlayerPrefs.GetInt(decorationsType,1);
		spriteRenderer = GetComponent<tk2dSprite>();
		spriteRenderer.SetSprite(decorationsType+" "+decorationsNumber);

		Vector3 pos=transform.position;
		pos.x=xStartPosition;
		transform.position=pos;
	}
	void Update () {

		Vector3 pos = transform.position;
		float lastValueForTransfer = pos.x+distanceToTransfer;
		
		if(PlaneController.heroDied || PlaneController.getSelf(gameObject)==null)
		{
			// A Lerp with Time.deltaTime moves the piece by 0.2 * decorationsSpeedScaler *
			// deltaTime, a slow drift while the hero is dead or missing.
			transform.position = Vector3.Lerp(pos,new Vector3(pos.x-0.2f*decorationsSpeedScaler,pos.y,pos.z), Time.deltaTime);
			
			if(pos.x<-distanceToTransfer)
			{
				// The jump lands at pos.x + 2 * distanceToTransfer and keeps the overshoot: with
				// 78, x -79 becomes 77.
				transform.position = new Vector3(distanceToTransfer+lastValueForTransfer,transform.position.y,transform.position.z);
				pos = transform.position;
				transform.position = Vector3.Lerp(pos,new Vector3(pos.x-0.2f*decorationsSpeedScaler,pos.y,pos.z), Time.deltaTime);
			}
			
			return;
		}
		

		// This works out to moveSpeed * cos(planeAngle) * decorationsSpeedScaler / 4; a negative
		// value scrolls the piece the other way.
		float deltaDistance = PlaneController.getSelf(gameObject).moveSpeed/2 * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90) * 3.1415f / 180) / 2*decorationsSpeedScaler;

		
		transform.position = Vector3.Lerp(pos,new Vector3(pos.x-deltaDistance,pos.y,pos.z), Time.deltaTime);
		lastValueForTransfer = pos.x+distanceToTransfer;
		
		if(pos.x<-distanceToTransfer && deltaDistance>0)
		{
			transform.position = new Vector3(distanceToTransfer+lastValueForTransfer,transform.position.y,transform.position.z);
			pos = transform.position;
			transform.position = Vector3.Lerp(pos,new Vector3(pos.x-deltaDistance,pos.y,pos.z), Time.deltaTime);
			// A number picked earlier becomes visible here, and decorationsChange records that it
			// has been applied.
			if(decorationsChanged){
				decorationsChange = true;
				spriteRenderer.SetSprite(decorationsType+" "+decorationsNumber);
			}
		}

		float lastValueForTransferNegative = pos.x-distanceToTransfer;
		
		if(pos.x>distanceToTransfer && deltaDistance<0)
		{
			transform.position = new Vector3(-distanceToTransfer+lastValueForTransferNegative,transform.position.y,transform.position.z);
			pos = transform.position;
			transform.position = Vector3.Lerp(pos,new Vector3(pos.x-deltaDistance,pos.y,pos.z), Time.deltaTime);
		}

		float distance = PlaneController.hero.GetDistance();
		int idistance = (int)distance;	

		// If the plane passes the 10-unit window within one frame, no new number is picked for
		// that cycle. With countDecorations below 2 the number never changes; otherwise the loop
		// retries until the number differs.
		if(idistance % distanceToChange < 10 && !decorationsChanged)
		{
			decorationsChanged = true;
			int oldDecorationsNumber = decorationsNumber;
			if(countDecorations+1 > 2)
			{
				while(oldDecorationsNumber == decorationsNumber)
				{
					decorationsNumber = Random.Range(1,countDecorations+1);
				}
			}
			
		}
		
		// Both flags clear only after the sprite has been applied and the distance is more than
		// 100 into the interval, which allows the next pick.
		if(idistance % distanceToChange > 100 && decorationsChange){
			decorationsChange = false;
			decorationsChanged=false;
		}
	}
}
