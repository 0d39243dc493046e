/*
 * Fills a tk2d label once, at Start, with the localized string for its key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
	public string keyForLocalization;
	private string textFromLocalization;
	[SerializeField]
	private tk2dTextMesh label;
	
	void Awake (){
		// This replaces the label set in the Inspector with the one found on this GameObject.
		label = GetComponent<tk2dTextMesh>();
	}	
	
	void Start ()
	{   
		textFromLocalization = LanguageManager.Instance.StringForCurrentLanguage (keyForLocalization);
		label.text = textFromLocalization;
	}
}
