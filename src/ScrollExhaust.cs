/*
 * Moves an exhaust puff back along the angle it spawned at while the world scrolls past. It fades
 * each frame and is destroyed once nearly transparent.
 */
using UnityEngine;

public class ScrollExhaust : MonoBehaviour {

    private float angle;
    [SerializeField]
    private tk2dSprite sprite;
    private float alpha = 1f;
    private float r =1f;
    private float g =1f;
    private float b =1f;
    public float speedOfMovement = 2f;
    public float speedOfDisapear = 0.1f;
	
	void Start () {
        angle = transform.rotation.eulerAngles.z;
	}
	
	void Update () {
        // Alpha keeps falling while the hero is dead, even though the colour is no longer written
        // then. At the default 0.1, the puff is destroyed on its tenth frame.
        alpha -= speedOfDisapear;
        if (!PlaneController.heroDied)
        {
            Vector3 position = transform.position;
            transform.position = Vector3.Lerp(position, new Vector3(position.x - speedOfMovement * Mathf.Cos(angle * Mathf.PI / 180) - PlaneController.getSelf(gameObject).moveSpeed / 2f * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) * 2                            ,
                                                                      position.y - speedOfMovement * Mathf.Sin(angle * Mathf.PI / 180),
                                                                      position.z), Time.deltaTime);
            sprite.color = new Color(r, g, b, alpha);
        }

        if (alpha < 0.05f)
        {
            Destroy(gameObject);
        }
	}
}
