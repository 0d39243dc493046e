/*
 * Spins the object about its up axis at a speed set by SpinLeft, SpinRight or StopSpinning.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	private float spinSpeed;
	
	void Update()
	{
		// Speed is in degrees per second, so 4 takes 90 seconds per turn.
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}

	void SpinLeft()
	{
		spinSpeed = 4f;
	}

	void SpinRight()
	{
		spinSpeed = -4f;
	}

	void StopSpinning()
	{
		spinSpeed = 0f;
	}
}
