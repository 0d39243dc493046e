// One short test a job of the design for the menu jobs (10 to 17), played through the host's scene with the
// host's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test body goes through Fresh.Run, so the PlayerPrefs, static fields and environment
/// variables it sets start empty and are gone for the next test. The assertions read the host's
/// printed text, the back end's file and the game's statics directly.
/// </summary>
public class MenuJobTests {
	/// <summary>
	/// Sets the login identity through environment variables, which Fresh.Run clears before each
	/// body. The tests call it before constructing Play, so the launch already sees it.
	/// </summary>
	static void LogInAs(string id, string name) {
		Environment.SetEnvironmentVariable("FB_USER_ID", id);
		Environment.SetEnvironmentVariable("FB_USER_NAME", name);
	}

	// The last line that show printed for the root object named root.
	static string Shown(Play play, string root) {
		// Last picks the newest print, so after several show commands the check sees the latest
		// state. It throws if no line begins with the root name and a colon, for example when that
		// menu was never shown.
		return play.Text.Split('\n').Last(l => l.StartsWith(root + ":"));
	}

	// From the main menu: the tutorial's two controls, then back into the death cloud until the game is over.
	static readonly string[] ShortRun = { "tap PlayButton", "wait 1", "down BurstButton", "wait 0.2", "up BurstButton",
		"touch 900 320", "wait 0.1", "move 700 300", "wait 10", "lift" };

	[Fact]
	public void ProfileShowsStatisticsAndItsSwitchesMuteAndCancelReminders() => Fresh.Run(() => {
		// The two statistics are written after launch but before the profile opens, so the profile
		// reads 77 and 3 when tap ProfileButton builds it.
		Play play = new Play().Do("wait 1");
		PlayerPrefs.SetInt("BestFlight", 77);
		PlayerPrefs.SetInt("WonChallenges", 3);
		// Sound and notifications are each switched once from their defaults, and the second show
		// records the switches' states for the last assertion.
		play.Do("tap ProfileButton", "wait 1", "show", "tap SettingsTab", "tap SoundButton", "tap NotificationsButton", "wait 0.5", "show");
		Assert.Contains("\"Best flight 77\"", play.Text);
		Assert.Contains("\"Won challenges\", \"3\"", play.Text);
		// The default of 1 tells a missing key from a stored 0, so only a written 0 passes.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Assert.False(UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "music").isPlaying);
		Assert.False(HelperClass.NotificationsEnabled);
		Assert.Contains("[notification] all scheduled notifications cancelled", play.Text);
		Assert.Contains("SoundButton, off x2, NotificationsButton", Shown(play, "ProfileMenu(Clone)"));
	});

	[Fact]
	public void BonusWheelGivesOnePrizeADayAndSchedulesItsReminder() => Fresh.Run(() => {
		// The second tap SpinWheel comes after the wheel has paid and locked for the day, so the
		// host is expected to report it as refused.
		Play play = new Play().Do("wait 1", "tap BonusButton", "wait 1", "tap SpinWheel", "wait 4", "show", "tap SpinWheel");
		// The wheel's prizes come from the bear's price (3000) and a tank's (100): coins, tanks or the thunder.
		int coins = HelperClass.CountOfAllCoins, tanks = HelperClass.CountOfTanks - 5;
		// Exactly one prize kind may have paid: coins alone, tanks alone, or neither with the
		// plane bought. Tanks start at 5 in a fresh data folder, hence the subtraction.
		Assert.True(new[] { 300, 600, 900, 1500 }.Contains(coins) && tanks == 0 || coins == 0 && new[] { 3, 6, 9 }.Contains(tanks)
			|| coins == 0 && tanks == 0 && HelperClass.BoughtPlane == "thunder", "coins " + coins + ", tanks " + tanks);
		// 86399 s is 23 h 59 min 59 s, which matches the 23:59 h countdown checked next.
		Assert.Matches(@"\[notification\] scheduled in 86399 s: .*: Your daily bonus is waiting", play.Text);
		Assert.Contains("\"23:59 h\"", Shown(play, "BonusMenu(Clone)"));
		Assert.Contains("tap SpinWheel: refused", play.Text);
		play.Do("tap BackButton", "wait 1");
		// Back on the main menu, the bonus button's mark is expected to be hidden once the day's
		// spin is used.
		Assert.False(UnityEngine.Object.FindObjectOfType<BonusButtonAlert>().transform.Find("BonusMark").gameObject.activeSelf);
	});

