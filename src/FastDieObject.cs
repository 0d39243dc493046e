/*
 * Destroys its object lifeTime seconds after Start, using a coroutine started by name.
 */
using System.Collections;
using UnityEngine;

public class FastDieObject : MonoBehaviour
{
	public float lifeTime;

	private void Start()
	{
		StartCoroutine("DieAfter");
	}

	private IEnumerator DieAfter()
	{
		yield return new WaitForSeconds(lifeTime);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
