/*
 * Wraps the Facebook SDK in a plain singleton object for login and logout, the player's name and
 * id, a friend id list, feed sharing, avatar download and app scores. The first call to shared()
 * creates it, which starts FB.Init and, once a session exists, a Graph request for the user's
 * name. The reply sets fbname and userInfoGetted and, the first time only, calls
 * GUIManager.Instance.Chalenge. Results are exposed through public fields and flags that callers
 * check, such as IsLoggedIn, userInfoGetted and friendsIDGetted.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Facebook.MiniJSON;
using Facebook.Unity;


public class FacebookManager {

	public bool canceledByPlayer = false;
	private bool parseRequestSend = false;

    /// <summary>
    /// Latest score for each player name from ScoresCallback; the whole map is replaced on each
    /// successful reply.
    /// </summary>
    public static Dictionary<string, int> userScores = new Dictionary<string, int>();
    private static List<object> scores = null;
	private static FacebookManager _instance = null;

	public static bool IsLoggedIn{get{return FB.IsLoggedIn;}}
    public bool userInfoGetted { get; private set; }
	public string fbname = string.Empty;
    public bool friendsIDGetted = false;
	public List<string> friendsID = new List<string>();
	
	public static FacebookManager shared(){
		return _instance ?? (_instance = new FacebookManager());
	}

  
	private FacebookManager(){
		CallFBInit ();
		   // Logs exceptions again with their stack trace; the handler is never removed.
		   Application.logMessageReceived += (string condition, string stackTrace, LogType type) => {
            if (type == LogType.Exception)
				Debug.Log (String.Format("{0}: {1}\n{2}",type, condition, stackTrace));
        };
	}
	public void CallFBInit(){
		// If the SDK is already initialized, user data is requested at once instead of after
		// OnInitComplete.
		if (!FB.IsInitialized) {
			FB.Init(OnInitComplete, OnHideUnity);
		} else {
			GetUserData();
		}
	}

	private void OnInitComplete(){
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		GetUserData();
	}

	private void OnHideUnity (bool isGameShown)	{
		Debug.Log("Is game showing? " + isGameShown);
	}

    public string fbID
    {
        get
        {
            // Comes from the current access token, which exists only after login.
            return AccessToken.CurrentAccessToken.UserId;
        }
    }
    
    private void UserCallBack(IGraphResult result)
	{
		if(result.Error != null){
			Debug.LogError(result.Error);
			return;
		}

		var dic = result.ResultDictionary;
		if (dic.ContainsKey ("name")) {
			fbname = dic["name"].ToString();
			Debug.Log(result.RawResult);
			// parseRequestSend limits the challenge call to once per instance, even if user data
			// is fetched again.
			if(!parseRequestSend){
				GUIManager.Instance.Chalenge();
				parseRequestSend = true;
			}
            // Set only once a name has arrived; BrainCloudManager.PostScore checks this flag
            // before posting.
            userInfoGetted = true;
		}		
	}
    #region LogIn/Out/Picture
    public void CallFBLogin()
	{
		// Reset so that a cancel from an earlier attempt is not reported for this one.
		canceledByPlayer = false;

		if(!FB.IsLoggedIn){
			FB.LogInWithReadPermissions(null, LoginCallback);
		}
	}

	private void LoginCallback(ILoginResult result)
	{
		if(result.Error != null){
			Debug.Log("Error Response:\n" + result.Error);
		}
		else if(!FB.IsLoggedIn) {
			Debug.Log("Login cancelled by Player");
			canceledByPlayer = true;
		}
		else {
			GetUserData();
		}
	}

	public void GetUserData(){
		if(FB.IsLoggedIn){
            FB.API ("me?fields=name,id", HttpMethod.GET, UserCallBack);
		}
	}

	public void CallFBLogout()
	{
		FB.LogOut();
	}
		

	bool isPostOnWallComplete = false;
	public void postOnWall(string score){
		if (FB.IsLoggedIn) {
			// isPostOnWallComplete is set while a share is pending, and it blocks further shares
			// until callbackPostOnWall clears it.
			if (!isPostOnWallComplete) {
				isPostOnWallComplete = true;
				System.Uri link = new System.Uri ("http://game-landing.example/");
				string description = LanguageManager.Instance.StringForCurrentLanguage("I have") + score + LanguageManager.Instance.StringForCurrentLanguage("score on Brave Jet! Can you beat it? Download the game at link");
				FB.FeedShare(
					string.Empty,
					link,
					"Brave Jet",
					string.Empty,
					description,
					new System.Uri("https://fbcdn-photos-f-a.akamaihd.net/hphotos-ak-xfp1/t39.2081-0/10333112_326234470864533_1993361509_n.png"),
					string.Empty,
					callbackPostOnWall
					);
			} 
		} else {
			// Starts a login; the share itself is not queued to run once login finishes.
			CallFBLogin();
			if(FB.IsLoggedIn){
				postOnWall(score);
			}
		}
	}

	/// <summary>
	/// Handler for IOSSocialManager.OnFacebookPostResult that detaches itself and clears the
	/// pending-share flag on every result.
	/// </summary>
	void HandleOnFacebookPostResult (ISN_Result res)
	{
		IOSSocialManager.OnFacebookPostResult -= HandleOnFacebookPostResult;
		isPostOnWallComplete = false;
		if(res.IsSucceeded) {
			UIAlertController.Show( LanguageManager.Instance.StringForCurrentLanguage("Success"), LanguageManager.Instance.StringForCurrentLanguage("Thanks for posting"), LanguageManager.Instance.StringForCurrentLanguage("Ok") );
			Debug.Log("Post to facebook successful");
		} else {
		}
	}

	/// <summary>
	/// Clears the pending-share flag on every outcome; only a success that was not cancelled shows
	/// the thank-you alert.
	/// </summary>
	void callbackPostOnWall (IResult result)
	{	
		isPostOnWallComplete = false;
		Debug.Log(result.RawResult);
		if(result.Error != null) {
			Debug.LogError(result.Error);
		} else {
			if(result.Cancelled) {
			} else {
				UIAlertController.Show( LanguageManager.Instance.StringForCurrentLanguage("Success"), LanguageManager.Instance.StringForCurrentLanguage("Thanks for posting"), LanguageManager.Instance.StringForCurrentLanguage("Ok") );
				Debug.Log("Post to facebook successful");
			}
		}
	}

    #endregion
    #region Friends

	public void CallFBFriends()
	{
		Debug.Log("Try get friends");
		if(FB.IsLoggedIn){
			FB.API ("me?fields=friends.limit(20).fields(id)", HttpMethod.GET, FriendsCallback);
		}
	}
	
	private void FriendsCallback(IGraphResult result)
	{
		Debug.Log(result.RawResult);
		if(result.Error != null) {
			Debug.LogError(result.Error);
		} else {
			// Friend ids are collected only while the list is empty, so later replies are ignored
			// once any id is stored.
			if(friendsID.Count == 0){
				List<object> friendList = Util.DeserializeJSONFriends(result.RawResult);
				Debug.Log("Friend getted " + friendList);
				for(int i = 0; i < friendList.Count;i ++){
					var dict = friendList[i] as Dictionary<string, object>;
					// Every value in each friend object is added, which for this fields(id)
					// request is the friend's id.
					foreach(string key in dict.Keys){
						friendsID.Add(dict[key].ToString());
					}
				}
			    friendsIDGetted = true;
			}
		}
	}

    #endregion
	public IEnumerator DownloadUserAvatar(string fbUserId, Action<Texture2D> OnLoad)
	{
		// With a null callback, nothing is downloaded.
		if(OnLoad != null)
		{
			string _url = "https://graph.facebook.com/" + fbUserId + "/picture?type=large";
			WWW www = new WWW(_url);
			yield return www;
			if(www.error == null)
			{
                // 128x128 is only a starting size, because LoadImageIntoTexture resizes the
                // texture to the downloaded image.
                Texture2D texture = new Texture2D(128, 128, TextureFormat.RGB24, false);
                www.LoadImageIntoTexture(texture);
				OnLoad(texture);
			}
			else
			{
				OnLoad(null);
			}
			// Disposed after OnLoad has already received the texture or null.
			www.Dispose();
		}
	}
    #region Parse
	public void timeScore (IResult result) {
		Debug.LogError (result.RawResult);
		// Skips 15 characters past the start of updated_time, which is the key plus its closing
		// quote, the colon and the opening quote, then takes 24 characters of the value.
		string time = result.RawResult.Substring(result.RawResult.IndexOf("updated_time")+15, 24);
		DateTime cur = DateTime.Parse(time);
		Debug.Log ("minute = "+cur.Second);
	}

	public void CallScorePost(int score){
		// Time is sent in the local DateTime string format.
		var formData = new Dictionary<string, string>(){{"score", score.ToString()},{"Time", DateTime.Now.ToString()}};
		FB.API("/me/scores", Facebook.Unity.HttpMethod.POST, ScorePostCallback, formData);
	}
	
	private void ScorePostCallback(IResult result){
		if(result.Error != null) {
			Debug.LogError(result.Error);
		}else
			Debug.Log("Score is posted" + result);
	}
	
	public void GetScore(){
		
		FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, ScoresCallback);
        
	}
	int getScoreFromEntry(object obj) {
		Dictionary<string,object> entry = (Dictionary<string,object>) obj;
		return Convert.ToInt32(entry["score"]);
    }

	/// <summary>
	/// Rebuilds the name-to-score map from the reply. A repeated name keeps its last score, and
	/// userScores is replaced only after every entry has parsed.
	/// </summary>
	private void ScoresCallback(IResult result){
		Dictionary<string, int> friendScores = new Dictionary<string, int>();
		Debug.Log (result.RawResult);
		if (result.Error != null) {
			Debug.LogError (result.Error);
		} else {
			scores = new List<object>();
			List<object> scoresList = Util.DeserializeScores(result.RawResult);
			
			foreach (object score in scoresList) {
				var entry = (Dictionary<string, object>)score;
				var user = (Dictionary<string, object>)entry["user"];
				int curScore = Convert.ToInt32(entry["score"].ToString());
				Debug.Log("User"+user["name"] );
				Debug.Log("score"+entry["score"]);
				  friendScores[user["name"].ToString()] = curScore;
				scores.Add(entry);
				}
			userScores = friendScores;
		}
	}
    #endregion
}
