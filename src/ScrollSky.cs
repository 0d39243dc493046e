/*
 * Scrolls the sky texture sideways by the plane's horizontal heading, or slowly on its own while
 * the hero is dead.
 */
using UnityEngine;

public class ScrollSky : MonoBehaviour {

    
    private float offset;
    [Range(0f, 1f)]
    public float speed = 0.1f;

	void Update () {
        if (PlaneController.heroDied)
        {
            offset += Time.deltaTime * 0.05f;
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset % 1, 0);
            return;
        }
        offset += Time.deltaTime * speed * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f);

        // offset % 1 keeps the sign in C#, so a negative offset such as -1.3 gives -0.3.
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset % 1, 0);
	}
}
