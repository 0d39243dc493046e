/*
 * Plays a spinning pop effect that scrolls with the world, grows past scale 1, shrinks away and
 * destroys itself. Touching a cloud turns it black.
 */
using UnityEngine;

public class ScrollLoop : MonoBehaviour {

    private int angle = 0;
    private float alpha = 1f;
    private float r = 1f;
    private float g = 1f;
    private float b = 1f;
    private bool scaleUp = true;

	void Update () {

        if (!PlaneController.heroDied)
        {
            Vector3 position = transform.position;
            // Uses the same world-scroll target as the other effects: moveSpeed × sin(planeAngle +
            // 90°) to the left.
            transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed / 2f * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) * 2,
                                                                      position.y,
                                                                      position.z), Time.deltaTime);

            // The colour is rewritten on each live frame, so once a cloud sets r, g and b to 0,
            // the effect stays black.
            GetComponent<Renderer>().material.color = new Color(r, g, b, alpha);

        }

        // Scale grows 0.1 per frame until x passes 1, then shrinks 0.025 per frame until it is
        // under 0.05.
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


        transform.rotation = Quaternion.Slerp(transform.rotation,
                                 Quaternion.Euler(0f, 0f, angle), Time.deltaTime * 10);
        angle += 10;

        if (transform.localScale.x < 0.05f)
        {
            Destroy(gameObject);
        }

	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cloud")
        {
            r = 0;
            g = 0;
            b = 0;
            GetComponent<Renderer>().material.color = new Color(r, g, b, alpha);
        }
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }
}
