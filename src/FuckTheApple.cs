/*
 * Sets a list of objects active or inactive from the config flag "MoreGamesVisible", with the
 * inverse setting flipping the result.
 */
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
		// Before the config is read, each object is hidden, or shown when inverse is set.
		var visible = false;
		foreach (GameObject p in m_GameObjects) {
			p.SetActive (visible ^ inverse);
		}
		object value;

		if (ConfigManager.Instance.configDict!=null&& ConfigManager.instance.configDict.TryGetValue ("MoreGamesVisible", out value)) {
			// bool.Parse accepts only "true" or "false", ignoring case; for example true combined
			// with inverse true leaves the objects inactive.
			visible = bool.Parse(value.ToString());
			foreach (GameObject p in m_GameObjects) {
				p.SetActive (visible ^ inverse);
			}
		}
	}
	
	
}
