// The menus of the scene and the menu prefabs GUIManager instantiates, built in code as the engine would load
// them (blank art: sprites keep a name, labels a text, buttons are a box collider and a tk2dUIItem).
using System.Collections.Generic;
using UnityEngine;
using static Parts;

static class Menus {
	static GameObject gold, silver, bronze;

	public static void Build(GUIManager gui) {
		gold = Engine.Prefab(() => Award("GoldAward"));
		silver = Engine.Prefab(() => Award("SilverAward"));
		bronze = Engine.Prefab(() => Award("BronzeAward"));
		gui.mainMenuPrefab = Engine.Prefab(MainMenu);
		gui.shopMenuPrefab = Engine.Prefab(ShopMenu);
		gui.profileMenuPrefab = Engine.Prefab(ProfileMenu);
		gui.bonusMenuPrefab = Engine.Prefab(BonusMenu);
		gui.pauseMenuPrefab = Engine.Prefab(PauseMenu);
		gui.chalengeMenuPrefab = Engine.Prefab(() => ChallengeMenu(false));
		gui.chalengeMenuResultPrefab = Engine.Prefab(() => ChallengeMenu(true));
		gui.purchaseMenuPrefab = Engine.Prefab(() => PurchaseMenu(false));
		gui.purchaseMenuForSavePrefab = Engine.Prefab(() => PurchaseMenu(true));
		gui.planeMenuPrefab = Engine.Prefab(PlanesMenu);
		gui.turboMenuPrefab = Engine.Prefab(TurboMenu);
		gui.gameOverMenuPrefab = Engine.Prefab(GameOverMenu);
		gui.saveMenuPrefab = Engine.Prefab(SaveMenu);
		// The menus that a coin or turbo button returns to (the first of a type is taken).
		gui.allMenu = new GameObject[] { gui.mainMenuPrefab, gui.shopMenuPrefab, gui.planeMenuPrefab, gui.turboMenuPrefab,
			gui.purchaseMenuPrefab, gui.chalengeMenuResultPrefab, gui.gameOverMenuPrefab };
		gui.gameOverButtons = new List<tk2dUIItem>();
		gui.mainMenuButtons = new List<tk2dUIItem>();
		gui.leaderMenu = new List<GameObject>();
		UnityEngine.Object.Instantiate(gui.mainMenuPrefab).name = "MainMenu";
		PromoBanner();
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text = "") {
		return Parts.Text(name, parent, text, 0, 0);
	}

	static tk2dSprite Sprite(string name, GameObject parent, string sprite) {
		return Obj(name, parent, sprite: sprite).GetComponent<tk2dSprite>();
	}

	// A button showing its name (blank art); a click message to target's method when given (as a scene wires it).
	static tk2dUIItem Button(string name, GameObject parent, GameObject target = null, string method = "") {
		return Parts.Button(name, parent, name, 0, 0, target, method);
	}

	// The coin (and tank) count of a store screen, with the coin icon that a longer count moves left.
	static void Counters(GameObject parent, bool tanks) {
		tk2dTextMesh coins = Text("CoinCount", parent);
		coins.gameObject.AddComponent<StoreCoin>().countOfCoins = coins;
		Obj("CoinIcon", parent, -1, 0, 0, "coin").AddComponent<MovedCoin>();
		if (tanks) {
			tk2dTextMesh count = Text("TankCount", parent);
			Set(count.gameObject.AddComponent<StoreTank>(), "label", count);
		}
	}

	static GameObject MainMenu() {
		GameObject root = Obj("MainMenu", null);
		MainMenu menu = root.AddComponent<MainMenu>();
		GameObject panel = Obj("Panel", root);
		tk2dUIItem play = Button("PlayButton", root), shop = Button("ShopButton", root), more = Button("MoreGamesButton", panel);
		tk2dUIItem bonus = Button("BonusButton", panel), free = Button("FreeCoinsButton", panel);
		Set(menu, "btn_play", play, "btn_shop", shop, "btn_profile", Button("ProfileButton", panel), "btn_chalenge", Button("ChallengeButton", panel),
			"btn_buyCoin", Button("CoinsButton", panel), "btn_buyTurbo", Button("TurboButton", panel), "btn_moreGames", more,
			"btn_bonusGame", bonus, "playCircle", Sprite("PlayCircle", root, "circle"),
			"animationParts", new GameObject[] { play.gameObject, shop.gameObject, panel });
		Set(root.AddComponent<FuckTheApple>(), "m_GameObjects", new GameObject[] { more.gameObject });
		Set(bonus.gameObject.AddComponent<BonusButtonAlert>(), "exclamation_mark", Sprite("BonusMark", bonus.gameObject, "!").gameObject);
		Set(free.gameObject.AddComponent<VungleVideoAdsManager>(), "btn_freeCoins", free,
			"exclamation_mark", Sprite("FreeCoinsMark", free.gameObject, "!").gameObject);
		Counters(panel, true);
		Text("Tip", root).gameObject.AddComponent<Tips>();
		// The planes that fly across behind the menu, from either side.
		Set(Obj("PlaneAnimationGenerator", root, -20, 2, 1).AddComponent<PlaneAnimationGenerator>(), "prefabPlane", Prefabs.menuPlanes,
			"LoopStorage", Obj("LoopStorage", root));
		return root;
	}

