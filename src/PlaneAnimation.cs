/*
 * Moves a plane with iTween through random phases: a straight run, a loop along a path, or flying
 * off. Each frame it also picks a sprite frame and positions for two fire sprites from the z
 * rotation. StartFly starts the first move, and the oncomplete of each move calls NextPhase, which
 * resets the rotation and picks the next phase. Start builds a reversed copy of deathLoopPath,
 * shifted to start at the origin, which MakeDeathLoop uses. The object destroys itself once |x|
 * exceeds 25, or when it is disabled.
 */
using UnityEngine;

public class PlaneAnimation : MonoBehaviour {
		public GameObject front;

		public tk2dSprite fireLeft;
		public tk2dSprite fireRight;
	
		/// <summary>
		/// Seven local positions, one per sprite frame; frame "animation_plane_0n" uses index n-1.
		/// </summary>
		public Vector2  [] fireLeftPosition = new Vector2 [7];
		public Vector2 [] fireRightPosition = new Vector2 [7];

		public Vector3 [] deathLoopPath;
		private Vector3 [] revertDeathLoopPath;

		private tk2dSprite spriteRenderer;
		public float planeAngle;


		public LoopGenerator loopGenerator;
		public bool flyRight;

		private int prevPhase;

		// Use this for initialization
		void Start () {
				spriteRenderer = GetComponent<tk2dSprite> ();

				revertDeathLoopPath = new Vector3[deathLoopPath.Length];

				float sx = 0;
				float sy = 0;

				// Element i is deathLoopPath[len-1-i] minus the last point, with z left as is. For
				// example, (0,0),(2,1),(4,0) becomes (0,0),(-2,1),(-4,0). An empty path gives an
				// empty array.
				for (int i = 0; i < deathLoopPath.Length; i++) {
						if (i == 0) {
								sx = deathLoopPath [deathLoopPath.Length - i - 1].x;
								sy = deathLoopPath [deathLoopPath.Length - i - 1].y;

								revertDeathLoopPath [i] = new Vector3 (0.0f, 0.0f);
						} else {
								revertDeathLoopPath [i] = deathLoopPath [deathLoopPath.Length - i - 1];
								revertDeathLoopPath [i].x -= sx;
								revertDeathLoopPath [i].y -= sy;
						}
				}
		}
	
		void Update () {

		// eulerAngles.z is in [0,360); this maps it to (-180,180], so 350 becomes -10.
		float angle = transform.rotation.eulerAngles.z;
		if (angle > 180) {
			angle -= 360;
		}

		AnimRotateHero (angle);


		
		// Removes planes that have gone more than 25 units to either side.
		if (Mathf.Abs(transform.position.x) > 25f)
		{
			Destroy(gameObject);
		}
		}

