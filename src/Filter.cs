/*
 * Fades this renderer in as the death cloud nears the plane, and turns rain on once the alpha
 * passes 0.3.
 */
using UnityEngine;
using UnityEngine.UI; 

public class Filter : MonoBehaviour {
	
	public ScrollDeathCloud deathCloud;
	
	void Update(){
		if(deathCloud == null){
			deathCloud = LevelGenerat.Instance.deathCloud.gameObject.GetComponent<ScrollDeathCloud>();
		}
		float transparentValue = transparent(deathCloud.DistanceForPlane());
		GetComponent<Renderer>().material.color = new Color(1,1,1,transparentValue);
		
		if(transparentValue > 0.3f){
			RainGenerator.dropRain = true;
		}
		else{
			RainGenerator.dropRain = false;
		}
	}
	
	/// <summary>
	/// Gives 0.88 below 14, 0 above 35, and a linear fall between: 24.5 gives 0.44. Rain therefore
	/// starts below a distance of about 27.8.
	/// </summary>
	private float transparent(float x){
		if(x < 14){
			return 0.88f;
		}
		else if(x > 35){
			return 0;
		}
		else{
			return Mathf.Abs((35-x)/21 * 0.88f);
		}
	}
}