	static GameObject ShopMenu() {
		GameObject root = Obj("ShopMenu", null);
		ShopMenu menu = root.AddComponent<ShopMenu>();
		GameObject panel = Obj("Panel", root);
		Set(menu, "btn_back", Button("BackButton", panel), "btn_plane", Button("PlanesButton", panel), "btn_turbo", Button("TurboStore", panel),
			"btn_specials", Button("SpecialButton", panel), "btn_buyCoins", Button("CoinsButton", panel), "btn_buyTurbo", Button("TurboButton", panel),
			"animationParts", new GameObject[] { panel });
		Counters(panel, true);
		return root;
	}

	// A switch: a button with an on and an off mark.
	static void Switch(string name, GameObject parent, object target, string field, string state) {
		tk2dUIItem b = Button(name, parent);
		Set(target, field, b, "onState" + state, Sprite("On", b.gameObject, "on").gameObject, "offState" + state, Sprite("Off", b.gameObject, "off").gameObject);
	}

	static GameObject ProfileMenu() {
		GameObject root = Obj("ProfileMenu", null);
		ProfileMenu menu = root.AddComponent<ProfileMenu>();
		GameObject panel = Obj("Panel", root), stats = Obj("Statistics", root), settings = Obj("Settings", root);
		settings.SetActive(false);
		Set(menu, "btn_back", Button("BackButton", panel), "btn_statistic", Button("StatisticsTab", panel, root, "Statistic"),
			"btn_settings", Button("SettingsTab", panel, root, "Settings"), "btn_shareFacebook", Button("ShareButton", panel),
			"statistics", stats, "settings", settings, "animationParts", new GameObject[] { panel });
		Switch("SoundButton", settings, menu, "btn_sound", "Sound");
		Switch("NotificationsButton", settings, menu, "btn_notification", "Notifications");
		GameObject user = Obj("UserLabel", panel);
		Set(user.AddComponent<UserLabel>(), "avatar", Obj("Avatar", user).AddComponent<SpriteRenderer>(), "userName", Text("UserName", user),
			"bestFlight", Text("BestFlight", user));
		StatisticsMenu s = stats.AddComponent<StatisticsMenu>();
		string[] lines = { "lastFlight", "Last flight", "totalLength", "Total length", "bestCombo", "Best combo", "wonChallenges", "Won challenges",
			"lastChallengePlace", "Last challenge place" };
		for (int i = 0; i < lines.Length; i += 2) {
			GameObject line = Obj(lines[i + 1], stats);
			Text("Caption", line, lines[i + 1]);
			Set(s, lines[i], Text("Value", line));
		}
		return root;
	}

	// The popup showing a won or bought plane (PlaneBlankAnimation or PleaseBuyPlanePopup) inside box; tapping it equips the plane.
	static T PlanePopup<T>(GameObject box, string name, PlaneContainer container) where T : PlaneBlankAnimation {
		tk2dSprite filter = Sprite("Filter", box, "filter");
		tk2dUIItem item = Button(name, box, null, "SelectPlane");
		item.sendMessageTarget = item.gameObject;
		T popup = item.gameObject.AddComponent<T>();
		GameObject go = item.gameObject, button = Obj("Button", go);
		Set(popup, "sun", Sprite("Sun", go, "sun").gameObject, "planeImage", Sprite("Plane", go, "jet"), "planeNameImage", Sprite("PlaneName", go, "name"),
			"planeNameText", Text("PlaneTitle", go), "filter", filter, "container", container, "buttonLabel", Text("Label", button, "Equip"),
			"buttonBack", Sprite("Back", button, "blue button"), "button", button);
		return popup;
	}

	static GameObject Congratulation(GameObject parent, PlaneContainer container) {
		GameObject box = Obj("Congratulation", parent);
		box.SetActive(false);
		PlanePopup<PlaneBlankAnimation>(box, "EquipNewPlane", container);
		return box;
	}

