/*
 * Animates a short-lived puff. It drifts with the scrolling world while rising or falling, grows
 * and then shrinks while spinning, and destroys itself once it is nearly gone.
 */
using UnityEngine;

public class ScrollCutCloud : MonoBehaviour {

    private int angle = 0;
    private bool scaleUp = true;
    public bool moveUp = true;
    private float velocityMoveUp = 5f;

    void Update()
    {
        if (!PlaneController.heroDied)
        {
            Vector3 position = transform.position;
            // The /2f and *2f cancel, so the horizontal target is moveSpeed × sin(planeAngle +
            // 90°) to the left. A level plane (angle 0) shifts it by the full moveSpeed.
            if (moveUp)
            {
                transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed / 2f * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) * 2f,
                                                                        position.y + velocityMoveUp,
                                                                        position.z), Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed / 2f * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) * 2f,
                                                                        position.y - velocityMoveUp,
                                                                        position.z), Time.deltaTime);
            }

        }

        // The vertical push starts at 5 and drops 0.1 each frame, so the rise or fall fades after
        // about 50 frames. It keeps decaying even while the hero is dead.
        if (velocityMoveUp > 0f)
        {
            velocityMoveUp -= 0.1f;
        }
        else
        {
            velocityMoveUp = 0f;
        }

        // Scale grows 0.1 per frame until x passes 1, then shrinks 0.025 per frame. Starting from
        // about 1.1, it takes some 42 frames to fall under 0.05 and be destroyed.
        if (scaleUp)
        {
            transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
            if (transform.localScale.x > 1f)
            {
                scaleUp = false;
            }
        }
        else
        {
            transform.localScale -= new Vector3(0.025f, 0.025f, 0.025f);
        }

        // angle climbs 10 degrees each frame and the rotation eases toward it, which gives a
        // steady spin.
        transform.rotation = Quaternion.Slerp(transform.rotation,
                                 Quaternion.Euler(0f, 0f, angle), Time.deltaTime * 10);
        angle += 10;

        if (transform.localScale.x < 0.05f)
        {
            Destroy(gameObject);
        }
    }
	
}
