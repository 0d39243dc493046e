/*
 * While the static dropRain flag is set, a coroutine spawns a row of raindrops about 60 times a
 * second and sometimes turns on one of two lights. Update counts the frames each light has been on
 * and switches it off after 30. How many drops spawn depends on the death cloud's distance from
 * the plane.
 */
using UnityEngine;
using System.Collections;

public class RainGenerator : MonoBehaviour {

	public static bool dropRain;
	public GameObject drop;
	public GameObject light1;
	public GameObject light2;

	private int timerForLight1 = 0;
	private int timerForLight2 = 0;

	private bool firstLightActive = false;
	private bool secondLightActive = false;

	private static RainGenerator myInstance = null;
	public static RainGenerator Instance
	{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(RainGenerator)) as RainGenerator;
			}
			return myInstance;
		}
	}
	void OnEnable(){
		StartCoroutine("SpawnObjects");
	}

	void Update () {
		
		if(firstLightActive)
		{
			timerForLight1++;
		}else
		{
			timerForLight1=0;
		}
		
		if(secondLightActive)
		{
			timerForLight2++;
		}else
		{
			timerForLight2=0;
		}
		
		// A light that has been switched on goes off when its counter reaches 30 frames. While it
		// is off, the counter stays at 0 and the light is hidden again every frame.
		if(timerForLight1%30==0)
		{
			light1.SetActive(false);
			firstLightActive=false;
		}
		
		if(timerForLight2%30==0)
		{
			light2.SetActive(false);
			secondLightActive=false;
		}
	}

	IEnumerator SpawnObjects()
	{
		while(true)
		{
			if(dropRain){
				
				float lightValue=Random.value*100;
				
				// When the hero is dead this check is skipped and lightValue is still 0 to 100 at
				// the next check. That gives about a 5% chance per tick while alive and 0.5% once
				// dead, with each light chosen half the time.
				if(lightValue<5 && !PlaneController.heroDied)
				{
					lightValue=Random.value*3;
					if(lightValue>1.5){
						light1.SetActive(true);
						firstLightActive=true;
					}else{
						light2.SetActive(true);
						secondLightActive=true;
					}
				}
				
				if(lightValue<0.5  && PlaneController.heroDied)
				{
					lightValue=Random.value*3; 
					if(lightValue>1.5){
						light1.SetActive(true);
						firstLightActive=true;
					}else{
						light2.SetActive(true);
						secondLightActive=true;
					}
				}
				
				float value = Random.value*3;
				int density=(int)calculateDensity(ScrollDeathCloud.Instance.DistanceForPlane());
				for(int i=0;i<density;i++){
					// Drops spread over 62 units: with density 10 they are 6.2 apart, plus up to
					// 2.8 of random offset.
					GameObject tmp = Instantiate(drop, new Vector3(transform.position.x+value+i*62f/density+
                                                                              Random.value*(10f/density)*2.8f,transform.position.y,transform.position.z)
                                                             , drop.transform.rotation);
					tmp.transform.parent = transform;
				}
			}
			
			yield return new WaitForSeconds(1f/60f);
		}
	}

	/// <summary>
	/// Density is 10 below 14, 5 above 35, and rises from 5 to 15 in between; for example, x = 24.5
	/// gives 10.5/21*10+5 = 10.
	/// </summary>
	private float calculateDensity(float x){
		if(x<14f)
			return 10f;
		
		if(x>35f)
			return 5f;
		
		return Mathf.Abs((x-14f)/21f*10f+5f);
	}
}
