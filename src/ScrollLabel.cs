/*
 * Floats a label upward and along with the world scroll, then destroys it after about 50 frames.
 */
using UnityEngine;

public class ScrollLabel : MonoBehaviour {

    private float alpha = 1f;


	void Update () {
        Vector3 position = transform.position;
        transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed / 2f * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) * 2,
                                                                  position.y + 1.5f,
                                                                  position.z), Time.deltaTime);

        // alpha only counts frames here; it is never applied to the label's colour.
        alpha -= 0.01f;
        if (alpha < 0.5f)
        {
            Destroy(gameObject);
        }

	}
}
