/*
 * Lets other code switch the blink object on or off, and forces it off every frame while
 * RainGenerator.dropRain is false.
 */
using UnityEngine;

public class BlinkLights : MonoBehaviour
{
	public GameObject blink;

	private void Update()
	{
		if (!RainGenerator.dropRain)
		{
			blink.SetActive(false);
		}
	}

	public void blinkOn()
	{
		blink.SetActive(true);
	}

	public void blinkOff()
	{
		blink.SetActive(false);
	}
}
