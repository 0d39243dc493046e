/*
 * Destroys its game object delay seconds after Start begins; the default delay is one second.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterDelay : MonoBehaviour {

    [SerializeField]
    private float delay = 1f;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }
}
