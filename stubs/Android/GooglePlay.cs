// Stand-in for the Android native plug-in's Google Play games services (plain replacement): sign-in with the device's account, achievements and scores kept in memory, what the device shows is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnectionResult {

	public int code;

	public bool IsSuccess {
		get { return code == 0; }
	}

	public GooglePlayConnectionResult(int code) {
		this.code = code;
	}
}

public class GPAchievement {

	public GPAchievementState State;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {

	public static event Action ActionPlayerConnected = delegate { };
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState State {
		get { return IsDestroyed ? GPConnectionState.STATE_DISCONNECTED : Instance.state; }
	}

	/// <summary>
	/// Signs in after one second with no account picker, succeeding whenever the network is
	/// reachable.
	/// </summary>
	public void Connect() {
		if (state != GPConnectionState.STATE_DISCONNECTED) {
			return;
		}
		state = GPConnectionState.STATE_CONNECTING;
		Engine.Later(() => {
			bool online = Application.internetReachability != NetworkReachability.NotReachable;
			state = online ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
			Debug.Log(online ? "[Google Play] signed in as " + Environment.UserName : "[Google Play] sign-in failed: no network");
			// 7 is the network error code of a failed connection.
			ActionConnectionResultReceived(new GooglePlayConnectionResult(online ? 0 : 7));
			if (online) {
				ActionPlayerConnected();
			}
		}, 1f);
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {

	readonly Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
	bool achievementsLoaded;

	static bool Connected {
		get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
	}

	public string currentAccount {
		get { return Connected ? Environment.UserName : null; }
	}

	public void LoadAchievements() {
		Engine.Later(() => achievementsLoaded = Connected, 0.5f);
	}

	// Once loaded, the service knows every achievement the game asks for; each starts locked.
	public GPAchievement GetAchievement(string id) {
		if (!achievementsLoaded) {
			return null;
		}
		GPAchievement a;
		if (!achievements.TryGetValue(id, out a)) {
			achievements[id] = a = new GPAchievement { State = GPAchievementState.STATE_REVEALED };
		}
		return a;
	}

	public void UnlockAchievementById(string id) {
		GPAchievement a = GetAchievement(id);
		if (Connected && a != null && a.State != GPAchievementState.STATE_UNLOCKED) {
			a.State = GPAchievementState.STATE_UNLOCKED;
			Debug.Log("[Google Play] achievement unlocked: " + id);
		}
	}

	/// <summary>
	/// Only the best score per leaderboard is kept, in memory; nothing reaches Google's servers.
	/// </summary>
	public void SubmitScoreById(string leaderboardId, long score) {
		if (!Connected) {
			return;
		}
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best) {
			bestScores[leaderboardId] = score;
		}
		Debug.Log("[Google Play] score " + score + " submitted to " + leaderboardId);
	}

	/// <summary>
	/// Prints the player's best score instead of opening the leaderboard screen.
	/// </summary>
	public void ShowLeaderBoardById(string leaderboardId) {
		if (!Connected) {
			Debug.Log("[Google Play] leaderboard unavailable: not signed in");
			return;
		}
		long best;
		Debug.Log("[Google Play] leaderboard " + leaderboardId + ": " + (bestScores.TryGetValue(leaderboardId, out best) ? "1. " + currentAccount + " " + best : "no scores"));
	}
}
