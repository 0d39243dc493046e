/*
 * Spawns cloud prefabs in a 60 by 30 area from the generator about 60 times a second. A budget,
 * weightOfGenerate minus Cloud.weightOfScreen, decides whether and which prefab is spawned.
 * changeDifficult randomly trades budget for larger trigger radii, or shrinks the radius to add
 * budget. changeRadiusCollider writes that radius onto the prefabs, so later copies inherit it.
 * Restart resets both values, and Start stores the instance returned by getSomeGenerator.
 */
using UnityEngine;
using System.Collections;

public class GenerateCloud : MonoBehaviour
{
    private static GenerateCloud impl;
	public GameObject parentOfClouds;
    public GameObject[] objectPrefab;
    float radiusCollider = 4;
    GenerateCloud() { }

    public static GenerateCloud getSomeGenerator()
    {
        return impl;
    }

    public static int weightOfGenerate = 20;

    public void Restart()
    {
        weightOfGenerate = 20;
        radiusCollider = 4f;
        changeRadiusCollider(radiusCollider);
    }

    /// <summary>
    /// Edits the trigger capsules of the first four prefab assets themselves, so it needs at least
    /// four prefabs, each with a Cloud whose capsulaTrigger has a CapsuleCollider.
    /// </summary>
    public void changeRadiusCollider(float radiusCollider)
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject res = objectPrefab[i];
            Cloud cloud = res.GetComponent<Cloud>();
            CapsuleCollider sphere = cloud.capsulaTrigger.GetComponent<Collider>() as CapsuleCollider;
            sphere.radius = radiusCollider;
        }
    }

    public void changeDifficult()
    {
        var rnd = (int)(Random.value * 100);
        // About 21 in 100 calls with weight at least 30 grow the radius by 0.5 and cut weight by
        // 10; otherwise weight below 50 gains 5 while the radius shrinks by 0.25, so from 20 two
        // calls reach 30.
        if (rnd <= 20 && weightOfGenerate >= 30)
        {
            radiusCollider += 0.5f;
            changeRadiusCollider(radiusCollider);
            weightOfGenerate -= 10;
        }
        else
        {
            if (weightOfGenerate < 50)
            {
                radiusCollider -= 0.25f;
                changeRadiusCollider(radiusCollider);
                weightOfGenerate += 5;
            }
        }
    }

    void Start()
    {
        impl = this;
        changeRadiusCollider(radiusCollider);
    }

    void OnEnable()
    {
        StartCoroutine(SpawnObjects());
    }

    IEnumerator SpawnObjects()
    {
        System.Action<GameObject> createPrefab = delegate(GameObject prefab)
        {
            var instance = Instantiate(prefab,
                new Vector3(transform.position.x + Random.value * 60,
                    transform.position.y + Random.value * 30,
                    transform.position.z), Quaternion.identity);
            instance.transform.parent = parentOfClouds.transform;
            var cloud = instance.GetComponent<Cloud>();
            CapsuleCollider sphere = cloud.capsulaTrigger.GetComponent<CapsuleCollider>();
            // Each copy adds 0 to 1 to the radius it inherited from the prefab.
            sphere.radius += Random.value;
            
        };
        while (true)
        {
            if (!PlaneController.heroDied && Cloud.createCloud && PlaneController.generateCloud)
            {
                // With a margin over 4, rnd runs 1 to 13: 5 values pick prefab 3, 4 pick prefab 2,
                // 3 pick prefab 1 and 1 picks prefab 0.
                if (weightOfGenerate - Cloud.weightOfScreen > 4)
                {
                    var rnd = Random.Range(1, 14);
                    if (rnd >= 9 && rnd <= 13)
                        createPrefab(objectPrefab[3]);
                    if (rnd >= 5 && rnd <= 8)
                         createPrefab(objectPrefab[2]);
                    if (rnd >= 2 && rnd <= 4)
                        createPrefab(objectPrefab[1]);
                    if (rnd >= 0 && rnd <= 1)
                        createPrefab(objectPrefab[0]);
                }
                else
                    if (weightOfGenerate - Cloud.weightOfScreen > 0)
                    {
                        // With a margin of 1 to 4, an index from 1 up to the margin is drawn and
                        // clamped to the array; a margin of 3 picks prefab 1, 2 or 3.
                        var num = Random.Range(1, weightOfGenerate - Cloud.weightOfScreen + 1);
                        num = Mathf.Clamp(num, 0, objectPrefab.Length - 1);
                        createPrefab(objectPrefab[num]);
                    }
            }
            // About one frame at 60 frames per second.
            yield return new WaitForSeconds(0.016666668f);
        }

    }
}
