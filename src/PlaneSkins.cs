/*
 * Holds per-skin plane data and has no behaviour of its own: anchor transforms for the generators,
 * colliders, propeller, fire and flag sprites, start speed, a loop generator mode, and fire
 * position arrays that default to seven entries.
 */
using UnityEngine;

public class PlaneSkins : MonoBehaviour {
	public Transform loopGeneratorPosition;
	public Transform cutCloudGeneratorPosition;
	public BoxCollider planeCollider;
	public BoxCollider propellerCollider;
	public BoxCollider triggerCollider;
	public tk2dSprite propeller;
	public string nameTurboFireLeft;
	public tk2dSprite turboFireLeft;
	public string nameTurboFireRight;
	public tk2dSprite turboFireRight;
	public tk2dSprite flag;
	public Vector3[] propellerPosition;
	public SpriteRenderer front;
	public int loopGeneratorNumber=0;
	public float startSpeed = 20;
	public Vector2[] fireLeftPosition = new Vector2[7];
	public Vector2[] fireRightPosition = new Vector2[7];
}
