/*
 * Holds persisted player settings and wraps platform services. Coins, spare tanks, multipliers,
 * the notification flag and the bought plane are read from and written directly to PlayerPrefs,
 * each with a default when unset. The other methods wrap the Google Play connection, leaderboard
 * and achievements, Android local notifications and an internet check.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class HelperClass
{
	private static System.Action playerConnectedAction;
	
	private static System.Action<GooglePlayConnectionResult> connectionResultAction;
	
	/// <summary>
	/// Plane names; the first entry is the default for BoughtPlane.
	/// </summary>
	public static readonly string[] Planes = new string[]
    {
	        "jet",
	        "thunder",
	        "tornado",
	        "fortress",
			"bear",
			"hollander",
			"red baron",
			"juggle",
			"jet master",
			"strato x",
			"pinky",
			"hot rod",
			"night hawk",
			"shuttle",
			"mystic",
			"gold"
	};

	private static string LeaderboardId = "YOUR_LEADERBOARD_ID"; 
	public static string achievement_start = "YOUR_ACHIEVEMENT_START_ID";   
	/// <summary>
	/// Maps score thresholds to achievement ids.
	/// </summary>
	public static Dictionary<int, string> achievementScore = new Dictionary<int, string>{{100, "YOUR_ACHIEVEMENT_100_ID"}, {500, "YOUR_ACHIEVEMENT_500_ID"}, {5000, "YOUR_ACHIEVEMENT_5000_ID"}, {100000, "YOUR_ACHIEVEMENT_100000_ID"}};
	
	
	public static int CountOfAllCoins
	{
		get
		{
			return PlayerPrefs.GetInt("CountOfCoins", 0);
		}
		set
		{
			PlayerPrefs.SetInt("CountOfCoins", value);
		}
	}
	
	public static int CountOfTanks
	{
		get
		{
			// A new player starts with five spare tanks, which Burst reads on enable.
			return PlayerPrefs.GetInt("CountOfTank", 5);
		}
		set
		{
			PlayerPrefs.SetInt("CountOfTank", value);
		}
	}
	
	public static int CoinMultiplier
	{
		
		get
		{
			return PlayerPrefs.GetInt ("CoinMultiplier", 1);
		}
		
		set
		{
			PlayerPrefs.SetInt ("CoinMultiplier", value);
		}
	}
	
	public static int FuelMultiplier
	{
		
		get
		{
			return PlayerPrefs.GetInt ("FuelMultiplier", 1);
		}
		
		set
		{
			PlayerPrefs.SetInt ("FuelMultiplier", value);
		}
	}
	
	public static bool NotificationsEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool ("Notifications", true);  
		}
		
		set
		{
			PlayerPrefsX.SetBool ("Notifications", value);
		}    
	}
	
	public static string BoughtPlane
	{
		get
		{
			return PlayerPrefs.GetString ("BoughtPlane", Planes[0]);
		}
		set
		{
			PlayerPrefs.SetString ("BoughtPlane", value);
		}
	}


	/// <summary>
	/// With no network, shows a localized alert and returns false; any reachability, including a
	/// carrier connection, returns true.
	/// </summary>
	public static bool CheckInternetConnection()
	{
		
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIAlertController.Show(LanguageManager.Instance.StringForCurrentLanguage("Internet problem"), LanguageManager.Instance.StringForCurrentLanguage("Please check your internet connection"), 
			                        LanguageManager.Instance.StringForCurrentLanguage("Exit"), null);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The notification id is the hash of data, so a new call with the same data cancels the
	/// pending one first. The delay is the whole seconds from now until time, truncated by the int
	/// cast. All shown notifications are hidden before scheduling.
	/// </summary>
	public static void Notification(DateTime time, string text, string data)
	{
		SA_Singleton<AndroidNotificationManager>.Instance.HideAllNotifications ();
		List<LocalNotificationTemplate> pendingNotifications = SA_Singleton<AndroidNotificationManager>.Instance.LoadPendingNotifications (false);
		foreach (LocalNotificationTemplate pendingNotification in pendingNotifications) 
		{
			if (pendingNotification.id == data.GetHashCode())
			{
				SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(pendingNotification.id, true);
			}
		}
		AndroidNotificationBuilder notif = new AndroidNotificationBuilder (data.GetHashCode(), 
			"Brave Jet", text, (int)(time - DateTime.Now).TotalSeconds);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(notif);
	}
	
	/// <summary>
	/// Each call subscribes another pair of handlers before connecting; once connected,
	/// achievements are loaded, and UnlockAchievement needs them.
	/// </summary>
	public static void LeaderboardInit()
	{
		GooglePlayConnection.ActionPlayerConnected += ()=> {
				Debug.Log(SA_Singleton<GooglePlayManager>.instance.currentAccount); 
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
		};
		
		GooglePlayConnection.ActionConnectionResultReceived += (GooglePlayConnectionResult result) => {
			if(result.IsSuccess) {
				Debug.Log("Connected!");
				
			} else {
				Debug.Log("Cnnection failed with code: " + result.code.ToString());
			}
		};
			
			// Start the connection
		SA_Singleton<GooglePlayConnection>.Instance.Connect();
	
	}
	public static void LeaderboardShow()
	{
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LeaderboardId);
	}
	
	public static void LeaderboardSentScore(long score)
	{
		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById (LeaderboardId, score);
	}

	/// <summary>
	/// Does nothing unless connected and the achievement is loaded and still locked.
	/// </summary>
	public static void UnlockAchievement(string id)
	{
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
		{	
			GPAchievement achievement = SA_Singleton<GooglePlayManager>.Instance.GetAchievement (id);
			if (achievement != null && achievement.State != GPAchievementState.STATE_UNLOCKED) 
			{	
				SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById (id);
			}
		}
	}
}