	static GameObject BonusMenu() {
		GameObject root = Obj("BonusMenu", null);
		DailyBonusManager menu = root.AddComponent<DailyBonusManager>();
		GameObject panel = Obj("Panel", root), circle = Obj("Wheel", panel);
		Set(menu, "btn_back", Button("BackButton", panel), "animationParts", new GameObject[] { panel });
		for (int i = 0; i < 8; i++) {
			GameObject seg = Obj("Segment" + (i + 1), circle);
			seg.transform.localEulerAngles = new Vector3(0, 0, i * 45);
			Set(seg.AddComponent<DailyBonus>(), "spr_icon", Sprite("Icon", seg, "Icon 3"), "tm_count", Text("Count", seg));
		}
		tk2dUIItem spin = Button("SpinWheel", panel);
		spin.gameObject.AddComponent<tk2dTextMesh>().text = "Spin";
		GameObject block = Obj("BlockCollider", panel);
		block.AddComponent<BoxCollider>();
		Set(panel.AddComponent<BonusCircleManager>(), "circle", circle.transform, "btn_spin", spin, "blockCollider", block,
			"congratulation", Congratulation(panel, null), "sun", Sprite("Sun", panel, "sun").gameObject);
		return root;
	}

	static GameObject PauseMenu() {
		GameObject root = Obj("PauseMenu", null);
		PauseMenu menu = root.AddComponent<PauseMenu>();
		GameObject panel = Obj("Panel", root);
		Set(menu, "btn_home", Button("HomeButton", panel), "btn_resume", Button("ResumeButton", panel), "animationParts", new GameObject[] { panel });
		return root;
	}

	static GameObject Award(string name) {
		GameObject root = Obj(name, null);
		AwardMenu menu = root.AddComponent<AwardMenu>();
		GameObject panel = Obj("Panel", root);
		Sprite("Medal", panel, name);
		menu.awardCount = Text("AwardCount", panel);
		Set(menu, "btn_collectPrize", Button("CollectPrize", panel), "sun", Sprite("Sun", panel, "sun").gameObject, "animationParts", new GameObject[] { panel });
		return root;
	}

	// A board of the daily scores (today's or yesterday's) with seven rows.
	static GameObject Board(string name, GameObject parent, bool yesterday) {
		GameObject go = Obj(name, parent), block = Obj("Loading", go);
		block.AddComponent<BoxCollider>();
		block.SetActive(false);
		ScrollContent board = go.AddComponent<ScrollContent>();
		board.yesterdayScoresContent = yesterday;
		board.inactiveCollider = block;
		board.player = new List<LeaderboardPlayer>();
		Caption("Caption", go, "Place, players, prize");
		Set(board, "myPlace", Text("MyPlace", go), "countOfAllPlaces", Text("Players", go), "prizeSize", Text("Prize", go),
			"goldAward", gold, "silverAward", silver, "bronzeAward", bronze);
		for (int i = 1; i <= 7; i++) {
			GameObject row = Obj("Row" + i, go, 0, -i);
			row.SetActive(false);
			LeaderboardPlayer p = row.AddComponent<LeaderboardPlayer>();
			p.position = Text("Position", row);
			p.name = Text("Name", row);
			p.score = Text("Score", row);
			p.spritePosition = Sprite("Badge", row, "1");
			p.avatar = Obj("Avatar", row).AddComponent<SpriteRenderer>();
			board.player.Add(p);
		}
		return go;
	}

	// The challenge without results (today's board, day/week/month tabs, play again) or with them (yesterday's board
	// and its award, start, coins, turbo).
	static GameObject ChallengeMenu(bool result) {
		GameObject root = Obj(result ? "ChallengeResultMenu" : "ChallengeMenu", null);
		ChallengeMenu menu = root.AddComponent<ChallengeMenu>();
		GameObject panel = Obj("Panel", root);
		menu.resultMenu = result;
		Set(menu, "btn_back", Button("BackButton", root), "animationParts", new GameObject[] { panel });
		if (result) {
			Set(menu, "btn_start", Button("StartNewChallengeButton", root), "btn_buyCoins", Button("CoinsButton", panel),
				"btn_buyTurbo", Button("TurboButton", panel));
			Board("YesterdayBoard", panel, true);
			GameObject login = Obj("LoginPopup", root);
			login.SetActive(false);
			login.AddComponent<LoginInFBPopup>();
			Button("LoginFacebook", login, login, "loginFB");
			Button("CloseLogin", login, login, "HideSelf");
			Button("NotNow", login, root, "FBDontLoggin");
		} else {
			Set(menu, "btn_restart", Button("RestartButton", root));
			GameObject tabs = Obj("Tabs", panel);
			Leaderboard board = tabs.AddComponent<Leaderboard>();
			board.day = Board("TodayBoard", tabs, false);
			board.week = Text("WeekBoard", tabs, "Week").gameObject;
			board.mounth = Text("MonthBoard", tabs, "Month").gameObject;
			Tab("DayTab", tabs, "ChangeToDay", "Day");
			Tab("WeekTab", tabs, "ChangeToWeek", "Week");
			Tab("MonthTab", tabs, "ChangeToMounth", "Month");
		}
		return root;
	}

