/*
 * While an object tagged Player is inside this trigger, PlaneController's static autopilot and
 * screen-border flags stay true.
 */
using UnityEngine;

public class AutoPilot : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			PlaneController.isAutoPilot = true;
			PlaneController.positionInBorderOfScreen = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			PlaneController.isAutoPilot = false;
			PlaneController.positionInBorderOfScreen = false;
		}
	}
}
