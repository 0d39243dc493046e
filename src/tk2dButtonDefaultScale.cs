/*
 * Resets the object's local scale to one whenever this component is disabled.
 */
using UnityEngine;

public class tk2dButtonDefaultScale : MonoBehaviour
{
	private void OnDisable()
	{
		base.transform.localScale = Vector3.one;
	}
}
