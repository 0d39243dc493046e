/*
 * Keeps one object alive across scenes that signs the player in to brainCloud and passes server
 * data on to listeners. Start launches TryLogin, which logs in anonymously while no Facebook
 * session exists and then waits for one so it can log in again with the Facebook user id. Every
 * successful login reads global properties and raises them through OnConfigDownloaded, and the
 * first non-anonymous login also fetches the DailyScores version list, which sets
 * lastLeaderboardVersion. DownloadLeaderboard waits for both login and that version before it
 * requests a page, whose raw JSON goes out through LeaderboardDownloaded.
 */
using UnityEngine;
using System.Collections;
using BrainCloud.JsonFx.Json;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System;

using UnityEngine.UI;
using BrainCloud;

public class BrainCloudManager : ISN_Singleton<BrainCloudManager> {

    /// <summary>
    /// Set by the first non-anonymous login, so the version list is requested once per run even
    /// though TryLogin and DownloadLeaderboard can both log in again.
    /// </summary>
    private bool authenticated = false;
    /// <summary>
    /// -1 means no version is known yet. DownloadLeaderboard polls until
    /// SuccessLeaderboardVersionDownload replaces it with the highest version id found, or with 1
    /// when none is found.
    /// </summary>
    private int lastLeaderboardVersion = -1;

    public event Action<string> OnConfigDownloaded;
    public event Action<string> LeaderboardDownloaded;

    void Start () {
        DontDestroyOnLoad(gameObject);
        BrainCloudWrapper.Initialize();
       // Initialize runs first because TryLogin calls GetInstance straight away.
       StartCoroutine("TryLogin");

    }
	
	IEnumerator TryLogin () {
        // The stored anonymous and profile ids are cleared before each login call so that a cached
        // identity is not carried into it.
        BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
        BrainCloudWrapper.GetInstance().ResetStoredProfileId();

        if ( !FacebookManager.IsLoggedIn )
        {
            BrainCloudWrapper.GetInstance().AuthenticateAnonymous(OnSuccess_Authenticate, OnError_Authenticate, null);
        }

        // Polls once per frame; if the player never logs in to Facebook, the coroutine never gets
        // past this point.
        while ( !FacebookManager.IsLoggedIn ) {
            yield return null;
        }

        string id = FacebookManager.shared().fbID;
        
        BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
        BrainCloudWrapper.GetInstance().ResetStoredProfileId();
        // The Facebook user id is used as both the universal id and its password, and true lets
        // the account be created on first use.
        BrainCloudWrapper.GetInstance().AuthenticateUniversal(id, 
                                                              id, 
                                                              true,
                                                              OnSuccess_Authenticate, 
                                                              OnError_Authenticate, 
                                                              null);
	}

    void OnSuccess_Authenticate(string responseData, object cbObject)
    {
        string stype = BrainCloudWrapper.GetInstance().GetStoredAuthenticationType();

        // Anonymous logins skip the version request and only go on to read properties below.
        if (BrainCloudWrapper.AUTHENTICATION_ANONYMOUS == stype) {
        } else {
            if (authenticated == false)
            {
                authenticated = true;
                BrainCloudWrapper.GetBC().SocialLeaderboardService.GetGlobalLeaderboardVersions("DailyScores", SuccessLeaderboardVersionDownload, null, null);
            }
        }
        print(stype);
        // Runs after every successful login, anonymous or not, so properties can arrive more than
        // once per run.
        BrainCloudWrapper.GetBC().GlobalAppService.ReadProperties(OnSuccess_DownloadProperies,
                                                                  OnError_DownloadProperties);
    }

    void OnError_Authenticate(int statusCode, int reasonCode, string statusMessage, object cbObject) {
        print("Authenticate failed, statusCode: " + statusCode + " reasonCode: " + reasonCode + " statusMessage: " + statusMessage);
    }

    public IEnumerator DownloadLeaderboard(string leaderboardID, bool yesterdayLeaderboard = false)
    {
        // While not authenticated, the universal login is retried every 0.1 s once a Facebook
        // session exists; before that, the loop only waits.
        while (!BrainCloudWrapper.GetBC().Authenticated)
        {
            if (FacebookManager.IsLoggedIn)
            {
                string id = FacebookManager.shared().fbID;

                BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
                BrainCloudWrapper.GetInstance().ResetStoredProfileId();
                BrainCloudWrapper.GetInstance().AuthenticateUniversal(id, id, true, OnSuccess_Authenticate, OnError_Authenticate, null);
            }
            yield return new WaitForSeconds(0.1f);
        }
        // The page request needs a version number, so this waits until
        // SuccessLeaderboardVersionDownload has stored one.
        while (lastLeaderboardVersion == -1)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Yesterday's board is taken as the version before the latest; for example, latest 7
        // requests version 6.
        if (yesterdayLeaderboard == true)
        {
            // Requests ranks 0 through 1000, sorted from high score to low.
            BrainCloudWrapper.GetBC().SocialLeaderboardService.GetGlobalLeaderboardPageByVersion(leaderboardID, BrainCloudSocialLeaderboard.SortOrder.HIGH_TO_LOW, 0, 1000, false, lastLeaderboardVersion - 1, SuccessLeaderboardDownload, FailLeaderboardDownload, null);
        }
        else
        {
            BrainCloudWrapper.GetBC().SocialLeaderboardService.GetGlobalLeaderboardPageByVersion(leaderboardID, BrainCloudSocialLeaderboard.SortOrder.HIGH_TO_LOW, 0, 1000, false, lastLeaderboardVersion, SuccessLeaderboardDownload, FailLeaderboardDownload, null);
        }
    }

