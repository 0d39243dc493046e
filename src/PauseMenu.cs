/*
 * Pause overlay whose home and resume buttons call GUIManager and close it. Its tweens ignore
 * Time.timeScale, and closing or destroying it sets Time.timeScale back to 1.
 */
using System.Collections;
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	[SerializeField] private tk2dUIItem
		btn_home,
		btn_resume;

	[SerializeField] private GameObject[] animationParts;
	
	
	void Awake(){
		btn_home.OnClickUIItem += GUIManager.Instance.MainMenu;
		btn_home.OnClickUIItem += HideMenu;
		btn_home.OnClick += GUIManager.Instance.goHome;
		
		btn_resume.OnClick += GUIManager.Instance.Resume;
		btn_resume.OnClickUIItem += HideMenu;
	}
	
	void Start () {
		// Destroys every other PauseMenu, so only this one remains; each destroyed copy still runs
		// its OnDestroy.
		PauseMenu[] menus = FindObjectsOfType<PauseMenu>();
		foreach(PauseMenu menuTMP in menus)
		{
			if(menuTMP != this)
			{
				Debug.Log("Destroy Pause");
				Destroy(menuTMP.gameObject);
			}
		}
		
		foreach (GameObject part in animationParts) {
			// Only parts active in the hierarchy are tweened in.
			if (part.gameObject.activeInHierarchy) {
				iTween.ScaleFrom(part, iTween.Hash("x",0,"y",0,"z",0,"time",0.3f, "ignoretimescale", true));
			}
		}
	}
	
	void UnscribeEvent(){
		btn_home.OnClickUIItem -= GUIManager.Instance.MainMenu;
		btn_home.OnClickUIItem -= HideMenu;
		
		btn_home.OnClick -= GUIManager.Instance.goHome;
		
		btn_resume.OnClick -= GUIManager.Instance.Resume;
		btn_resume.OnClickUIItem -= HideMenu;
	}
	
	void HideMenu(tk2dUIItem btn){
		UnscribeEvent();
		foreach (GameObject part in animationParts) {
			iTween.ScaleTo(part, iTween.Hash("x",0,"y",0,"z",0,"time",0.2f, "ignoretimescale", true));
		}
		
		StartCoroutine("DestroyObject");
	}
	
	IEnumerator DestroyObject(){
		// Set before the wait, because WaitForSeconds uses scaled time and would never finish at a
		// timeScale of 0.
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.3f);
		GameObject.Destroy(this.gameObject);
	}
	
	
	/// <summary>
	/// Also runs when another PauseMenu destroys this one, so time scale and tweens are reset even
	/// without HideMenu.
	/// </summary>
	void OnDestroy()
	{
		Time.timeScale = 1;
		iTween.Stop(this.gameObject);
		StopCoroutine("DestroyObject");
	}

}