	// A tab of the board with its localized caption.
	static void Tab(string name, GameObject tabs, string method, string key) {
		Caption("Caption", Button(name, tabs, tabs, method).gameObject, key);
	}

	// A store button whose own label shows the price.
	static tk2dUIItem PriceButton(string name, GameObject parent, string text) {
		tk2dUIItem b = Button(name, parent);
		b.gameObject.AddComponent<tk2dTextMesh>().text = text;
		return b;
	}

	// A tank offer sent to target by message, with its price from the config.
	static void TankButton(string name, GameObject parent, GameObject target, string key) {
		tk2dTextMesh price = Text("Price", Button(name, parent, target, name).gameObject);
		Set(price.gameObject.AddComponent<ChangeTextFromConfig>(), "key", key);
	}

	static void TankButtons(GameObject parent, GameObject target) {
		TankButton("BuyOneTank", parent, target, "PriceOfOneTank");
		TankButton("BuyFiveTank", parent, target, "PriceOfFiveTanks");
		TankButton("BuyTenTank", parent, target, "PriceOfTenTanks");
	}

	static GameObject PurchaseMenu(bool forSave) {
		GameObject root = Obj(forSave ? "PurchaseMenuForSave" : "PurchaseMenu", null);
		PurchaseMenu menu = root.AddComponent<PurchaseMenu>();
		GameObject panel = Obj("Panel", root), coins = Obj("Coins", root), specials = Obj("Specials", root), promo = Obj("PromoScreen", root);
		Set(menu, "btn_back", Button("BackButton", panel), "btn_buyCoins", Button("CoinsTab", panel), "btn_promo", Button("PromoButton", panel),
			"btn_buySmallPackCoins", PriceButton("SmallPack", coins, "Small pack"), "btn_buyMediumPackCoins", PriceButton("MediumPack", coins, "Medium pack"),
			"btn_buyLargePackCoins", PriceButton("LargePack", coins, "Large pack"), "btn_buyMultiplierCoin", PriceButton("CoinMultiplier", specials, "Coins x2"),
			"btn_buyAllPlanes", PriceButton("AllPlanes", specials, "All planes"), "btn_buyRemoveAds", PriceButton("FuelMultiplier", specials, "Fuel x2"),
			"promoScreen", promo, "specials", specials, "coins", coins, "animationParts", new GameObject[] { panel, coins, specials });
		if (!forSave)
			Set(menu, "btn_buyTurbo", Button("TurboButton", panel));
		Button("SpecialsTab", panel, root, "Specials");
		Button("RestoreButton", specials, root, "RestorePurchase");
		TankButtons(coins, root);
		Counters(panel, true);
		promo.SetActive(false);
		PromoMenu p = promo.AddComponent<PromoMenu>();
		Set(p, "btn_done", Button("PromoDone", promo), "btn_close", Button("PromoClose", promo), "btn_clear", Button("PromoClear", promo),
			"inputField", Obj("PromoCode", promo).AddComponent<tk2dUITextInput>());
		return root;
	}

