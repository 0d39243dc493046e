/*
 * While enabled, spawns a random decoration prefab every 1 to 2.5 seconds at the prefab's own
 * stored position and rotation, skipping spawns while the hero is dead.
 */
using UnityEngine;
using System.Collections;

public class DecorationGenerator : MonoBehaviour
{
    [SerializeField]
    GameObject[] decorationPrefabs;

    void OnEnable()
    {
        // Started by name so the string StopCoroutine in OnDisable can find it.
        StartCoroutine("GenerateDecoration");
    }

    IEnumerator GenerateDecoration()
    {
        while (true)
        {
            if (!PlaneController.heroDied)
            {
                var prefab = decorationPrefabs[Random.Range(0, decorationPrefabs.Length)];
                var dec = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
                dec.transform.parent = transform;
                // Activated explicitly so templates kept inactive appear once copied.
                dec.SetActive(true);
            }
            yield return new WaitForSeconds(Random.Range(1, 2.5f));
        }
    }
        
    void OnDisable()
    {
        StopCoroutine("GenerateDecoration");
    }
}
