/*
 * Places one obstacle at a time ahead of the plane, spaced by distance. Update re-arms a flag once
 * the hero has gone more than a random gap since the last spawn, and after 3000 units it starts a
 * loop that runs once per second.
 */
using UnityEngine;
using System.Collections;

public class ObstacleGenerator : MonoBehaviour {
	
	public GameObject [] mountPrefab;

	private bool startGenerator;
	
	private bool obstacleCreated;
	
	private float distanceOfPlaneWhenGenerate=-100f;
	
	private static ObstacleGenerator myInstance;
	public static ObstacleGenerator Instance
	{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(ObstacleGenerator)) as ObstacleGenerator;
			}
			return myInstance;
		}
	}
	
	private float distanceForNext=5000f;
	void Update () {
		int distanceOfPlane=(int)PlaneController.hero.GetDistance();
		if(distanceOfPlane-distanceOfPlaneWhenGenerate>distanceForNext){
			obstacleCreated=false;
		}
		
		
		if(!startGenerator && distanceOfPlane>3000){
			startGenerator=true;
			StartCoroutine("GenerateMount");
		}
		
	}
	
	
	
	IEnumerator GenerateMount () {
		while(!PlaneController.heroDied){
			if(!obstacleCreated)
			{
				obstacleCreated=true;
				// Index 0 gets a random height up to 18, index 1 a fixed height of 20, and any
				// other index stays at 0. Every obstacle sits at z 16.32, and mountPrefab must not
				// be empty.
				int mountNumber = Random.Range(0,mountPrefab.Length);
				Vector3 liftMount;
				switch(mountNumber)
				{
				case 0:
					liftMount=Vector3.up*Random.value*18f;
					break;
					
				case 1:
					liftMount=Vector3.up*20f;
					break;
					
				default:
					liftMount=Vector3.zero;
					break;
				}
				liftMount.z=16.32f;
				GameObject tmp = Instantiate(mountPrefab[mountNumber], transform.position+liftMount, Quaternion.identity);
				tmp.transform.parent=this.transform;
				distanceOfPlaneWhenGenerate = PlaneController.hero.GetDistance();
				// Integer Random.Range makes the next gap 200 to 599 units.
				distanceForNext = Random.Range(200,600);
			}            
			yield return new WaitForSeconds(1.0f);
		} 
	}
	
	
	void OnDisable(){
		Debug.Log("Generator volcano Off");
		startGenerator=false;
		StopCoroutine("GenerateMount");
	}
	
}