	static GameObject PlanesMenu() {
		GameObject root = Obj("PlanesMenu", null);
		PlanesMenu menu = root.AddComponent<PlanesMenu>();
		GameObject panel = Obj("Panel", root), planes = Obj("Planes", root), level = Sprite("Level", root, "level").gameObject;
		GameObject box = Obj("PlaneContainer", planes);
		box.tag = "Container";
		PlaneContainer container = box.AddComponent<PlaneContainer>();
		// Cards 4 units apart from x = 0; the container slides between the first and the last card.
		const float Step = 4;
		float left = -Step * (HelperClass.Planes.Length - 1) - 0.5f, right = 0.5f;
		Set(container, "level", level, "leftBorder", left, "rightBorder", right);
		Set(box.AddComponent<MovementContainer>(), "leftBorder", left, "rightBorder", right);
		BoxCollider area = box.AddComponent<BoxCollider>();
		area.center = new Vector3(-left / 2, 0, 0);
		area.size = new Vector3(-left + 40, 6, 1);
		for (int i = 0; i < HelperClass.Planes.Length; i++) {
			string plane = HelperClass.Planes[i];
			GameObject card = Obj(plane, box, i * Step, 0);
			card.tag = "PlaneBlank";
			card.AddComponent<BoxCollider>().size = new Vector3(3.5f, 5, 1);
			PlaneBlank blank = plane == "gold" ? card.AddComponent<PlaneInAppBlank>() : card.AddComponent<PlaneBlank>();
			Sprite("Image", card, plane);
			GameObject button = Button(plane + " button", card).gameObject;
			button.transform.localPosition = new Vector3(0, -2, -1);
			Set(blank, "coin", Sprite("Coin", card, "coin").gameObject, "buttonLabel", Text("Label", button), "buttonBack", Sprite("Back", button, "blue button"),
				"button", button.GetComponent<tk2dUIItem>());
		}
		Set(menu, "btn_back", Button("BackButton", root), "btn_buyCoins", Button("CoinsButton", panel), "btn_buyTurbo", Button("TurboButton", panel),
			"congratulation", Congratulation(root, container), "animationParts", new GameObject[] { panel });
		Counters(panel, true);
		return root;
	}

	static GameObject TurboMenu() {
		GameObject root = Obj("TurboMenu", null);
		TurboMenu menu = root.AddComponent<TurboMenu>();
		GameObject panel = Obj("Panel", root);
		Set(menu, "btn_back", Button("BackButton", panel), "btn_buyCoins", Button("CoinsButton", panel), "animationParts", new GameObject[] { panel });
		TankButtons(panel, root);
		Counters(panel, true);
		return root;
	}

	// The offer of the next affordable plane on the game over screen.
	static GameObject PlaneOffer() {
		GameObject root = Obj("PlaneOffer", null);
		PleaseBuyPlanePopup popup = PlanePopup<PleaseBuyPlanePopup>(root, "BuyOfferedPlane", null);
		Set(popup, "coinOnLabel", Sprite("Coin", popup.gameObject.transform.Find("Button").gameObject, "coin").gameObject);
		Button("NoThanks", root, popup.gameObject, "Back");
		return root;
	}

	static GameObject GameOverMenu() {
		GameObject root = Obj("GameOverMenu", null);
		GameOverMenu menu = root.AddComponent<GameOverMenu>();
		GameObject panel = Obj("Panel", root);
		Caption("Caption", panel, "Game over");
		tk2dUIItem skip = Button("SkipCount", root, root, "ThrowShowResult");
		Set(menu, "btn_home", Button("HomeButton", panel), "btn_restart", Button("PlayAgain", panel), "btn_share", Button("ShareButton", panel),
			"btn_topPlayers", Button("TopPlayersButton", panel), "btn_buyCoins", Button("CoinsButton", panel), "btn_buyTurbo", Button("TurboButton", panel),
			"highScore", Text("Score", panel), "facebookScore", Text("Record", panel), "comboScore", Text("Combo", panel),
			"coinsScore", Text("Coins", panel), "coin", Sprite("CoinIcon", panel, "coin").gameObject, "animationParts", new GameObject[] { panel },
			"PleaseBuyPlanePopup", Engine.Prefab(PlaneOffer), "disableCollider", skip.GetComponent<BoxCollider>());
		return root;
	}

	static GameObject SaveMenu() {
		GameObject root = Obj("SaveMenu", null);
		SaveHero menu = root.AddComponent<SaveHero>();
		GameObject panel = Obj("Panel", root);
		tk2dUIItem coins = Button("CoinsButton", panel);
		coins.tag = "CoinButton";
		menu.needCoin = Text("Price", root);
		menu.timeRemaining = Text("TimeLeft", root);
		Set(menu, "btn_saveHero", Button("SaveMeButton", root), "btn_buyCoins", coins, "btn_watchVideoAndSaveHero", Button("WatchVideo", panel));
		return root;
	}

	// The promo banner of another game (shown once its picture is downloaded).
	static void PromoBanner() {
		GameObject root = Obj("PromoBanner", null);
		AdvertiseDownload ad = root.AddComponent<AdvertiseDownload>();
		GameObject fade = Sprite("Fade", root, "filter").gameObject, banner = Button("OpenPromoGame", root, root, "LikeGame").gameObject;
		GameObject close = Button("ClosePromo", root, root, "Close").gameObject;
		Set(ad, "banner", banner, "fadeScreen", fade, "closeButton", close, "image", Obj("Image", banner).AddComponent<SpriteRenderer>());
		fade.SetActive(false);
		banner.SetActive(false);
		close.SetActive(false);
	}
}
