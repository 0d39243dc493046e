/*
 * Once at Start, sets the material color to white with the alpha set in the inspector.
 */
using UnityEngine;

public class CloudTransperent : MonoBehaviour
{
	public float alpha = 1f;

	private void Start()
	{
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
	}
}
