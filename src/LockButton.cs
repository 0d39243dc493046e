/*
 * On Awake, moves this object by offsetX when the screen width is exactly 1136.
 */
using UnityEngine;

public class LockButton : MonoBehaviour
{
	[SerializeField]
	private float offsetX = 0;

	void Awake()
	{
		if (Screen.width == 1136) {
			transform.position += new Vector3 (offsetX, 0, 0);
		}
	}
}
