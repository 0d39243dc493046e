/*
 * Each frame, reads "CountOfTank" (default 5), shows it in the label, and shrinks the text above
 * 99 and further above 999.
 */
using UnityEngine;

public class StoreTank : MonoBehaviour {
	
	[SerializeField]
	private tk2dTextMesh label;
	
	private void UpdateTank()
	{
		int temp = PlayerPrefs.GetInt("CountOfTank",5);
		// Both checks can apply: 1500 first sets 0.4, then 0.3, so the final scale is 0.3.
		if(temp>99)	
		{
			label.scale = new Vector3(0.4f,0.4f,1f);
			label.transform.localPosition = new Vector3(-0.09567261f,-0.066f,-0.1f);
		}
		if(temp>999)
		{
			label.scale = new Vector3(0.3f,0.3f,1f);
			label.transform.localPosition = new Vector3(-0.09567261f,-0.066f,-0.1f);
		}
		label.text = temp.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateTank();
	}
}
