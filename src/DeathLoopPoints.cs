/*
 * Grows the object to 1.5 times its starting scale over 0.5 s. Its oncomplete callback then
 * shrinks it to zero in 0.25 s.
 */
using UnityEngine;

public class DeathLoopPoints : MonoBehaviour
{
	private void Start()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", base.transform.localScale.x * 1.5f, "y", base.transform.localScale.y * 1.5f, "time", 0.5f, "oncomplete", "pulseOff", "oncompletetarget", base.gameObject));
	}

	private void pulseOff()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.25f));
	}
}
