// Jobs 2 to 9 of the design, one short test each, played through the host's scene with the host's commands.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays from a fresh launch through Fresh.Run. Touch commands address the 1136 by 640
/// target screen, so y 320 is mid-height and x 900 lies in the right half, where a finger steers.
/// </summary>
public class PlayJobTests {
	// Play, and a touch of turbo (the steering below ends the tutorial).
	static readonly string[] Tutorial = { "wait 1", "tap PlayButton", "wait 3", "down BurstButton", "wait 0.5", "up BurstButton" };

	// Steering back, turning away from the nearer edge (whose autopilot would level the nose), flies the plane into
	// the death cloud, and the save-me prompt opens.
	static Play Crash(Play play) {
		// Moving the finger from x 900 to 700 drags it back. The end height is 300 or 340, chosen
		// from the sign of the hero's y.
		play.Do("touch 900 320", "wait 0.1", PlaneController.hero.transform.position.y > 0 ? "move 700 300" : "move 700 340");
		// Polls every 0.25 s for at most 60 steps (15 s of game time) and stops as soon as the
		// save-me prompt exists. The finger stays down meanwhile, and callers assert on the prompt
		// themselves.
		for (int i = 0; i < 60 && !Open<SaveHero>(); i++) play.Do("wait 0.25");
		return play.Do("lift");
	}

	// Drags the plane carousel 20 units (five cards) to the left.
	static readonly string[] Drag = { "touch 1000 320", "wait 0.05", "move 990 320", "wait 0.05", "move 360 320", "wait 0.05", "lift", "wait 1" };

	/// <summary>
	/// FindObjectOfType finds only active objects, so a menu counts as open only while it is
	/// active.
	/// </summary>
	static bool Open<T>() where T : Object => Object.FindObjectOfType<T>() != null;

	[Fact]
	public void RunTeachesTheControlsBurnsTurboScoresAndEndsInSaveMe() => Fresh.Run(() => {
		Random.InitState(7); // the same level each time: no fuel pickup while the turbo burns
		Play play = new Play().Do("wait 1", "tap PlayButton", "wait 3", "show");
		Assert.Contains("TapToBurst: \"Hold here\", \"for turbo\"", play.Text);
		Assert.Contains("TapToRule: \"Touch here\", \"to steer\"", play.Text);
		// Touching right and moving up steers. Holding turbo for 4 s is expected to burn one of
		// the five spare tanks, leaving 4.
		play.Do("touch 900 320", "wait 0.1", "move 950 370", "wait 1", "lift", "down BurstButton", "wait 4", "up BurstButton", "wait 2");
		Assert.True(LevelGenerat.Instance.tutorialCompleted);
		Assert.Equal(4, HelperClass.CountOfTanks);
		int score = PlaneController.hero.getScore();
		Assert.True(score > 0);
		Assert.Contains("HUD: \"" + score + "\"", play.Do("show").Text);
		Crash(play);
		Assert.True(Open<SaveHero>());
	});

	[Fact]
	public void SaveMeSendsToTheCoinStoreWhenShortRevivesAfterAVideoThenForDoubledCoins() => Fresh.Run(() => {
		Play play = new Play();
		// With no coins, the 50-coin save sends the player to the coin store. The video path then
		// revives without coins and still doubles the price to 100.
		Crash(play.Do(Tutorial)).Do("show", "tap SaveMeButton", "wait 1");
		Assert.Contains("SaveMenu(Clone): \"50\"", play.Text);
		Assert.True(Open<PurchaseMenu>());
		play.Do("tap BackButton", "wait 1", "tap WatchVideo", "wait 6");
		Assert.Contains("[Vungle] video ad finished", play.Text);
		Assert.False(PlaneController.heroDied);
		Assert.False(Open<SaveHero>());
		Assert.Equal(100, PlayerPrefs.GetInt("SaveHeroPrice"));
		// 100 coins exactly cover the doubled price, so the second save pays and the price doubles
		// again to 200.
		HelperClass.CountOfAllCoins = 100;
		Crash(play);
		int coins = HelperClass.CountOfAllCoins;
		play.Do("show", "tap SaveMeButton", "wait 1");
		Assert.Contains("SaveMenu(Clone): \"100\"", play.Text);
		Assert.Equal(coins - 100, HelperClass.CountOfAllCoins);
		Assert.Equal(200, PlayerPrefs.GetInt("SaveHeroPrice"));
		Assert.False(PlaneController.heroDied);
	});

