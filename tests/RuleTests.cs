// Tests of the rules the jobs rest on, each played in the host's scene with the host's commands (tests/Fresh.cs
// runs every body in a fresh load with a fresh data folder); script members no input reaches are used through reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests {
	// A theory's values reach the fresh load through the process's data slots, as the body may capture nothing.
	static void Run(Action body, params object[] args) {
		AppDomain.CurrentDomain.SetData("rule args", args);
		Fresh.Run(body);
	}

	static T Arg<T>(int i) => (T)((object[])AppDomain.CurrentDomain.GetData("rule args"))[i];

	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	static object Get(object o, string field) => o.GetType().GetField(field, Any).GetValue(o);
	static void Set(object o, string field, object value) => o.GetType().GetField(field, Any).SetValue(o, value);

	static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	// The game launched and its first two seconds played (the scene's random numbers seeded: the same level each time).
	static Play Launch() {
		UnityEngine.Random.InitState(7);
		return new Play().Do("wait 2");
	}

	// The tutorial of a run: a finger on the right half, then turbo; the run goes on.
	static readonly string[] Tutorial = { "wait 3", "touch 900 320", "wait 0.1", "lift", "down BurstButton", "wait 0.1", "up BurstButton", "wait 1" };
	static readonly string[] Fly = new[] { "tap PlayButton" }.Concat(Tutorial).ToArray();

	// Steps the game until found gives something (at most 30 s).
	static T Until<T>(Play play, Func<T> found) where T : class {
		for (int i = 0; i < 300; i++, play.Do("wait 0.1"))
			if (found() is T t) return t;
		throw new Exception("not reached:\n" + play.Text);
	}

	// Steers back until the death cloud catches the plane: the save-me prompt.
	static SaveHero Crash(Play play) {
		play.Do("touch 900 320", "wait 0.1", "move 700 320");
		SaveHero menu = Until(play, Find<SaveHero>);
		play.Do("lift");
		return menu;
	}

	// The bundled config with one text replaced, as the copy cached in the data folder (read at launch).
	static void CacheConfig(string from, string to) {
		string json = Resources.Load<TextAsset>("config").text;
		Assert.Contains(from, json);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "config.json"), json.Replace(from, to));
	}

	[Theory]
	[InlineData(false, "0 1000 500 500 200 200 50 50 0")] // bundled config, the tournament goes on: "Award"
	[InlineData(true, "0 800 400 400 150 150 40 40 0")] // cached config whose tournament ends today: "AwardForOldTournament"
	public void AwardRangesHoldBothEndsAndFollowTheTournamentsLastDay(bool endsToday, string awards) => Run(() => {
		if (Arg<bool>(0)) CacheConfig("2030-12-31", DateTime.Now.ToString("yyyy-MM-dd"));
		Launch();
		Assert.Equal(Arg<string>(1), string.Join(" ", new[] { 0, 1, 2, 3, 4, 10, 11, 50, 51 }.Select(ConfigManager.Instance.GetAward)));
	}, endsToday, awards);

	[Fact]
	public void OnTheTournamentsLastDayAChallengeCannotStartButAPlainRunCan() => Fresh.Run(() => {
		CacheConfig("2030-12-31", DateTime.Now.ToString("yyyy-MM-dd"));
		Play play = Launch().Do("tap ChallengeButton", "answer Yes", "wait 2", "tap StartNewChallengeButton", "wait 1");
		Assert.Contains("[dialog] The tournament is over: Please come back tomorrow. [Exit]", play.Text);
		Assert.False(PlayerPrefs.HasKey("Last date enter to challenge"));
		play.Do("answer Exit", "tap BackButton", "wait 1", "tap PlayButton", "wait 1");
		Assert.True((bool)Get(Find<GUIManager>(), "gameStart"));
	});

	[Fact]
	public void ADownloadedConfigReplacesTheValuesAndIsCached() => Fresh.Run(() => {
		Play.Backend(Resources.Load<TextAsset>("config").text.Replace("\"data\":", "\"properties\":")
			.Replace("\"SaveMePrice\": {\"value\": 50}", "\"SaveMePrice\": {\"value\": 70}"));
		Launch();
		Assert.Equal("70", ConfigManager.Instance.configDict["SaveMePrice"].ToString());
		Assert.Equal(500L, ((Dictionary<string, object>)ConfigManager.Instance.configDict["Promotions"])["WELCOME"]);
		Assert.Contains("\"SaveMePrice\":{\"value\":70}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "config.json")));
	});

	// A code typed on the coin store's open promo screen, and done pressed.
	static void Redeem(Play play, string code) {
		Find<tk2dUITextInput>().Text = code;
		play.Do("tap PromoDone", "wait 0.1");
	}

	[Fact]
	public void APromoCodeGrantsItsCoinsOncePerCode() => Fresh.Run(() => {
		Play play = Launch().Do("tap CoinsButton", "wait 1", "tap PromoButton");
		Redeem(play, "WELCOME");
		Assert.Equal(500, HelperClass.CountOfAllCoins);
		Assert.Null(Find<PromoMenu>()); // the screen closes
		Redeem(play.Do("tap PromoButton"), "WELCOME");
		Assert.Contains("This code already used", DeviceDialog.Current);
		Redeem(play, "FLYHIGH");
		Assert.Equal(1500, HelperClass.CountOfAllCoins);
		Assert.Equal(new[] { "WELCOME", "FLYHIGH" }, PlayerPrefsX.GetStringArray("Promotions"));
	});

	[Theory]
	[InlineData("NOPE", "online", "Sorry. Not valid code")] // not in the config's table
	[InlineData("WELCOME", "offline", "Please check your internet connection")] // no network
	public void APromoCodeIsRefusedWithoutGrantingAnything(string code, string network, string message) => Run(() => {
		Play play = Launch().Do("tap CoinsButton", "wait 1", "tap PromoButton", Arg<string>(1));
		Redeem(play, Arg<string>(0));
		Assert.Contains(Arg<string>(2), DeviceDialog.Current);
		Assert.Equal(0, HelperClass.CountOfAllCoins);
		Assert.Empty(PlayerPrefsX.GetStringArray("Promotions"));
	}, code, network, message);

	[Theory]
	[InlineData(7, "7")] // one group
	[InlineData(1005, "1,005")] // a last group under 10 keeps two zeros
	[InlineData(12050, "12,050")] // under 100, one zero
	[InlineData(1234567, "1,234,567")] // a middle group and its comma
	public void TheGameOverScoreIsWrittenInGroupsOfThree(int score, string text) => Run(() => {
		Play play = Launch().Do(Fly);
		Crash(play);
		Set(PlaneController.hero, "positiveScore", Arg<int>(0) * 10f); // the run's score (tenths of distance), set once the plane is down
		GameOverMenu menu = Until(play, Find<GameOverMenu>);
		play.Do("wait 3"); // the count up
		Assert.Equal(Arg<string>(1), ((tk2dTextMesh)Get(menu, "highScore")).text);
	}, score, text);

	[Fact]
	public void AGameOverUnlocksEveryScoreAchievementTheRunReached() => Fresh.Run(() => {
		Play play = Launch().Do(Fly);
		Crash(play);
		Set(PlaneController.hero, "positiveScore", 5000 * 10f); // a run of exactly 5000
		Until(play, Find<GameOverMenu>);
		foreach (string id in new[] { "100", "500", "5000" })
			Assert.Contains("[Google Play] achievement unlocked: YOUR_ACHIEVEMENT_" + id + "_ID", play.Text);
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_100000_ID", play.Text);
	});

	[Theory]
	[InlineData(0, 1, 2, false)] // the 2nd record does not ask
	[InlineData(0, 2, 3, true)] // the 3rd does
	[InlineData(0, 3, 4, false)] // the 4th, though even, does not
	[InlineData(0, 4, 5, false)] // odd ones after 3 do not
	[InlineData(0, 5, 6, true)] // even ones from 6 do
	[InlineData(1000000, 5, 5, false)] // no record: not counted
	public void TheRatePromptComesOnRecords3And6AndEachEvenOneAfter(int best, int records, int recordsAfter, bool asks) => Run(() => {
		Play play = Launch();
		PlayerPrefs.SetInt("Player Score", Arg<int>(0));
		PlayerPrefs.SetInt("CountOfHighScore", Arg<int>(1));
		Crash(play.Do(Fly));
		Until(play, Find<GameOverMenu>);
		Assert.Equal(Arg<int>(2), PlayerPrefs.GetInt("CountOfHighScore"));
		Assert.Equal(Arg<bool>(3), play.Text.Contains("[dialog] Like this game?"));
	}, best, records, recordsAfter, asks);

	[Theory]
	[InlineData(1000, 2, 75, 0, 963, 150, false)] // coins pay the price over CheaperSaveHero (75 / 2 = 37); the price doubles
	[InlineData(10, 1, 50, 0, 10, 50, true)] // short of coins: the coin store instead, nothing charged
	[InlineData(0, 1, 50, 1, 0, 100, false)] // a watched video pays: no coins, the price still doubles
	public void SaveMeChargesItsPriceAndDoublesIt(int coins, int cheaper, int price, int video, int coinsAfter, int priceAfter, bool store) => Run(() => {
		Play play = Launch().Do(Fly);
		Crash(play);
		HelperClass.CountOfAllCoins = Arg<int>(0);
		PlayerPrefs.SetInt("CheaperSaveHero", Arg<int>(1));
		PlayerPrefs.SetInt("SaveHeroPrice", Arg<int>(2));
		PlayerPrefs.SetInt("VideoAdsWatched", Arg<int>(3));
		play.Do("tap SaveMeButton");
		Assert.Equal(Arg<int>(4), HelperClass.CountOfAllCoins);
		Assert.Equal(Arg<int>(5), PlayerPrefs.GetInt("SaveHeroPrice"));
		Assert.Equal(0, PlayerPrefs.GetInt("VideoAdsWatched"));
		play.Do("wait 0.5");
		Assert.Equal(Arg<bool>(6), Find<PurchaseMenu>() != null);
		Assert.Equal(Arg<bool>(6), PlaneController.heroDied);
	}, coins, cheaper, price, video, coinsAfter, priceAfter, store);

	[Fact]
	public void TheSaveMePriceDoublesWithEachReviveOfARunAndIsResetAtGameOver() => Fresh.Run(() => {
		Play play = Launch().Do(Fly);
		HelperClass.CountOfAllCoins = 1000;
		foreach (int price in new[] { 50, 100 }) {
			Assert.Equal(price.ToString(), Crash(play).needCoin.text);
			int coins = HelperClass.CountOfAllCoins;
			play.Do("tap SaveMeButton");
			Assert.Equal(coins - price, HelperClass.CountOfAllCoins);
			play.Do("wait 1");
		}
		Assert.Equal("200", Crash(play).needCoin.text);
		Until(play, Find<GameOverMenu>);
		Assert.Equal(50, PlayerPrefs.GetInt("SaveHeroPrice"));
	});

	[Fact]
	public void FuelOverTheTopOfTheTankBecomesASpareTank() => Fresh.Run(() => {
		Launch().Do(Fly);
		Burst burst = Burst.Instance;
		burst.Reset(); // a full tank and five spares, as a restart leaves them
		burst.addFuel(0.5f);
		Assert.Equal(6, burst.getCountOfTank());
		Assert.Equal(0.5f, burst.getVolumeOfTank(), 3);
		burst.addFuel(0.3f); // fits
		Assert.Equal(6, burst.getCountOfTank());
		Assert.Equal(0.8f, burst.getVolumeOfTank(), 3);
		burst.addFuel(0.3f); // 1.1: a spare, and 0.1 starts the next tank
		Assert.Equal(7, burst.getCountOfTank());
		Assert.Equal(0.1f, burst.getVolumeOfTank(), 3);
		Assert.Equal(7, HelperClass.CountOfTanks);
		Assert.Equal("7", burst.countTankLabel.text);
	});

	[Fact]
	public void WithOneDecorationTheSceneryKeepsIt() => Fresh.Run(() => {
		Launch();
		BackgroundGenerator scenery = Find<BackgroundGenerator>();
		GameObject only = ((GameObject[])Get(scenery, "decorPrefabs"))[0];
		Set(scenery, "decorPrefabs", new[] { only });
		PlayerPrefs.SetInt("Decoration", 0); // the one shown last
		Assert.True(System.Threading.Tasks.Task.Run(scenery.ChangeDecoration).Wait(5000), "the decoration is never chosen");
		Assert.Equal(0, PlayerPrefs.GetInt("Decoration"));
	});

	[Fact]
	public void TheDeathCloudGainsNoSpeedWhileThePlaneIsDown() => Fresh.Run(() => {
		Play play = Launch().Do(Fly);
		Crash(play);
		ScrollDeathCloud cloud = Find<ScrollDeathCloud>();
		Set(cloud, "timerForUpSpeed", 300); // the plane went down on a frame of a speed rise
		float speed = (float)Get(cloud, "deathCloudSpeed");
		play.Do("wait 1");
		Assert.Equal(speed, (float)Get(cloud, "deathCloudSpeed"));
	});

	[Fact]
	public void TurboCarriesThePlaneThroughACloudUnslowedAndWithoutItTheCloudSlows() => Fresh.Run(() => {
		Play play = Launch().Do(Fly).Do("down BurstButton");
		Cloud cloud = Until(play, () => UnityEngine.Object.FindObjectsOfType<Cloud>().FirstOrDefault(c => c.transform.position.x > -30));
		for (int i = 0; i < 10; i++, play.Do("wait 0.02"))
			cloud.transform.position = PlaneController.hero.transform.position;
		Assert.False(PlaneController.heroSlow);
		play.Do("up BurstButton");
		for (int i = 0; i < 10; i++, play.Do("wait 0.02"))
			cloud.transform.position = PlaneController.hero.transform.position;
		Assert.True(PlaneController.heroSlow);
	});

	[Fact]
	public void TheEmptyTankPulsesUntilFuelBringsASpareThenSettles() => Fresh.Run(() => {
		Play play = Launch().Do(Fly);
		Transform tank = Find<CountOfTankSprite>().transform;
		Vector3 size = tank.localScale;
		Set(Burst.Instance, "countTank", 0);
		play.Do("wait 0.25");
		Assert.NotEqual(size, tank.localScale);
		Burst.Instance.addFuel(1f);
		play.Do("wait 2");
		Assert.Equal(size, tank.localScale);
	});

	[Fact]
	public void TodaysBoardShownAgainKeepsItsNamesInPlace() => Fresh.Run(() => {
		Play.Backend("{\"leaderboards\":{\"DailyScores\":{\"" + Play.Today + "\":[" + string.Join(",", Enumerable.Range(1, 12).Select(i =>
			"{\"playerId\":\"" + i + "\",\"score\":" + (1300 - 100 * i) + ",\"data\":{\"name\":\"P" + i + "\",\"facebookid\":\"" + i + "\"}}")) + "]}}}");
		Environment.SetEnvironmentVariable("FB_USER_ID", "12");
		PlayerPrefs.SetString("Last date enter to challenge", AESCryptography.Encrypt(DateTime.Now.Date.ToString(), "ENCRYPTION_PASSPHRASE", "ENCRYPTION_SALT", "SHA1", 2, "ENCRYPTION_IV_16", 256));
		Play play = Launch().Do("tap ChallengeButton", "answer Yes", "wait 2");
		Func<float> at = () => UnityEngine.Object.FindObjectsOfType<LeaderboardPlayer>().Single(p => p.position.text == "12").name.transform.position.x;
		float x = at();
		play.Do("tap WeekTab", "tap DayTab", "wait 2");
		Assert.Equal(x, at());
	});

	// n turns of the finger counterclockwise around the joystick's centre: n loops of the plane.
	static string[] Loops(int n) => new[] { "touch 1000 320", "wait 0.1" }.Concat(Enumerable.Range(1, 12 * n).SelectMany(k => new[] {
		FormattableString.Invariant($"move {1000 + 100 * Math.Cos(k * Math.PI / 6):0} {320 + 100 * Math.Sin(k * Math.PI / 6):0}"), "wait 0.1" }))
		.Append("lift").ToArray();

	// The run's score beyond its distance (tenths of a point).
	static double Bonus() => Math.Round((float)Get(PlaneController.hero, "positiveScore") - PlaneController.hero.GetDistance());

	[Fact]
	public void EachLoopOfAChainScoresItsPlaceInIt() => Fresh.Run(() => {
		Play play = Launch().Do(Fly).Do(Loops(2));
		Assert.Equal(2, PlaneController.comboCounter);
		Assert.Equal(1000 + 2000, Bonus());
		play.Do("wait 4.5").Do(Loops(1)); // the chain ended 4 s after its last loop; a new one starts
		Assert.Equal(2, PlaneController.highestComboCounter);
		Assert.Equal(1, PlaneController.comboCounter);
		Assert.Equal(3000 + 1000, Bonus());
	});

	[Fact]
	public void ThePlaneDrivenIntoTheTopEdgeLevelsItsNoseThereAndStaysOnScreen() => Fresh.Run(() => {
		Play play = Launch().Do(Fly).Do("touch 900 320", "wait 0.1", "move 900 420", "wait 3");
		float steepest = 0;
		for (int i = 0; i < 60; i++, play.Do("wait 0.05")) {
			float y = PlaneController.hero.transform.position.y;
			Assert.True(y > 8.1f && y < 8.81f, "y " + y);
			steepest = Math.Max(steepest, Math.Abs(PlaneController.hero.planeAngle));
		}
		Assert.True(steepest < 45, "nose at " + steepest);
		Assert.False(PlaneController.heroDied);
	});

	[Theory]
	[InlineData("", 1000, "Coin300 Coin600 Coin900 Coin1500 Plane1 Tank1 Tank1 Tank1")] // below the 5th plane: its price; dear tanks: 1 at least
	[InlineData("strato x", 100, "Coin800 Coin1600 Coin2400 Coin4000 Plane10 Tank8 Tank16 Tank24")] // the best owned plane's predecessor; the next plane
	[InlineData("mystic", 100, "Coin1800 Coin3600 Coin5400 Coin9000 Tank18 Tank36 Tank54 Tank90")] // the last but one owned: a 4th tank prize, no plane
	public void TheWheelsPrizesComeFromPlaneAndTankPrices(string owned, int tankPrice, string prizes) => Run(() => {
		if (Arg<int>(1) != 100) CacheConfig("\"PriceOfOneTank\": {\"value\": 100}", "\"PriceOfOneTank\": {\"value\": " + Arg<int>(1) + "}");
		Play play = Launch();
		if (Arg<string>(0) != "") PlayerPrefs.SetInt(Arg<string>(0), 0);
		play.Do("tap BonusButton", "wait 1");
		IEnumerable<DailyBonus> all = UnityEngine.Object.FindObjectsOfType<DailyBonus>().OrderBy(s => s.bonusType.ToString()).ThenBy(s => s.bonusAmount);
		Assert.Equal(Arg<string>(2), string.Join(" ", all.Select(s => s.bonusType + "" + s.bonusAmount)));
	}, owned, tankPrice, prizes);

	[Theory]
	[InlineData("Coin")]
	[InlineData("Tank")]
	[InlineData("Plane")]
	public void TheWheelPaysThePrizeItStopsOn(string kind) => Run(() => {
		Play play = Launch();
		PlayerPrefs.SetInt("jet", 1); // equipped
		play.Do("tap BonusButton", "wait 1");
		int amount = Win(Arg<string>(0)).bonusAmount;
		Assert.Equal(Arg<string>(0) == "Coin" ? amount : 0, HelperClass.CountOfAllCoins);
		Assert.Equal(Arg<string>(0) == "Tank" ? 5 + amount : 5, HelperClass.CountOfTanks);
		Assert.Equal(Arg<string>(0) == "Plane" ? "0 1 thunder" : "1 -1 jet", PlayerPrefs.GetInt("jet") + " " + PlayerPrefs.GetInt("thunder", -1) + " " + HelperClass.BoughtPlane);
		Assert.Equal(Arg<string>(0) == "Plane", Find<PlaneBlankAnimation>() != null); // the congratulation
	}, kind);

	[Fact]
	public void APlaneWonWithNoSavedJetStaysTheOnlyOneEquippedWhenThePlanesMenuOpensAndFlies() => Fresh.Run(() => {
		Play play = Launch().Do("tap BonusButton", "wait 1");
		Win("Plane");
		play.Do("tap EquipNewPlane", "wait 1", "tap BackButton", "wait 1", "tap ShopButton", "wait 1", "tap PlanesButton", "wait 1");
		Assert.Equal("0 1", PlayerPrefs.GetInt("jet") + " " + PlayerPrefs.GetInt("thunder"));
		play.Do("tap BackButton", "wait 1", "tap BackButton", "wait 1", "tap PlayButton", "wait 1");
		Assert.EndsWith("Equip thunder", play.Text.Split('\n').Last(l => l.StartsWith("Equip")).Trim());
	});

	// Ends a spin of the open wheel on the first segment of the kind (where the spin's tween would stop): the segment won.
	static DailyBonus Win(string kind) {
		BonusCircleManager wheel = Find<BonusCircleManager>();
		DailyBonus[] segments = (DailyBonus[])Get(wheel, "segments");
		int won = Array.FindIndex(segments, s => s.bonusType.ToString() == kind);
		wheel.GetType().GetMethod("RollEnd", Any).Invoke(wheel, new object[] { won });
		return segments[won];
	}

	[Fact]
	public void ASpinLocksTheWheelForADayAndSchedulesItsReminder() => Fresh.Run(() => {
		Play play = Launch().Do("tap BonusButton", "wait 1", "tap SpinWheel", "wait 4");
		Assert.Matches(@"\[notification\] scheduled in 86399 s: .*: Your daily bonus", play.Text);
		Assert.Contains("23:59 h", Find<BonusCircleManager>().GetComponentsInChildren<tk2dTextMesh>().Select(t => t.text));
		play.Do("tap BackButton", "wait 1", "tap BonusButton", "wait 1", "tap SpinWheel");
		Assert.EndsWith("tap SpinWheel: refused", play.Text.Trim());
	});

	[Fact]
	public void TheChallengeDateIsStoredEncryptedAndReadBackAsToday() => Fresh.Run(() => {
		Play play = Launch().Do("tap ChallengeButton", "wait 0.5", "answer Yes", "wait 2");
		Assert.True(Find<ChallengeMenu>().resultMenu); // no date yet: yesterday's results
		play.Do("tap StartNewChallengeButton").Do(Tutorial);
		string stored = PlayerPrefs.GetString("Last date enter to challenge"), today = DateTime.Now.Date.ToString();
		Assert.DoesNotContain(today, stored);
		Assert.Equal(today, AESCryptography.Decrypt(stored, "ENCRYPTION_PASSPHRASE", "ENCRYPTION_SALT", "SHA1", 2, "ENCRYPTION_IV_16", 256));
		play.Do("tap PauseButton", "wait 1", "tap HomeButton", "wait 1", "tap ChallengeButton", "wait 2");
		Assert.False(Find<ChallengeMenu>().resultMenu); // entered today: today's board
	});

	[Fact]
	public void LaterRunsFlyMarkersForTheLastFlightTheRecordAndFriendsOnTodaysBoard() => Fresh.Run(() => {
		Play.Backend("{\"leaderboards\":{\"DailyScores\":{\"" + Play.Today +
			"\":[{\"playerId\":\"7\",\"score\":300,\"data\":{\"name\":\"Bob Lee\",\"facebookid\":\"7\"}}]}}}");
		Environment.SetEnvironmentVariable("FB_FRIENDS", "7");
		Play play = Launch().Do("tap ProfileButton", "wait 1", "tap ShareButton", "answer Yes", "wait 1", "tap BackButton", "wait 1").Do(Fly);
		Crash(play);
		play.Do("wait 4");
		PlayerPrefs.SetInt("LastFlight", 40);
		PlayerPrefs.SetInt("Player Score", 90);
		play.Do("tap PlayAgain", "wait 3");
		string[] markers = UnityEngine.Object.FindObjectsOfType<DeathScore>().Select(d => d.name + " " + d.surname + " " + d.score).OrderBy(m => m).ToArray();
		Assert.Equal(new[] { "Bob Lee 300", "My last 40", "My record 90" }, markers);
	});
}
