/*
 * Provides DestroySelf, which destroys the object this component is attached to.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
	private void DestroySelf()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
