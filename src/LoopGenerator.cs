/*
 * Spawns trail objects at this generator's position in one of five modes chosen by
 * loopGeneratorNumber when the component is enabled. Each mode is an endless coroutine that
 * creates a prefab, puts it under LoopStorage when one is assigned, and then waits. The burst
 * flags on PlaneController and on this component either pause spawning or speed it up. Disabling
 * stops the coroutine, and enabling again restarts whichever mode is set at that moment.
 */
using UnityEngine;
using System.Collections;

public class LoopGenerator : MonoBehaviour {

	
	public int loopGeneratorNumber=1;
	public GameObject prefabWhiteLoop;
	public GameObject prefabRedLoop;
	public GameObject prefabExhaustWhiteLine;
	public GameObject prefabExhaustWhiteHalfCircle;
	public GameObject prefabExhaustWhiteCircle;
	public GameObject LoopStorage;

	/// <summary>
	/// A local burst switch that only SpawnObjects reads; the other modes look only at
	/// PlaneController.isBurst.
	/// </summary>
	public bool isBurst;

	/// <summary>
	/// At most one coroutine starts per enable, and a loopGeneratorNumber outside 0 to 4 starts
	/// none.
	/// </summary>
	void OnEnable(){
		if(loopGeneratorNumber==0){
			StartCoroutine(SpawnObjects());
		}
		if(loopGeneratorNumber==1){
			StartCoroutine(SpawnWhiteLines());
		}
		if(loopGeneratorNumber==2){
			StartCoroutine(SpawnWhiteHalfCircles());
		}
		if(loopGeneratorNumber==3){
			StartCoroutine(SpawnWhiteCircles());
		}
		if(loopGeneratorNumber==4){
			StartCoroutine(SpawnMoney());
		}
	}

	/// <summary>
	/// Stopping every coroutine here keeps a later OnEnable from running a second spawner alongside
	/// the first.
	/// </summary>
	void OnDisable(){
		StopAllCoroutines();
	}

	IEnumerator SpawnObjects()
	{
		while(true)
		{
			float multiplier=1.0f;
			if(PlaneController.isBurst || isBurst){
				multiplier=2.0f;
				// Red loops use the white prefab's rotation, so both colours spawn with the same
				// orientation.
				GameObject tmp = Instantiate(prefabRedLoop, new Vector3(transform.position.x,
                                                                                    transform.position.y,
                                                                                    transform.position.z), prefabWhiteLoop.transform.rotation);
				if(LoopStorage!=null){
					tmp.transform.parent=LoopStorage.transform;
				}
			}else{
				GameObject tmp = Instantiate(prefabWhiteLoop, new Vector3(transform.position.x,
                                                                                     transform.position.y,
                                                                                     transform.position.z), prefabWhiteLoop.transform.rotation);
				if(LoopStorage!=null){
					tmp.transform.parent=LoopStorage.transform;
				}
			}
			// The rate is 5 to 11 spawns per second, doubled in burst: a Random.value of 0.5 gives
			// a wait of 1/8 = 0.125 s normally and 1/16 = 0.0625 s in burst.
			yield return new WaitForSeconds( 1.0f/((Random.value * 6+5)*multiplier));
		}
	}

	IEnumerator SpawnWhiteLines()
	{
		while(true)
		{
			// During a plane burst nothing spawns, but the 0.05 s wait keeps running, so spawning
			// resumes within one tick after the burst ends.
			if(!PlaneController.isBurst){
				GameObject tmp = Instantiate(prefabExhaustWhiteLine, new Vector3(transform.position.x+Random.Range(-0.2f,0.2f),
                                                                                            transform.position.y+ Random.Range(-1f,1f),
                                                                                            transform.position.z+0.01f), transform.rotation);
				if(LoopStorage!=null){
					tmp.transform.parent=LoopStorage.transform;
				}
			}
			yield return new WaitForSeconds( 0.05f);
		}
	}

	IEnumerator SpawnWhiteHalfCircles()
	{
		while(true)
		{
			if(!PlaneController.isBurst){
				GameObject tmp = Instantiate(prefabExhaustWhiteHalfCircle, new Vector3(transform.position.x,
                                                                                                    transform.position.y,
                                                                                                    transform.position.z), transform.rotation);
				if(LoopStorage!=null){
					tmp.transform.parent=LoopStorage.transform;
				}
			}
			yield return new WaitForSeconds( 0.2f);
		}
	}
	
	
	IEnumerator SpawnWhiteCircles()
	{
		while(true)
		{
			if(!PlaneController.isBurst){
				// Four circles with random offsets are placed per 0.05 s tick, which is up to 80
				// per second outside a burst.
				for(int i=0;i<4;i++){
					GameObject tmp = Instantiate(prefabExhaustWhiteCircle, new Vector3(transform.position.x+Random.Range(-0.2f,0.2f),
                                                                                                  transform.position.y + Random.Range(-0.75f,0.9f),
                                                                                                  transform.position.z+0.01f), transform.rotation);
					if(LoopStorage!=null){
						tmp.transform.parent=LoopStorage.transform;
					}
				}

			}
			yield return new WaitForSeconds( 0.05f);
		}
	}

	IEnumerator SpawnMoney()
	{
		// If this object has no PlaneController, the coroutine ends at once and does nothing.
		PlaneController gm = PlaneController.getSelf(gameObject);
		if(gm == null)
			yield break;

		GameObject gameobj = gm.fireRight.gameObject;
		while(true)
		{
			// After each frame's rendering, fireRight's object is switched back on, so anything
			// that hides it during a frame is undone by the end of that frame.
			yield return new WaitForEndOfFrame();
            gameobj.SetActive(true);
		}
	}
	
}
