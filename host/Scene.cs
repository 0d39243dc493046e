// The game's one scene, built in code as the engine would load it: managers, the menus (host/Menus.cs), the
// level with the plane, its generators and HUD, the background and the camera. Blank art.
using UnityEngine;

static class Scene {
	// Engine.SceneLoader: runs inside Engine.BuildScene, so Awake and OnEnable come once it returns.
	internal static void Build() {
		GameObject cam = Parts.Obj("Main Camera", null, 0, 0, -10, tag: "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<tk2dCamera>();
		cam.AddComponent<MoveCamera>();

		GameObject audio = Parts.Obj("AudioManager");
		AudioSource music = Parts.Sound(audio, "music", 120, true);
		Parts.Set(audio.AddComponent<AudioManager>(), "backgroundMusic", music, "buttonTapSound", Parts.Sound(audio, "tap", 0.2f),
			"turboSoundPrefab", Prefabs.turboSound, "unlockPlaneSound", Parts.Sound(audio, "unlock", 1), "gameplayCoinSound", Parts.Sound(audio, "coin", 0.3f),
			"gameplayFuelSound", Parts.Sound(audio, "fuel", 0.3f), "gameplayItemSound", Parts.Sound(audio, "item", 0.5f), "gameplaySaveMeSound", Parts.Sound(audio, "save me", 3),
			"gameplayComboSound", Parts.Sound(audio, "combo", 0.5f), "gameplayChangeBackSound", Parts.Sound(audio, "change back", 1));
		music.Play(); // the music source plays on awake; AudioManager.Start stops it when Sound is off
		Parts.Obj("AdsManager").AddComponent<AdsManager>();
		Parts.Obj("LanguageManager").AddComponent<LanguageManager>();

		GameObject guiObj = Parts.Obj("GUIManager");
		GUIManager gui = guiObj.AddComponent<GUIManager>();
		gui.pauseButton = Parts.Button("PauseButton", null, "pause", 12.5f, 8.5f, guiObj, "Pause");
		gui.pauseButton.gameObject.SetActive(false);
		Menus.Build(gui);

		GameObject level = Parts.Obj("Level");
		GameObject plane = Parts.Obj("Plane", level, -8, -0.92f, 16.32f, "jet", "Player");
		GameObject loopStorage = Parts.Obj("LoopStorage"), cloudStorage = Parts.Obj("CloudStorage");

		// HUD: score, coins and the turbo meter, shown in play.
		GameObject labels = Parts.Obj("HUD", null, 0, 0, 0, active: false);
		tk2dTextMesh score = Parts.Text("Score", labels, "0", 0, 8.5f), coins = Parts.Text("Coins", labels, "0", -15, 8.5f);
		Parts.Set(labels.AddComponent<LabelsPosition>(), "score", score);
		Parts.Obj("CoinIcon", labels, -16.5f, 8.5f, 0, "coin").AddComponent<CoinLabel>();
		GameObject burstBar = Parts.Obj("BurstBar", null, -13, -8.5f, 0, active: false);
		Burst burst = burstBar.AddComponent<Burst>();
		burst.progressBarY = Parts.Obj("ProgressBar", burstBar).AddComponent<tk2dUIProgressBar>();
		burst.yellowProgressBar = Parts.Obj("YellowBar", burstBar).AddComponent<tk2dClippedSprite>();
		burst.yellowProgressBar.SetSprite("turbo bar");
		burst.borderOfProgressBar = Parts.Obj("Border", burstBar, 0, 0, 0, "turbo border");
		burst.tankOnProgressBar = Parts.Button("HudTank", burstBar, "tank", -3, 0, guiObj, "BuyTankFromGameplay").gameObject;
		CountOfTankSprite tankSprite = burst.tankOnProgressBar.AddComponent<CountOfTankSprite>();
		tankSprite.fullTank = Parts.Picture("full tank");
		tankSprite.emptyTank = Parts.Picture("empty tank");
		burst.tankOnProgressBar.AddComponent<SpriteRenderer>().sprite = tankSprite.fullTank;
		burst.circleProgressBar = Parts.Obj("Circle", burstBar, -3, 0, 0, "turbo circle");
		foreach (GameObject g in new[] { burst.borderOfProgressBar, burst.tankOnProgressBar, burst.circleProgressBar }) g.AddComponent<MeshRenderer>();
		burst.countTankLabel = Parts.Text("TankCount", burstBar, "0", -4.5f, 0);

		// Controls: the joystick that appears under a finger on the right half, the turbo button on the left half.
		GameObject mobile = Parts.Obj("MobileController", null, 0, 0, 0, active: false);
		GameObject joystick = Parts.Obj("Joystick", mobile, active: false);
		joystick.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100);
		joystick.AddComponent<BPJoystick>().radius = 50;
		GameObject joystickBackground = Parts.Obj("JoystickBackground", mobile, 0, 0, 0, "joystick background", active: false);
		tk2dUIItem burstButton = Parts.Button("BurstButton", mobile, null, -17.75f, 0, plane, "", "burstOn", "burstOff");
		burstButton.GetComponent<BoxCollider>().size = new Vector3(2, 20, 1);
		burstButton.gameObject.AddComponent<BurstButtonPosition>();
		HidingLabel tapToBurst = Prompt("TapToBurst", -9, "Hold here", "for turbo"), tapToRule = Prompt("TapToRule", 9, "Touch here", "to steer");

		// The plane; its look, colliders and speed come from the equipped skin. Hazards and the parachute meet the
		// "Player" box on the root (a rescue switches it off); pickups and clouds meet the Trigger child, so that
		// TriggerPlayer's iTween callback getCoin(Collider) is not also sent to PlaneController.getCoin(int).
		Parts.Box(plane, 3, 1.2f);
		plane.AddComponent<TriggerForLightingCloud>();
		GameObject front = Parts.Obj("Front", plane, 2, 0, 0, "front", active: false);
		tk2dSprite fireLeft = Parts.Animated(Parts.Obj("FireLeft", plane, -1.8f, 0.2f, 0, "fire", active: false), "fire");
		tk2dSprite fireRight = Parts.Animated(Parts.Obj("FireRight", plane, -1.8f, -0.2f, 0, "fire", active: false), "fire");
		tk2dSprite propeller = Parts.Animated(Parts.Obj("Propeller", plane, 1.6f, 0, 0, "propeller"), "spin");
		GameObject loops = Prefabs.Loops(plane, loopStorage).gameObject;
		GameObject cuts = Parts.Obj("CutCloudGenerator", plane, 1.6f, 0);
		CutCloudGenerator cg = cuts.AddComponent<CutCloudGenerator>();
		cg.prefabBlueLoop = Prefabs.blueLoop;
		cg.LoopStorage = loopStorage;
		GameObject propellerTrigger = Parts.Obj("PropellerTrigger", plane), trigger = Parts.Obj("Trigger", plane);
		propellerTrigger.AddComponent<TriggerPropeller>();
		trigger.AddComponent<TriggerPlayer>();
		PlaneController pc = plane.AddComponent<PlaneController>();
		pc.front = front;
		pc.fireLeft = fireLeft;
		pc.fireRight = fireRight;
		pc.turnSpeed = 10;
		pc.score = score;
		pc.countCoinsLabel = coins;
		pc.labelForDeathLoop = Prefabs.comboLabel;
		pc.joystickPrefab = joystick;
		pc.joystickBorder = joystickBackground;
		Parts.Set(pc, "explosionPrefab", Prefabs.explosion, "propeller", propeller, "flag", Parts.Obj("Flag", plane, -0.5f, 0.8f, 0, "flag").GetComponent<tk2dSprite>(),
			"loopGenerator", loops, "cutCloudGenerator", cuts, "planeCollider", plane.GetComponent<BoxCollider>(),
			"propellerCollider", Parts.Box(propellerTrigger, 0.6f, 1.2f, 1.6f), "triggerCollider", Parts.Box(trigger, 4, 2));
		Parts.Set(plane.AddComponent<EffectOfTransitionsGenerator>(), "effectOfTransitions", Prefabs.transition, "distanceForNextTransition", 2000f);

		// Autopilot zones at the top and bottom edges of the screen (10 units from the centre line): the tilted
		// "Player" box reaches one only while the plane is more than 8.1 units off the centre line.
		foreach (float y in new[] { 11.75f, -11.75f }) Parts.Box(Parts.Obj("AutoPilot", level, 0, y), 40, 4).gameObject.AddComponent<AutoPilot>();

		// The generators the level switches on in play.
		GameObject bonus = Parts.Obj("BonusGenerator", level, 20, -10, 16.32f);
		BonusGenerator bg = bonus.AddComponent<BonusGenerator>();
		bg.objectPrefab = new[] { Prefabs.coin, Prefabs.tank };
		bg.parachutePrefab = Prefabs.parachute;
		GameObject clouds = Parts.Obj("Clouds", level, 20, -15, 16.32f);
		GenerateCloud gc = clouds.AddComponent<GenerateCloud>();
		gc.objectPrefab = Prefabs.clouds;
		gc.parentOfClouds = cloudStorage;
		GameObject mounts = Parts.Obj("MountGenerator", level, 20, -10);
		MountGenerator mg = mounts.AddComponent<MountGenerator>();
		mg.mountPrefab = Prefabs.mountains;
		mg.forestVolcanoPrefab = Prefabs.forestVolcanoes;
		mg.desertVolcanoPrefab = Prefabs.desertVolcanoes;
		Parts.Obj("ObstacleGenerator", mounts).AddComponent<ObstacleGenerator>().mountPrefab = Prefabs.obstacles;
		GameObject rain = Parts.Obj("Rain", level, -31, 12, 5, active: false);
		RainGenerator rg = rain.AddComponent<RainGenerator>();
		rg.drop = Prefabs.rainDrop;
		rg.light1 = Parts.Obj("Lightning", rain, 20, -4, 0, "lightning 1", active: false);
		rg.light2 = Parts.Obj("Lightning", rain, 40, -4, 0, "lightning 2", active: false);
		GameObject filter = Parts.Obj("Filter", level, 0, 0, 0, "filter", active: false);
		filter.AddComponent<MeshRenderer>();
		filter.AddComponent<Filter>();

		LevelGenerat lvl = level.AddComponent<LevelGenerat>();
		lvl.character = plane;
		lvl.prefabDeathCloud = Prefabs.deathCloud;
		lvl.clouds = clouds;
		lvl.bonusGenerator = bonus;
		lvl.mountGenerator = mounts;
		lvl.filter = filter;
		lvl.labels = labels;
		lvl.mobileController = mobile;
		lvl.joystick = joystick;
		lvl.joystickBackground = joystickBackground;
		lvl.burstBar = burstBar;
		lvl.burstButton = burstButton.gameObject;
		lvl.rain = rain;
		lvl.pauseButton = gui.pauseButton.gameObject;
		lvl.tapToBurst = tapToBurst;
		lvl.tapToRule = tapToRule;

		Parts.Obj("DeathCloudGenerator", null, -8, 0).AddComponent<DeathCloudGenerator>().deathCloudPrefab = Prefabs.deathScore;
		GameObject background = Parts.Obj("Background");
		Parts.Set(background.AddComponent<BackgroundGenerator>(), "decorPrefabs", Prefabs.decorations);
		GameObject sky = Parts.Obj("Sky", background, 0, 0, 30, "sky");
		sky.AddComponent<MeshRenderer>();
		sky.AddComponent<ScrollSky>();

		// The 2D Toolkit demo controls: a spinning sprite and a scene reload.
		GameObject demo = Parts.Obj("Demo", null, 0, -30);
		demo.AddComponent<tk2dDemoReloadController>();
		GameObject spinner = Parts.Obj("Spinner", demo, 0, 0, 0, "demo sprite");
		spinner.AddComponent<tk2dDemoButtonController>();
		Parts.Button("SpinLeftButton", demo, "spin left", -6, -3, spinner, "SpinLeft");
		Parts.Button("SpinRightButton", demo, "spin right", -2, -3, spinner, "SpinRight");
		Parts.Button("StopSpinButton", demo, "stop", 2, -3, spinner, "StopSpinning");
		Parts.Button("ReloadButton", demo, "reload", 6, -3, demo, "Reload");
	}

	// A tutorial prompt of two lines that fades out once its control is used.
	static HidingLabel Prompt(string name, float x, string tap, string to) {
		GameObject go = Parts.Obj(name, null, x, -3, 0, active: false);
		return Parts.Set(go.AddComponent<HidingLabel>(), "labelTap", Parts.Caption("Tap", go, tap, 0, 0.6f), "labelTo", Parts.Caption("To", go, to, 0, -0.6f));
	}
}
