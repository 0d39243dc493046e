/*
 * Loads the localization plist from Resources into a Hashtable and looks up strings by key.
 * Because the coroutine runs straight through to its first yield, the table is filled during
 * Awake. The object survives scene loads, and the Instance property finds it lazily.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
	static LanguageManager myInstance;
	public static LanguageManager Instance {
		get {
			if (myInstance == null) {
				myInstance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
			}
			return myInstance;
		}
	}
	
	public bool DictionaryDownloaded;
	public Hashtable table;
	
	void Awake ()
	{
		StartCoroutine (DonwloadLanguageDictionary ());
	}
	
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	public string StringForCurrentLanguage (string key)
	{
		Hashtable returnHashtable = this.table;
		// All system languages currently use the "English" table.
		SystemLanguage currentLanguage = Application.systemLanguage;
		Hashtable returnLanguageHashtable = new Hashtable ();
		
		switch (currentLanguage) {
		case SystemLanguage.English:
			returnLanguageHashtable = returnHashtable ["English"] as Hashtable;
			break;
		default:
			returnLanguageHashtable = returnHashtable ["English"] as Hashtable;
			break;
		}
		if (returnLanguageHashtable == null || !returnLanguageHashtable.ContainsKey (key)) {
			returnLanguageHashtable = returnHashtable ["English"] as Hashtable;
		}
		
		// A key that is not found comes back as itself, so a missing translation shows its key.
		return (returnLanguageHashtable [key] ?? key).ToString ();
	}
	
	IEnumerator DonwloadLanguageDictionary() {
		table = new Hashtable ();
		
		// Resources.Load is given the name "LocalizationBraveJet.plist" together with its
		// extension.
		var textFile = Resources.Load<TextAsset>("LocalizationBraveJet.plist").text;
		
		bool success = PListManager.LoadPlistFromText (textFile, ref table);
		if (!success) {
			Debug.Log ("Cant parse resource with adress");
		}
		DictionaryDownloaded = true;
		yield return null;
	}
}
