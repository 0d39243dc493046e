/*
 * Each frame eases the object toward a point radius away in a direction that rotates with
 * Time.time times spinSpeed, so it drifts in a circle.
 */
using UnityEngine;

public class MoveAround : MonoBehaviour
{
	public float radius;

	public float spinSpeed;

	private void Update()
	{
		Vector3 position = base.transform.position;
		base.transform.position = Vector3.Lerp(position, new Vector3(position.x + Mathf.Sin(Time.time * spinSpeed) * radius, position.y + Mathf.Cos(Time.time * spinSpeed) * radius, position.z), Time.deltaTime);
	}
}
