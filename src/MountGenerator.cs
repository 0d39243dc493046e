/*
 * Places mountain and volcano decorations ahead of the plane as it travels. Each frame, Update
 * reads the hero's distance and re-arms a flag once the distance since the last spawn exceeds a
 * random gap. It starts each coroutine once: mountains past 3000 and volcanoes past 6000. While
 * the hero is alive, the coroutines check their flag once per second, spawn one object under this
 * transform, and record the distance and a new gap.
 */
using UnityEngine;
using System.Collections;

public class MountGenerator : MonoBehaviour {

	public GameObject [] mountPrefab;

	public GameObject [] desertVolcanoPrefab;
	public GameObject [] forestVolcanoPrefab;

	private bool startMountGenerator;
	private bool startVolcanoGenerator;
	
	private bool mountCreated;
	private bool volcanoCreated;
	
	private float distanceOfPlaneWhenGenerateMount=-100f;
	private float distanceOfPlaneWhenGenerateVolcano=-100f;

	private static MountGenerator myInstance;
	public static MountGenerator Instance
	{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(MountGenerator)) as MountGenerator;
			}
			return myInstance;
		}
	}

	private float distanceForNextMount=10000f;
	private float distanceForNextVolcano=300f;
	void Update () {
		// The distance is cut to an int before the comparisons. Both flags start cleared, so the
		// first object of each kind appears as soon as its coroutine starts.
		int distanceOfPlane=(int)PlaneController.hero.GetDistance();
		if(distanceOfPlane-distanceOfPlaneWhenGenerateMount>distanceForNextMount){
			mountCreated=false;
		}
		
		if(distanceOfPlane-distanceOfPlaneWhenGenerateVolcano>distanceForNextVolcano){
			volcanoCreated=false;
		}
		
		if(!startMountGenerator && distanceOfPlane>3000){
			startMountGenerator=true;
			StartCoroutine("GenerateMount");
		}
		
		if(!startVolcanoGenerator && distanceOfPlane>6000){
			startVolcanoGenerator=true;
			StartCoroutine("GenerateVolcano");
		}
	}



	IEnumerator GenerateMount () {
		while(!PlaneController.heroDied){
			int decorType = PlayerPrefs.GetInt("Decoration");
			// Mountains appear only for Decoration values below 3. mountPrefab needs at least
			// three entries because mountNumber runs from 0 to 2, and each index has its own
			// height.
			if(!mountCreated && decorType<3)
			{
				mountCreated=true;
				int mountNumber = Random.Range(0,3);
				Vector3 liftMount;
				switch(mountNumber){
				case 0: liftMount=new Vector3(7f,2.648038f,16f);
					break;
					
				case 1: liftMount=new Vector3(7f,1.75f,16f);
					break;
					
				case 2: liftMount=new Vector3(7f,1.24f,16f);
					break;
					
				default:liftMount=Vector3.zero;
					break;
				}
				GameObject tmp = Instantiate(mountPrefab[mountNumber], transform.position+liftMount, Quaternion.identity);
				tmp.transform.parent=this.transform;
				distanceOfPlaneWhenGenerateMount = PlaneController.hero.GetDistance();
				// Integer Random.Range excludes the maximum, so the next gap is 200 to 599 units;
				// for example, a spawn at 3200 with a gap of 450 re-arms once the distance passes
				// 3650.
				distanceForNextMount = Random.Range(200,600);
			}            
			yield return new WaitForSeconds(1.0f);
		} 
	}

	IEnumerator GenerateVolcano () {
		while(!PlaneController.heroDied){
			
			if(!volcanoCreated)
			{
				volcanoCreated=true;
				int decorType = PlayerPrefs.GetInt("Decoration");
				GameObject tmp = null;
				// Decoration 0 gives a forest volcano and 1 a desert one. For any other value
				// nothing spawns and the recorded distance stays unchanged, so the flag can be
				// re-armed against the old gap and tried again.
				switch(decorType){
				case 0:
					tmp = Instantiate(forestVolcanoPrefab[Random.Range(0,forestVolcanoPrefab.Length)]);
					break;
				case 1:
					tmp = Instantiate(desertVolcanoPrefab[Random.Range(0,desertVolcanoPrefab.Length)]);
					break;
				default:
					break;
				}

				if(tmp!=null){
					tmp.transform.parent=this.transform;
					// Instantiate without a position uses the prefab's own placement; the volcano
					// is then moved 16 units further along local z.
					tmp.transform.localPosition+=new Vector3(0f,0f,16f);
					distanceOfPlaneWhenGenerateVolcano = PlaneController.hero.GetDistance();
					distanceForNextVolcano = Random.Range(600,1200);
				}				
			}                    
			yield return new WaitForSeconds(1.0f);
		}
		// Only the volcano loop clears its start flag when the hero dies, which lets Update start
		// it again.
		startVolcanoGenerator=false;
	} 

	void OnDisable(){
		Debug.Log("Generator volcano Off");
		// Disabling resets DropGenerator's volcano count and both start flags, so after
		// re-enabling, Update restarts the coroutines once their distance checks pass.
		DropGenerator.countOfVolcanoStationedInGame = 0;
		startMountGenerator=false;
		startVolcanoGenerator=false;
		StopCoroutine("GenerateMount");
		StopCoroutine("GenerateVolcano");
	}
	
}
