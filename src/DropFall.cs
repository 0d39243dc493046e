/*
 * A raindrop. Start gives it a random width up to 0.5 and a length up to 23. Update eases it down
 * and left, and the drop is destroyed once it falls below y = -12.
 */
using UnityEngine;

public class DropFall : MonoBehaviour
{
	private void Start()
	{
		float x = UnityEngine.Random.value * 0.5f;
		base.transform.localScale = new Vector3(x, UnityEngine.Random.value * 23f, 1f);
	}

	private void Update()
	{
		Vector3 position = base.transform.position;
		base.transform.position = Vector3.Lerp(position, new Vector3(position.x - 20f, position.y - 20f, position.z), Time.deltaTime);
		if (position.y < -12f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
