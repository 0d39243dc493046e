/*
 * While the hero is alive, eases the object down by 3 and left by the plane's moveSpeed times
 * sin(planeAngle + 90°), with the angle converted from degrees to radians. It is destroyed past x
 * = -50 or when disabled.
 */
using UnityEngine;

public class MoveGameObjectDown : MonoBehaviour
{
	private void Update()
	{
		if (!PlaneController.heroDied)
		{
			Vector3 position = base.transform.position;
			base.transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(base.gameObject).moveSpeed * Mathf.Sin((PlaneController.getSelf(base.gameObject).planeAngle + 90f) * 3.1415f / 180f), position.y - 3f, position.z), Time.deltaTime);
			if (position.x < -50f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	private void OnDisable()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
