/*
 * A drop rises 20 units at speed 10 with iTween and calls its own Destroy method at the end, and
 * Fall lowers it the same way at half speed. Touching the Player while the hero lives ends the
 * game, stops the tween, plays the drop animation, explodes the plane and removes the drop after
 * 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class VolcanoDrop : MonoBehaviour
{
	private float height;
	[SerializeField]
	private tk2dSpriteAnimator dropAnimator;
	private bool explosion;

	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !PlaneController.heroDied)
		{ 
			ScrollDeathCloud.Instance.GameOver(true);
			iTween.Stop(gameObject);
			explosion = true;
			StartCoroutine("Explosion");
			other.GetComponent<PlaneController>().Explosion();
		}
    }

    void Awake()
    {
        // Replaces the serialized reference with the animator on this same object.
        dropAnimator = GetComponent<tk2dSpriteAnimator>();
    }

    // Use this for initialization
    void Start()
    {
		height = 20;
        iTween.MoveBy(gameObject, iTween.Hash("y", height, "speed", 10f, "easetype", iTween.EaseType.linear,
								 "oncompletetarget", gameObject, "oncomplete", "Destroy" )); 		 							 
    }
	
	void Fall() {
		iTween.MoveBy(gameObject, iTween.Hash("y", -height, "speed", 5f, "easetype", iTween.EaseType.linear,
								 "oncompletetarget", gameObject, "oncomplete", "Destroy" )); 		 							 
	}
	
	void Destroy() {
		// The explosion flag leaves removal to the Explosion coroutine once a hit has happened.
		if (!explosion) {
			Destroy(gameObject);
		}
	}
	
	IEnumerator Explosion() {
		dropAnimator.Play();
		yield return new WaitForSeconds(0.05f);
		Destroy(gameObject);
	}
}
