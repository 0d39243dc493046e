using UnityEngine;

public class LigeBarC : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		GetComponent<Renderer>().material.SetFloat("_Cutoff",
			Mathf.InverseLerp(0,Screen.width,Input.mousePosition.x));
	}
}
