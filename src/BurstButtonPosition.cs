using UnityEngine;

public class BurstButtonPosition : MonoBehaviour
{
	Rect ScreenExtents
	{
		get
		{
			return tk2dCamera.Instance.ScreenExtents;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// The collider is half the screen wide and shifted right by half its width, so its left
		// edge sits at the object's origin.
		BoxCollider bc = GetComponent<BoxCollider>();
		Vector3 bcSize = bc.size;
		bcSize.x = this.ScreenExtents.width / 2;
		bc.size = bcSize;
		bc.center = (Vector3.right * bcSize.x) /2;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