	[Fact]
	public void GameOverSavesTheFlightAsksForARatingAndSellsTheNextPlane() => Fresh.Run(() => {
		Play play = new Play();
		// 600 coins cover the 500-coin offered plane. CountOfHighScore 2 makes this record the
		// third, which is expected to raise the rating prompt.
		HelperClass.CountOfAllCoins = 600;
		PlayerPrefs.SetInt("CountOfHighScore", 2);
		Crash(play.Do(Tutorial)).Do("wait 5", "show");
		int score = PlaneController.hero.getScore(), runCoins = PlaneController.hero.getCountOfCoins();
		// The score appears twice because, in a fresh folder, this run is both the flight and the
		// new best.
		Assert.Contains("GameOverMenu(Clone): \"Game over\", \"" + score + "\", \"" + score + "\", \"x0\", \"" + runCoins + "\", \"500\", \"THUNDER\"", play.Text);
		Assert.Equal(score, PlayerPrefs.GetInt("LastFlight"));
		Assert.Equal(score, PlayerPrefs.GetInt("BestFlight"));
		Assert.Equal(score, PlayerPrefs.GetInt("Player Score"));
		Assert.Equal(3, PlayerPrefs.GetInt("CountOfHighScore"));
		Assert.True(PlayerPrefs.GetInt("TotalLength") > 0);
		Assert.Contains("[dialog] Like this game?", play.Text);
		Assert.Contains("[Google Play] score " + score + " submitted", play.Text);
		int coins = HelperClass.CountOfAllCoins;
		// Later dismisses the rating prompt, and the wait gives the offer time to appear before it
		// is bought.
		play.Do("answer Later", "wait 3", "tap BuyOfferedPlane", "wait 1");
		Assert.Equal(coins - 500, HelperClass.CountOfAllCoins);
		// In these tests a plane's key is absent when the plane is not owned, 0 when owned and 1
		// when equipped. Buying the offer equips it.
		Assert.Equal(1, PlayerPrefs.GetInt("thunder"));
		play.Do("tap PlayAgain", "wait 1");
		Assert.False(Open<GameOverMenu>());
		Assert.False(PlaneController.heroDied);
		Assert.Contains("Equip thunder", play.Text);
	});