    public void PostScore(string leaderboardID, int score) {
        // Scores are posted only after the Facebook name has loaded, because the entry's extra
        // data carries that name and id.
        if (!FacebookManager.shared().userInfoGetted)
        {
            return;
        }


        // The name and facebookid written here are the fields JsonToListOfDictionary later reads
        // back from each entry's data object.
        BrainCloudWrapper.GetBC().SocialLeaderboardService.PostScoreToLeaderboard(leaderboardID, score, JsonWriter.Serialize(new Dictionary<string, object> { { "name", FacebookManager.shared().fbname }, { "facebookid", FacebookManager.shared().fbID } }), null, null);
    }

    /// <summary>
    /// Turns a leaderboard response into rows of name, facebookid and score, in response order. It
    /// expects data.leaderboard[].data to hold name and facebookid, and it returns null when the
    /// data object is empty.
    /// </summary>
    public List<Dictionary<string, object>> JsonToListOfDictionary(string json)
    {

        List<Dictionary<string, object>> dictionaryList = new List<Dictionary<string, object>>();

        var dic = Json.Deserialize(json) as Dictionary<string, object>;
        dic = dic["data"] as Dictionary<string, object>;
        if (dic.Count != 0) {
            IEnumerable<object> rankedArray = dic["leaderboard"] as IEnumerable<object>;
            foreach (var dicElem in rankedArray) {
                var item = dicElem as Dictionary<string, object>;
                var entryItem = item["data"] as Dictionary<string, object>;
                Dictionary<string, object> outputItem = new Dictionary<string, object>();
                outputItem.Add("name", entryItem["name"]);
                outputItem.Add("facebookid", entryItem["facebookid"]);
                outputItem.Add("score", item["score"]);
                dictionaryList.Add(outputItem);
            }

            return dictionaryList;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Passes the raw JSON on unchanged; subscribers can turn it into rows with
    /// JsonToListOfDictionary.
    /// </summary>
    void SuccessLeaderboardDownload (string json, object obj) {
        Debug.Log("Leaderboard: " + json);
        if (LeaderboardDownloaded != null)
        {
            LeaderboardDownloaded(json);
        }
    }

    /// <summary>
    /// Keeps the highest versionId in data.versions; for example, ids 3, 5 and 4 give 5. An empty
    /// data object or an empty list stores 1 instead, which also ends DownloadLeaderboard's wait.
    /// </summary>
    void SuccessLeaderboardVersionDownload(string json, object obj)
    {
        Debug.Log("Leaderboard: " + json);

        var dic = Json.Deserialize(json) as Dictionary<string, object>;
        dic = dic["data"] as Dictionary<string, object>;
        if (dic.Count != 0)
        {
            IEnumerable<object> rankedArray = dic["versions"] as IEnumerable<object>;
            int maxId = -1;
            foreach (var dicElem in rankedArray)
            {
                var item = dicElem as Dictionary<string, object>;
                // Parsing the string form accepts whatever numeric type the JSON parser produced.
                if (maxId < int.Parse(item["versionId"].ToString()))
                {
                    maxId = int.Parse(item["versionId"].ToString());
                }
            }

            lastLeaderboardVersion = maxId == -1 ? 1 : maxId;
        }
        else
        {
            lastLeaderboardVersion = 1;
        }
    }

    /// <summary>
    /// Failures are dropped, so LeaderboardDownloaded is not raised for a failed request.
    /// </summary>
    void FailLeaderboardDownload(int status,
                                     int reasonCode, 
                                     string json, object obj){
        
      
    }

    /// <summary>
    /// ConfigManager subscribes to this event, saves the JSON and parses it again.
    /// </summary>
    void  OnSuccess_DownloadProperies(string responseData, object cbObject)
    {
        if (OnConfigDownloaded != null)
        {
            OnConfigDownloaded(responseData);
        }

        
    }

    void OnError_DownloadProperties(int statusCode, int reasonCode, string statusMessage, object cbObject)
    {
        print(statusMessage);
    }

}
