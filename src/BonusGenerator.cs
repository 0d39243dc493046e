/*
 * Spawns coin and tank pickups in random rows while a game runs, and drops a parachute each time
 * the plane's distance grows past a threshold. Update starts the SpawnObjects coroutine once, when
 * the static gameStart flag turns true. That coroutine calls optimize, which places items obtained
 * from getCachedObject. getCachedObject reactivates an inactive pooled instance with a matching
 * tag, or creates one, and counts it. OnDisable hides the pool and clears generateStart so the
 * next enable starts spawning again. It also resets the parachute distance unless the plane holds
 * an EffectOfTransition child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BonusGenerator : MonoBehaviour
{
    List<ScrollBonus> cachedObject = new List<ScrollBonus>();
    public int countCoins;
    public int countTank;
    public ScrollBonus[] objectPrefab;

    public static bool generateBonus=false;
    public GameObject parachutePrefab;
    public static  bool gameStart = false;
    bool generateStart;
    public static bool flagGenerateOneBonus = false;

    private static BonusGenerator myInstance;
    public static BonusGenerator Instance
    {
        get
        {
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(BonusGenerator)) as BonusGenerator;
            return myInstance;
        }
    }

    private float distanceOfPlaneWhenGenerateParachute;
    /// <summary>
    /// A parachute appears once the truncated distance exceeds the last parachute distance by more
    /// than this, so starting from 0 the first appears at 4751.
    /// </summary>
    private float distanceForNextParachute = 4750;

    void Update()
    {
        if (gameStart && !generateStart)
        {
            generateStart = true;
            startGenerate();
        }
        if (gameStart)
        {
            int distance = (int) PlaneController.hero.GetDistance();
            if (distance - distanceOfPlaneWhenGenerateParachute > distanceForNextParachute)
            {
                distanceOfPlaneWhenGenerateParachute = distance;
                // The parachute is spawned 20 units above the generator and parented to it.
                GameObject parachute = Instantiate(parachutePrefab, transform.position + Vector3.up * 20, Quaternion.identity);
                parachute.transform.parent = transform;
            }
        }
    }

    void startGenerate()
    {
        countCoins = 0;
        countTank = 0;
        StartCoroutine(SpawnObjects());
    }

    void OnDisable()
    {
        print("coins for level: " + countCoins);
        print("tank for level: " + countTank);
        foreach (ScrollBonus obj in cachedObject)
        {
            if (obj != null)
                obj.gameObject.SetActive(false);
        }
        generateStart = false;
        PlaneController plane = PlaneController.getSelf(gameObject);
        if ( plane != null && plane.GetComponentInChildren<EffectOfTransition>()==null)
        {        
            distanceOfPlaneWhenGenerateParachute = 0;
        }
            
    }

    public Transform getCachedObject(string tag="coin")
    {
        ScrollBonus obj = null;
        try
        {
            // First throws InvalidOperationException when no inactive instance has the tag, and
            // the catch uses that to grow the pool; any tag other than "coin" creates
            // objectPrefab[1].
            obj = cachedObject.First(
                delegate(ScrollBonus obj1)
                {
                    return (obj1 != null) && (!obj1.gameObject.activeSelf) && (obj1.tag == tag);
                }
                );   
        }
        catch (System.InvalidOperationException)
        {
            obj = Instantiate(tag=="coin"?objectPrefab[0]:objectPrefab[1]);
            obj.transform.parent = transform;
            obj.transform.rotation = Quaternion.identity;         
            cachedObject.Add(obj);            
        }            
        // Reused and new instances alike get their collected flag and scale reset before they are
        // shown.
        obj.isGet = false;
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(true);

        // Every handout is counted, including reused ones; OnDisable prints the counts and
        // startGenerate zeroes them.
        if (tag == "coin")
            countCoins++;
        else
            countTank++;

        return obj.transform;
    }

    IEnumerator SpawnObjects()
    {
        while (true)
        {
            // Truncating Random.value * 2 gives 0 or 1, and 2 only when Random.value returns
            // exactly 1, so many ticks spawn no row.
            int countBonus = (int)(Random.value * 2);
            if (!PlaneController.heroDied && gameStart)
            {
                generateBonus = false;
                optimize(countBonus);
            }
            // The extra request reuses countBonus, so when that is 0 the flag is consumed without
            // spawning anything.
            if(flagGenerateOneBonus)
            {
                flagGenerateOneBonus = false;
                optimize(countBonus);
                yield return new WaitForSeconds(0.1f);
            }                        
            // The pause is 2 seconds scaled by the plane's acceleration coefficient.
            yield return new WaitForSeconds(2 * PlaneController.getSelf(gameObject).getCoefficientOfAccelerate());                         
        }

    }

    void optimize(int countBonus)
    {
        for (int i = 0; i < countBonus; i++)
        {
            // Each row holds 2 to 5 items at one random height and start offset.
            int sumOfBonusX = (int)(Random.value * 4) + 2;
            float yStep = (Random.value) * 17;
            float distanceCoinX = (Random.value) * 40;
            for (int j = 0; j < sumOfBonusX; j++)
            {
                // rnd runs 0 to 9, so about 8 in 10 items are coins and the rest tanks.
                int rnd = (int)(Random.value * 10);
                Transform spawnItem = null;
                if (rnd < 8)
                {
                    spawnItem = getCachedObject("coin");
                }
                else
                {
                    spawnItem = getCachedObject("tank");
                }

                // Items sit 5 units apart from a 0 to 40 offset, for example offset 10 with j = 3
                // gives x + 25, and the y gets 0 to 3 of jitter on top of the row height.
                spawnItem.position = new Vector3(transform.position.x + distanceCoinX + j * 5, transform.position.y + yStep + Random.value * 3, transform.position.z);
            }
        }
    }

}