	[Fact]
	public void PauseStopsTimeResumesPausesOnFocusLossGoesHomeAndBackQuits() => Fresh.Run(() => {
		// Steering ends the tutorial before the pause. A timeScale of 0 then shows that the pause
		// stops game time.
		Play play = new Play().Do(Tutorial).Do("touch 900 320", "wait 0.1", "move 950 370", "wait 0.5", "lift", "tap PauseButton", "wait 1");
		Assert.True(Open<PauseMenu>());
		Assert.Equal(0f, Time.timeScale);
		play.Do("tap ResumeButton", "wait 1");
		Assert.False(Open<PauseMenu>());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PlaneController.heroDied);
		// Going to the background and back is expected to open the pause menu by itself.
		play.Do("background", "foreground", "wait 1");
		Assert.True(Open<PauseMenu>());
		play.Do("tap HomeButton", "wait 1");
		Assert.False(Open<PauseMenu>());
		Assert.True(Open<MainMenu>());
		// back on the main menu ends the session.
		play.Do("back");
		Assert.True(play.Session.Ended);
	});

	[Fact]
	public void ShopHubOpensEachStoreAndComesBack() => Fresh.Run(() => {
		Play play = new Play().Do("wait 1", "tap ShopButton", "wait 1", "tap PlanesButton", "wait 1");
		Assert.True(Open<PlanesMenu>());
		Assert.False(Open<ShopMenu>());
		play.Do("tap BackButton", "wait 1", "tap TurboStore", "wait 1");
		Assert.True(Open<TurboMenu>());
		play.Do("tap BackButton", "wait 1", "tap SpecialButton", "wait 1");
		Assert.True(Open<PurchaseMenu>());
		// The saved PurchaseMenu value tells how the store was opened: 0 from SpecialButton and 1
		// from CoinsButton.
		Assert.Equal(0, PlayerPrefs.GetInt("PurchaseMenu"));
		play.Do("tap BackButton", "wait 1", "tap CoinsButton", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("PurchaseMenu"));
		play.Do("tap BackButton", "wait 1");
		Assert.True(Open<ShopMenu>());
		Assert.False(Open<PurchaseMenu>());
		play.Do("tap BackButton", "wait 1");
		Assert.True(Open<MainMenu>());
		Assert.False(Open<ShopMenu>());
	});

	[Fact]
	public void PlanesAreBoughtEquippedAndFlownAtTheirSpeed() => Fresh.Run(() => {
		Play play = new Play();
		HelperClass.CountOfAllCoins = 1200;
		// The tornado costs 1000 of the 1200 coins, leaving 200. Equipping it moves jet from 1 to
		// 0.
		play.Do("wait 1", "tap ShopButton", "wait 1", "tap PlanesButton", "wait 1", "touch 824 320", "wait 0.05", "lift", "wait 1", "tap tornado button", "wait 1", "tap EquipNewPlane", "wait 1");
		Assert.Equal(200, HelperClass.CountOfAllCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("tornado"));
		Assert.Equal(0, PlayerPrefs.GetInt("jet"));
		// The fortress costs more than the 200 coins left, so Yes leads to the coin store and the
		// key stays unset, read here with a default of -1.
		play.Do("touch 696 320", "wait 0.05", "lift", "wait 1", "tap fortress button", "answer Yes", "wait 1");
		Assert.Contains("[dialog] Not enough coins", play.Text);
		Assert.True(Open<PurchaseMenu>());
		Assert.Equal(-1, PlayerPrefs.GetInt("fortress", -1));
		// Two drags move the carousel ten cards along to the gold plane. It is sold through
		// billing, not coins, and is reported unpaid.
		play.Do("tap BackButton", "wait 1").Do(Drag).Do(Drag).Do("touch 952 320", "wait 0.05", "lift", "wait 1", "tap gold button", "wait 1");
		Assert.Contains("[billing] purchase of " + InAppsManager.GOLD_PLANE + ": not paid", play.Text);
		play.Do("tap BackButton", "wait 1", "tap BackButton", "wait 1", "tap PlayButton", "wait 1", "show");
		Assert.Contains("tornado propeller", play.Text);
		Assert.Equal(11f, PlaneController.hero.moveSpeed);
	});

	[Fact]
	public void TurboStoreSellsTanksAtConfiguredPricesAndSendsToCoinsWhenShort() => Fresh.Run(() => {
		Play play = new Play();
		HelperClass.CountOfAllCoins = 600;
		// One tank plus five cost 550 of the 600 coins, leaving 50, and spares go from 5 to 11.
		play.Do("wait 1", "tap ShopButton", "wait 1", "tap TurboStore", "wait 1", "tap BuyOneTank", "tap BuyFiveTank");
		Assert.Equal(11, HelperClass.CountOfTanks);
		Assert.Equal(50, HelperClass.CountOfAllCoins);
		// Ten tanks cost more than the 50 coins left. Yes leads to the coin store, and the tank
		// count stays unchanged.
		play.Do("tap BuyTenTank", "answer Yes", "wait 1");
		Assert.Contains("[dialog] Not enough coins", play.Text);
		Assert.Equal(11, HelperClass.CountOfTanks);
		Assert.True(Open<PurchaseMenu>());
		Assert.False(Open<TurboMenu>());
	});

	[Fact]
	public void CoinStoreSellsThroughBillingShowsOwnedSpecialsRestoresAndRedeemsPromoCodesOnce() => Fresh.Run(() => {
		Play play = new Play().Do("wait 1", "tap CoinsButton", "wait 1", "tap SmallPack", "wait 1");
		Assert.Contains("[dialog] Product Purchase Failed: 6 Payment not made", play.Text);
		Assert.Equal(0, HelperClass.CountOfAllCoins);
		// The store answers paid: a coin pack is consumed and credited, the all-planes unlock is kept.
		foreach (string sku in new[] { InAppsManager.SMALL_PACK, InAppsManager.UNLOCK_ALL_PLANES })
			AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(0, "OK", new GooglePurchaseTemplate { SKU = sku }));
		// Once the unlock is owned it shows as done, so tapping it is refused. Restore then
		// reports the products without changing the 1000 coins from the small pack.
		play.Do("wait 1", "tap SpecialsTab", "wait 1", "show", "tap AllPlanes", "tap RestoreButton", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("BuyAllPlanes"));
		Assert.Contains(", done, ", play.Text);
		Assert.Contains("tap AllPlanes: refused", play.Text);
		Assert.Contains("Products were restored", play.Text);
		Assert.Equal(1000, HelperClass.CountOfAllCoins);
		// The same code is entered twice: 500 coins the first time and a refusal the second, for
		// 1500 in all.
		play.Do("tap PromoButton", "type WELCOME", "tap PromoDone", "answer Ok", "tap PromoButton", "type WELCOME", "tap PromoDone");
		Assert.Contains("Thanks. Get your coins", play.Text);
		Assert.Contains("This code already used", play.Text);
		Assert.Equal(1500, HelperClass.CountOfAllCoins);
	});
}
