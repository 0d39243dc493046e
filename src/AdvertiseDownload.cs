/*
 * Shows a promo banner. On enable, unless "RemoveADS" is set, it downloads a plist of promoted
 * apps and collects each entry's app URL and image URL. It then downloads the first image and
 * activates the fade screen, banner and close button. LikeGame opens the stored app URL, and Close
 * hides the object only once the close button is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdvertiseDownload : MonoBehaviour
{
	/// <summary>
	/// URL of the first promoted app, set after a list loads and opened by LikeGame.
	/// </summary>
	string currentAppUrl;

	/// <summary>
	/// Filled in parallel, one item per plist entry, so the same index in both lists refers to the
	/// same app; only index 0 is shown.
	/// </summary>
	private List<string> imageUrls = new List<string> {};
	private List<string> appUrls =   new List<string> {};


	
	[SerializeField]
	private GameObject banner;
	
	[SerializeField]
	private GameObject fadeScreen;
	
	[SerializeField]
	private SpriteRenderer image;

    [SerializeField]
    private GameObject closeButton;
    

	IEnumerator Download()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Debug.Log("No Internet Connection");
		}
		else
		{
			Debug.Log("Start Download");
			WWW web = new WWW("https://promo.example/BraveJet.plist");
        
			yield return web;
			Debug.Log("End Download");
			// An empty or null response skips parsing, leaving the lists empty so the check below
			// ends the coroutine.
			if (web.text != "" && web.text != null)
			{
				Hashtable tableCache  = new Hashtable();
				
				Debug.Log("Try parse");
				// Each top-level value is cast to a Hashtable and must contain "appUrl" and
				// "imageUrl4"; a missing key yields null, and ToString on it throws.
				PListManager.LoadPlistFromText(web.text, ref tableCache);
				
				foreach (var key in tableCache.Keys)
				{
					Debug.Log(key);
					appUrls.Add(
						((Hashtable)tableCache[key])["appUrl"].ToString());

					Debug.Log(
						((Hashtable)tableCache[key])["appUrl"].ToString());

					imageUrls.Add(
						((Hashtable)tableCache[key])["imageUrl4"].ToString());

					Debug.Log(
						((Hashtable)tableCache[key])["imageUrl4"].ToString());
				}
			}
		}

		// Ends with nothing shown when no entry was loaded, including the offline case.
		if(appUrls.Count == 0 || imageUrls.Count == 0)
			yield break;
		
        currentAppUrl = appUrls[0];
		
		StartCoroutine(downloadImage(imageUrls[0]));
	}

	IEnumerator downloadImage(string url)
	{
		WWW www = new WWW(url);
		yield return www;
        // The sprite covers the whole texture, with a centred pivot and 62 pixels per world unit.
        image.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 62);
		fadeScreen.SetActive(true);
		banner.SetActive(true);
        closeButton.SetActive(true);
	}
	
	private void Close()
	{
        // Ignores close requests until downloadImage has finished and shown the button.
        if(!closeButton.activeInHierarchy)
            return;

        closeButton.SetActive(false);
		gameObject.SetActive(false);
	}
	
	void LikeGame()
	{
		Application.OpenURL(currentAppUrl);
	}
	
	void OnEnable()
	{
        // Any nonzero "RemoveADS" preference skips both the download and the button shift.
        if(PlayerPrefs.GetInt("RemoveADS", 0) == 0)
        {
		StartCoroutine("Download");
        Debug.Log("Screen width = " + Screen.width);
        // Moves the close button 4.89 units right, only when the screen is exactly 1136 pixels
        // wide.
        if(Screen.width==1136){closeButton.transform.position+=new Vector3(4.89f,0,0);}
        }
	}
}
