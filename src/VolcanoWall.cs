/*
 * Ends the game and explodes the plane when a Player enters its trigger, and destroys itself when
 * disabled.
 */
using UnityEngine;

public class VolcanoWall : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
		{
			ScrollDeathCloud.Instance.GameOver(true);
            other.GetComponent<PlaneController>().Explosion();
		}
    }
	
	void OnDisable()
	{
		Destroy(gameObject);
	}
}
