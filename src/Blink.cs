/*
 * Hides its own object on every even-numbered Update, so each activation shows it for two frames.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
	private int timer;

	private void Update()
	{
		timer++;
		if (timer % 2 == 0)
		{
			base.gameObject.SetActive(false);
		}
	}
}
