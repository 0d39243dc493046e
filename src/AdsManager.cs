/*
 * Wraps ad and analytics SDK calls in one component that survives scene loads. Once the device
 * reports a connection, Start initializes AppsFlyer tracking, then Chartboost, then Vungle, in
 * that order. Public methods then show Chartboost interstitials or more-apps pages, or play a
 * rewarded Vungle video. Vungle callbacks freeze the game and mute music while a video runs,
 * restore both afterwards, and raise OnVideoAdsWatched with whether the view completed. App pause
 * and resume are forwarded to Vungle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

public class AdsManager : MonoBehaviour {

    /// <summary>
    /// Raised when a Vungle ad finishes; the argument is true only for a completed view, so
    /// subscribers can grant a reward on true.
    /// </summary>
    public event System.Action<bool> OnVideoAdsWatched;

    private static AdsManager myInstance;
    public static AdsManager Instance
    {
        get
        {
            // Lazy lookup: the first access scans the scene, and the result is null while no
            // AdsManager object exists.
            if(myInstance == null)
                myInstance = FindObjectOfType(typeof(AdsManager)) as AdsManager;

            return myInstance;
        }
    }
    
    void Awake()
    {
        // Keeps this object alive across scene loads so the SDK handlers attached in VungleInit
        // stay bound to it.
        DontDestroyOnLoad(gameObject);
    }

	IEnumerator Start () 
    {
        // Polls every 0.1 s, so while the device stays offline no SDK is initialized at all.
        while(Application.internetReachability == NetworkReachability.NotReachable)
            yield return new WaitForSeconds(0.1f);

        FlurryInit();
        ChartboostInit();
        VungleInit();

        print(InAppsManager.Instance);
	}

    private void FlurryInit()
    {
		AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
		// Passes an object name and two method names as the targets for conversion-data results.
		AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks","didReceiveConversionData","didReceiveConversionDataWithError"); 
    }

    /// <summary>
    /// Has no body, so calls do nothing; FlurryLogEvent is the only event method that sends
    /// anything.
    /// </summary>
    public void FlurryBeginEvent(string eventName)
    {
    }

    public void FlurryEndEvent(string eventName)
    {
    }
	
	public void FlurryLogEvent(string eventName, Dictionary<string,string> dic) 
	{
		// Forwards the name and string parameters to AppsFlyer as one rich event.
		AppsFlyer.trackRichEvent(eventName,dic);
	}

    private void ChartboostInit()
    {
        Chartboost.Create();
    }

    public void ShowChartboostInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public void ShowChartboostMoreApps()
    {
        Chartboost.showMoreApps(CBLocation.Default);
    }

    private void VungleInit()
    {
        // Handlers are attached before init so that callbacks raised during initialization reach
        // this object.
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;

        Vungle.init("YOUR_VUNGLE_IOS_APP_ID", "YOUR_VUNGLE_ANDROID_APP_ID", "winKey");
    }

    public bool VungleShowAds()
    {

        // Both checks must pass; otherwise an alert is shown and false is returned, so the caller
        // knows no ad started.
        if(Application.internetReachability != NetworkReachability.NotReachable && Vungle.isAdvertAvailable())
        {
            Dictionary<string, object> options    = new Dictionary<string, object>();
            // Requests a rewarded view; the orientation value is passed to the SDK unchanged.
            options["incentivized"] = true;
            options["orientation"] = 5;

            Vungle.setSoundEnabled(true);
            Vungle.playAdWithOptions(options);
            return true;
        }
            UIAlertController.Show("Internet connection problem", "Sorry, service doesn't reachable, please try later", "Ok", null);
		return false;
    }

    private void onAdStartedEvent()
    {
        Debug.Log("onAdStartedEvent");
        AudioManager.Instance.MuteBackgroundMusic();
        // Stops gameplay while the ad is on screen; onAdFinishedEvent sets the time scale back to
        // 1.
        Time.timeScale = 0;
    }

    private void onAdFinishedEvent(AdFinishedEventArgs arg)
    {
        Debug.Log("onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " + arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView);
        Time.timeScale = 1;
        // Re-reads the saved "Sound" preference instead of always unmuting, so music stays off if
        // the player had turned it off.
        AudioManager.Instance.ChangeMuteState();
        // Checked because nothing may be subscribed.
        if(OnVideoAdsWatched != null)
            OnVideoAdsWatched(arg.IsCompletedView);
    }

    private void adPlayableEvent(bool isAdAvailable)
    {
        if(isAdAvailable)
        {
            Debug.Log("An ad is ready to show!");
        }
        else
        {
            Debug.Log("No ad is available at this moment.");

        }
    }

    public void OnApplicationPause (bool pauseStatus) 
    {
        // True means the app is going to the background, false means it is returning.
        if (pauseStatus == true) 
        {
            Vungle.onPause();
        }
        else
        {
            Vungle.onResume();
        }
    }

	
	// Update is called once per frame
	void Update () 
    { 
	}
}
