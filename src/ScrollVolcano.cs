/*
 * Moves a volcano left at the full world scroll speed, moveSpeed × sin(planeAngle + 90°). It
 * freezes while the hero is dead and is destroyed past x = -50 or when disabled.
 */
using UnityEngine;

public class ScrollVolcano : MonoBehaviour {

	void Update () {
        if (PlaneController.heroDied)
        {
            return;
        }
        Vector3 position = transform.position;
        transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f), 
                                                                  position.y,
                                                                  position.z), Time.deltaTime);

        if (position.x < -50f)
        {
            Destroy(gameObject);
        }
	}

    void OnDisable()
    {
        Destroy(gameObject);
    }
}
