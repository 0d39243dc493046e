/*
 * Swings back and forth in a looping ping-pong rotation. When the Player touches it, it destroys
 * itself, plays the item sound and grants 100 coins.
 */
using UnityEngine;

public class Parachute : MonoBehaviour
{
	private void Start()
	{
		iTween.RotateTo(base.gameObject, iTween.Hash("z", 20f, "speed", 20f, "easetype", "linear", "looptype", "pingpong"));
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			UnityEngine.Object.Destroy(base.gameObject);
			AudioManager.Instance.PlayGameplayItemSound();
			PlaneController.getSelf(base.gameObject).getCoin(100);
		}
	}
}