		private void AnimRotateHero(float targetAngle)
		{
				// Angles are grouped in 22.5° bands, and an angle shares a frame with its mirror
				// across ±90°. For example, 30 and 150 both give frame 3 and index 2. An angle
				// exactly on a band edge, such as 45 or 90, matches no branch, so the sprite and
				// fire positions from the previous frame stay.
				if ((targetAngle > -22.5 && targetAngle < 22.5) || (targetAngle > 157.5 || targetAngle < -157.5))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 4);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[3].x, fireLeftPosition[3].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[3].x, fireRightPosition[3].y, fireRight.transform.localPosition.z);
				}
				if ((targetAngle > 22.5 && targetAngle < 45) || (targetAngle > 135 && targetAngle < 157.5))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 3);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[2].x, fireLeftPosition[2].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[2].x, fireRightPosition[2].y, fireRight.transform.localPosition.z);
				}
				if ((targetAngle > 45 && targetAngle < 67.5) || (targetAngle > 112.5 && targetAngle < 135))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 2);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[1].x, fireLeftPosition[1].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[1].x, fireRightPosition[1].y, fireRight.transform.localPosition.z);
				}
				if ((targetAngle > 67.5 && targetAngle < 90) || (targetAngle > 90 && targetAngle < 112.5))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 1);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[0].x, fireLeftPosition[0].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[0].x, fireRightPosition[0].y, fireRight.transform.localPosition.z);
				}
				if ((targetAngle > -45 && targetAngle < -22.5) || (targetAngle > -157.5 && targetAngle < -135))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 5);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[4].x, fireLeftPosition[4].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[4].x, fireRightPosition[4].y, fireRight.transform.localPosition.z);
				}
				if ((targetAngle > -67.5 && targetAngle < -45) || (targetAngle > -135 && targetAngle < -112.5))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 6);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[5].x, fireLeftPosition[5].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[5].x, fireRightPosition[5].y, fireRight.transform.localPosition.z);
				}
				if ((targetAngle > -90 && targetAngle < -67.5) || (targetAngle > -112.5 && targetAngle < -90))
				{
						spriteRenderer.SetSprite("animation_plane_0" + 7);

						fireLeft.transform.localPosition = new Vector3(fireLeftPosition[6].x, fireLeftPosition[6].y, fireLeft.transform.localPosition.z);
						fireRight.transform.localPosition = new Vector3(fireRightPosition[6].x, fireRightPosition[6].y, fireRight.transform.localPosition.z);
				}
		}

		public void StartFly(bool direction)
		{
				flyRight = direction;

				if (!direction) {
						// This quaternion is a 180° turn about y, which maps local (x,y,z) to
						// world (-x,y,-z). Negating fireRight's local z keeps the sign of its
						// world depth offset; fireLeft is not changed.
						transform.rotation = new Quaternion (0, 1, 0, 0);

						Vector3 tmp = fireRight.transform.localPosition;
					tmp.z *= -1f;
					fireRight.transform.localPosition = tmp;
				}
				// Moves 5 to 10 units along x at speed 10, then calls NextPhase.
				iTween.MoveBy (gameObject, iTween.Hash ("x", Random.Range (5f, 10f), "easetype", "linear", "speed", 10f,
						"oncomplete", "NextPhase", "oncompletetarget", gameObject));
		}

		void ContinueFly()
		{
				iTween.MoveBy (gameObject, iTween.Hash ("x", Random.Range (5f, 10f), "easetype", "linear", "speed", 10f,
						"oncomplete", "NextPhase", "oncompletetarget", gameObject));
		}

		void MakeDeathLoop(bool revert)
		{
				// The path has the same length as deathLoopPath; both branches turn the offsets
				// into world points starting at the current position.
				var path = new Vector3[deathLoopPath.Length];

				if (revert) {
						for(int i = 0; i < revertDeathLoopPath.Length; i++)
						{
								if(i == 0)
								{
										path[i] = transform.position;
								} else {
										path[i] = revertDeathLoopPath[i] + transform.position;
								}
						}
				} else {

						for(int i = 0; i < deathLoopPath.Length; i++)
						{
								path[i] = deathLoopPath[i] + transform.position;
						}
				}

				iTween.MoveTo(gameObject, iTween.Hash("path", 
						path, "movetopath", true, "time", 1f, "easetype", "linear",
						"oncomplete", "NextPhase", "oncompletetarget", gameObject));

				// Resets the plane to face its flight direction before the spin starts.
				transform.rotation = new Quaternion(0, flyRight == true ? 0 : 1, 0.00001f, flyRight == true ? 1 : 0);
				
				// A 360° spin at 360°/s lasts about one second, which matches the 1 s path time.
				iTween.RotateBy(gameObject, iTween.Hash("z", 360f, "speed", 360f, "easetype", "linear", "onstart", "Log", "onstarttarget", gameObject, "onstartparams", "Try Rotate"));
		}

		void FlyAway()
		{
				// The target x of ±30 lies beyond the |x| > 25 limit checked in Update.
				iTween.MoveTo (gameObject, iTween.Hash ("x", 30f * (flyRight ? 1f : -1f), "speed", 20f, "easetype", "linear", "oncomplete", "Remove", "oncompletetarget", gameObject));
				BurstEnable ();
		}

		void NextPhase()
		{
				// Stops every tween still running on this object, such as the spin from a loop,
				// before the next phase starts.
				iTween.Stop (gameObject);

				transform.rotation = new Quaternion(0, flyRight == true ? 0 : 1, 0, flyRight == true ? 1 : 0);

				// The integer Random.Range excludes its upper bound, so this gives 0, 1 or 2. A
				// loop directly after a loop becomes a straight run; prevPhase starts at 0.
				int nextPhase = Random.Range (0, 3);

				if (prevPhase == 1 && nextPhase == 1) {
						nextPhase = 0;
				}
			
				switch (nextPhase) {

				case 0:
						ContinueFly();
						break;
				case 1:
						// Planes flying left use the reversed path.
						MakeDeathLoop(!flyRight);
						break;
				case 2:
						FlyAway();
						break;
				}

				prevPhase = nextPhase;
		}

		void Remove()
		{
				Destroy (gameObject);
		}
		
		void BurstEnable()
		{
				loopGenerator.isBurst = true;
				fireLeft.gameObject.SetActive (true);
				fireRight.gameObject.SetActive (true);

				// front is optional; the fire sprites are not null-checked.
				if(front != null)
				{
						front.SetActive(true);
				}
		}

		/// <summary>
		/// Planes are children of the generator, so deactivating that hierarchy destroys them.
		/// </summary>
		void OnDisable()
		{
		Destroy(gameObject);
		}
}
