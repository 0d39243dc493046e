using UnityEngine;
using System.Collections;

public class FuckTheApple : MonoBehaviour {

	[SerializeField]
	private bool inverse;
	[SerializeField]
	private GameObject[] m_GameObjects;
	
	IEnumerator Start ()
	{
		yield break;
	}
	
	
	void Awake ()
	{
		var uf = false;
		foreach (GameObject p in m_GameObjects) {
			p.SetActive (uf ^ inverse);
		}
		object zx;

		if (ConfigManager.Instance.configDict!=null&& ConfigManager.instance.configDict.TryGetValue ("MoreGamesVisible", out zx)) {
			uf = bool.Parse(zx.ToString());
			foreach (GameObject p in m_GameObjects) {
				p.SetActive (uf ^ inverse);
			}
		}
	}
	
	
}
