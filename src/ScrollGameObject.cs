/*
 * Scrolls a decoration at a scaled share of the world speed. It is destroyed past x = -50 or when
 * disabled.
 */
using UnityEngine;

public class ScrollGameObject : MonoBehaviour {

    [SerializeField]
    private float decorationsSpeedScaler;

	void Update ()
    {
        Vector3 position = transform.position;
        // With the hero dead or no plane found, it drifts at a fixed 0.2 × decorationsSpeedScaler,
        // and the -50 cleanup check is never reached.
        if (PlaneController.heroDied || PlaneController.getSelf (gameObject) == null) {
            transform.position = Vector3.Lerp (position, new Vector3 (position.x - 0.2f * decorationsSpeedScaler,
				position.y,
				position.z), Time.deltaTime);
			return;
		}
            // The net target is moveSpeed × sin(planeAngle + 90°) / 4 × decorationsSpeedScaler,
            // which is a quarter of the world scroll at scaler 1.
            transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed / 2f * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) / 2 * decorationsSpeedScaler,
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
