/*
 * Moves the score label to world x 0 at start, keeping its y and z.
 */
using UnityEngine;

public class LabelsPosition : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh score;
	// Use this for initialization
	void Start ()
	{
		score.transform.position = 
			new Vector3(0, score.transform.position.y, score.transform.position.z);
	}
}