	[Fact]
	public void ChallengeAfterLoginAwardsYesterdayAndPostsTheRunToTodaysBoard() => Fresh.Run(() => {
		// Yesterday's board (Play.Today - 1) holds two entries, with the logged-in id 1 holding
		// the higher score of 500. The test expects this win to pay 1000 coins and count one won
		// challenge.
		string backend = Play.Backend("{\"leaderboards\":{\"DailyScores\":{\"" + (Play.Today - 1) + "\":[" +
			"{\"playerId\":\"7\",\"score\":300,\"data\":{\"name\":\"Bob Lee\",\"facebookid\":\"7\"}}," +
			"{\"playerId\":\"1\",\"score\":500,\"data\":{\"name\":\"Ann\",\"facebookid\":\"1\"}}]}}}");
		LogInAs("1", "Ann");
		// Answering No to the first prompt must leave no challenge menu open. The second attempt
		// answers Yes.
		Play play = new Play().Do("wait 1", "tap ChallengeButton", "answer No", "wait 1");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ChallengeMenu>());
		play.Do("tap ChallengeButton", "answer Yes", "wait 2", "show", "tap CollectPrize", "wait 1");
		Assert.Contains("\"Ann\", \"500\"", Shown(play, "ChallengeResultMenu(Clone)"));
		Assert.Equal(1000, HelperClass.CountOfAllCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("WonChallenges"));
		play.Do("tap StartNewChallengeButton", "wait 0.5");
		// Each call reads the back end's file again and takes the first entry of today's board,
		// keyed by Play.Today. Every assertion therefore sees what the game has written by then.
		Func<long> posted = () => (long)JsonNode.Parse(File.ReadAllText(backend))["leaderboards"]["DailyScores"][Play.Today.ToString()][0]["score"];
		// Starting a new challenge is expected to post a 0 entry on today's board before any run.
		Assert.Equal(0, posted());
		// Skip(1) drops tap PlayButton, since StartNewChallengeButton has already begun the run.
		play.Do(ShortRun.Skip(1).ToArray());
		play.Do("tap HomeButton", "wait 1", "tap BackButton", "wait 1", "tap ChallengeButton", "wait 2", "show");
		// After the crash and a fresh entry into the challenge, today's board is expected to hold
		// the run's LastFlight, which must be above zero.
		Assert.Equal(PlayerPrefs.GetInt("LastFlight"), posted());
		Assert.True(posted() > 0);
		// A later entry of the same day reads the stored date back and shows today's board with the run's score.
		Assert.Contains("\"Ann\", \"" + posted() + "\"", Shown(play, "ChallengeMenu(Clone)"));
	});

	[Fact]
	public void RewardVideoGrantsCoinsThenWaitsFourHours() => Fresh.Run(() => {
		// wait 6 lets the rewarded video finish before its dialog is dismissed. The second tap
		// should only report the four-hour wait.
		Play play = new Play().Do("wait 1", "tap FreeCoinsButton", "wait 6", "answer Thanks", "tap FreeCoinsButton");
		Assert.Contains("[Vungle] video ad playing", play.Text);
		Assert.Contains("[dialog] Congratulations: You get 100 coins", play.Text);
		Assert.Equal(100, HelperClass.CountOfAllCoins);
		// Only the prefix 03:59:5 is matched, because the last seconds digit depends on how much
		// time has passed since the reward.
		Assert.Contains("Reward video will be available in 03:59:5", play.Text);
		Assert.False(UnityEngine.Object.FindObjectOfType<VungleVideoAdsManager>().transform.Find("FreeCoinsMark").gameObject.activeSelf);
	});

	[Fact]
	public void MoreGamesShowsTheAdAndTheBackEndCanHideItWhileTheBannerNeedsNetwork() => Fresh.Run(() => {
		// The bundled config's data object is cut out and sent as the back end's properties, with
		// MoreGamesVisible flipped to false. LastIndexOf('}') drops the enclosing object's closing
		// brace, which the new wrapper replaces.
		string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "config.json"));
		string data = config.Substring(config.IndexOf('{', config.IndexOf("\"data\"")));
		Play.Backend("{\"properties\":" + data.Substring(0, data.LastIndexOf('}')).Replace("\"MoreGamesVisible\": {\"value\": true}", "\"MoreGamesVisible\": {\"value\": false}") + "}");
		// Offline at launch: the banner finds nothing to show; the device is online again at once.
		Application.internetReachability = NetworkReachability.NotReachable;
		// online restores the network after the launch found it unreachable. The first main menu
		// still has the more-games button.
		Play play = new Play().Do("online", "wait 2", "tap MoreGamesButton");
		Assert.Contains("[Chartboost] more apps ad shown", play.Text);
		Assert.Null(GameObject.Find("OpenPromoGame"));
		// The back end's config (MoreGamesVisible false) hides the button on the next main menu.
		play.Do("tap ProfileButton", "wait 1", "tap BackButton", "wait 1", "tap MoreGamesButton");
		Assert.NotNull(GameObject.Find("MainMenu(Clone)"));
		Assert.Contains("tap MoreGamesButton: not found", play.Text);
		// With the web stand-in: the banner of the list's first game opens, its app address opens, and it closes.
		Process server = WebServer();
		try {
			// A second Play starts a new session in the same load, now with WEB_SERVER set by
			// WebServer.
			play = new Play().Do("wait 2", "show");
			Assert.EndsWith("OpenPromoGame, ClosePromo, picture 512x256", Shown(play, "PromoBanner").Trim());
			// appUrls is private, so reflection reads the list the banner filled from the server's
			// game list. The test expects it to hold two addresses.
			var appUrls = (System.Collections.Generic.List<string>)typeof(AdvertiseDownload).GetField("appUrls", BindingFlags.Instance | BindingFlags.NonPublic)
				.GetValue(UnityEngine.Object.FindObjectOfType<AdvertiseDownload>());
			play.Do("tap OpenPromoGame", "tap ClosePromo");
			Assert.Equal(2, appUrls.Count);
			Assert.Contains("[open url] " + appUrls[0], play.Text);
			Assert.Null(GameObject.Find("OpenPromoGame"));
		} finally {
			// Killing the server in finally stops the python process even when an assertion above
			// fails.
			server.Kill();
		}
	});

	// The web stand-in (stubs/WebServer/server.py) on a free port of this machine, with WEB_SERVER pointed at it.
	static Process WebServer() {
		// Binding port 0 lets the system pick a free port. The listener is stopped so that the
		// server can bind that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
		Process server = Process.Start(new ProcessStartInfo("python3", Path.Combine(root, "stubs", "WebServer", "server.py") + " " + port) { RedirectStandardOutput = true });
		// Blocks until the server prints its first line, so the session starts only once the
		// server is listening.
		server.StandardOutput.ReadLine(); // "serving on ..."
		Environment.SetEnvironmentVariable("WEB_SERVER", "http://127.0.0.1:" + port);
		return server;
	}

	[Fact]
	public void TopPlayersShowsTheRunOnTheLeaderboardAndPlayUnlocksTheStartAchievement() => Fresh.Run(() => {
		// ShortRun starts from the main menu after a 2 s launch. The wait 1 comes before the
		// top-players button is tapped.
		Play play = new Play().Do("wait 2").Do(ShortRun).Do("wait 1", "tap TopPlayersButton");
		Assert.Contains("[Google Play] achievement unlocked: YOUR_ACHIEVEMENT_START_ID", play.Text);
		// With no login, the board entry is expected under the machine's user name, scored with
		// the run's LastFlight.
		Assert.Contains("[Google Play] leaderboard YOUR_LEADERBOARD_ID: 1. " + Environment.UserName + " " + PlayerPrefs.GetInt("LastFlight"), play.Text);
	});

	[Fact]
	public void ShareAsksForLoginThenPostsTheRecordToTheWall() => Fresh.Run(() => {
		LogInAs("1", "Ann");
		Play play = new Play().Do("wait 1");
		// The record is set after launch and before the profile opens, so the shared post carries
		// 13. The \b in the match keeps 13 from matching inside a longer number.
		PlayerPrefs.SetInt("Player Score", 13);
		play.Do("tap ProfileButton", "wait 1", "tap ShareButton", "answer Yes", "wait 3", "show");
		Assert.Contains("[dialog] Facebook: Log in as Ann?", play.Text);
		Assert.Matches(@"\[facebook\] Ann shared: .*\b13\b", play.Text);
		Assert.Contains("Thanks for posting", play.Text);
		Assert.Contains("\"Ann\"", Shown(play, "ProfileMenu(Clone)"));
	});

	[Fact]
	public void DemoControlsSpinStopAndReloadTheScene() => Fresh.Run(() => {
		Play play = new Play().Do("tap SpinLeftButton", "wait 1");
		GameObject spinner = GameObject.Find("Spinner");
		// One second after the left spin starts, the spinner is expected at about 4 degrees. The
		// range allows for frame timing.
		float angle = spinner.transform.eulerAngles.y;
		Assert.InRange(angle, 3.5f, 4.5f);
		play.Do("tap StopSpinButton", "wait 1");
		// A precision of 3 compares to three decimals, so a stopped spinner must hold its angle
		// through the wait.
		Assert.Equal(angle, spinner.transform.eulerAngles.y, 3);
		play.Do("tap ReloadButton", "wait 0.5");
		GameObject fresh = GameObject.Find("Spinner");
		// Unity's overloaded == reports a destroyed object as null, so the old spinner is gone
		// after the reload. Find returns the new one at 0 degrees.
		Assert.True(spinner == null);
		Assert.Equal(0, fresh.transform.eulerAngles.y, 3);
	});
}
