/*
 * Runs the game's screen flow from one scene object: it answers tk2d button clicks, opens menu
 * prefabs after a short delay, turns the gameplay HUD held by LevelGenerat on and off, and resets
 * the plane, the generators and the clouds between runs. Several flags carry context from one
 * click to the next. The private gameStart flips each time a run starts. The static
 * _gameStartFromChallenge marks runs started from a challenge. prevShopMenu remembers which menu a
 * shop screen returns to. fromSaveMenu, fromMenuToChallenge and fromMenuToNoResultChallenge
 * remember which branch opened the current screen. Prices, dates and counters are kept in
 * PlayerPrefs between sessions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GUIManager : MonoBehaviour
{
    //Canvas UI
    [HideInInspector]
    public GameObject logo;
    [HideInInspector]
    public GameObject mainMenuGameObject, secondMenuGameObject, optionsGameObject, gameOverMenu, gameOverMenuWithFB, purchaseMenu, leaderboardMenu;
    
    public GameObject mainMenuPrefab,shopMenuPrefab, profileMenuPrefab, bonusMenuPrefab, pauseMenuPrefab, chalengeMenuPrefab, chalengeMenuResultPrefab, purchaseMenuPrefab,
                       purchaseMenuForSavePrefab, planeMenuPrefab, turboMenuPrefab, gameOverMenuPrefab, saveMenuPrefab;
    [HideInInspector]
    public GameObject saveMenu;
    /// <summary>
    /// Set by TurboShop and PurchaseShop to the prefab in allMenu whose script type matches the
    /// menu that held the clicked button. Shop instantiates it again when the click did not come
    /// from MainMenu or PlanesMenu.
    /// </summary>
    private GameObject prevShopMenu;
    /// <summary>
    /// Searched by script type rather than by name, so each entry needs a MonoBehaviour whose type
    /// is unique among the entries.
    /// </summary>
    public GameObject[] allMenu;

    /// <summary>
    /// Hidden in Start, and shown or hidden as one group by activeGameOverButtons.
    /// </summary>
    public List<tk2dUIItem> gameOverButtons;
    public List<tk2dUIItem> mainMenuButtons;
    public tk2dUIItem pauseButton;
    [HideInInspector]
    public tk2dUIItem playGameButton, buySpecialsButton, restartButton;
    private tk2dUIItem btn_GetCoin, btn_GetTurbo;

    [HideInInspector]
    public List<GameObject> leaderMenu;
    [HideInInspector]
    public tk2dUIItem menuButton;

    // EventHandlers
    public delegate void TankChange();
    public TankChange tankDel;

    public delegate void CoinChange();
    public CoinChange coinDel;

    //Menu settings
    [HideInInspector]
    public GameObject mainMenuFrame, settingsFrame, secondMenuFrame, pauseMenuFrame, gameOverMenuFrame, gameOverMenuFrameWithFB, saveFrame, purchaseFrame, leaderboardFrame;

    //Game Controller
    private bool gameStart;
    /// <summary>
    /// Set to true only in Play, when a challenge start or restart button begins the run. Both
    /// MainMenu overloads clear it. Other code reads it through gameStartFromChallenge.
    /// </summary>
    private static bool _gameStartFromChallenge;

    //Other stuff
    [HideInInspector]
    public AudioClip clip, newScore; //sounds     
    [HideInInspector]
    public GameObject postAlert;

    [HideInInspector]
    public GameObject rateAlert;

    /// <summary>
    /// Measured in the tk2d camera's target resolution, not the device's pixels. Start matches it
    /// against exact widths to shift the pause button.
    /// </summary>
    public static float ScreenWidth
    {
        get { return tk2dCamera.Instance.TargetResolution.x; }
    }

    public static float PixelsPerMeter
    {
        get { return tk2dCamera.Instance.CameraSettings.orthographicPixelsPerMeter; }
    }

    public static float ScreenHeight
    {
        get { return tk2dCamera.Instance.TargetResolution.y; }
    }

    /// <summary>
    /// A read-only view of the static flag, so only this class can change it.
    /// </summary>
    public static bool gameStartFromChallenge
    {
        get { return _gameStartFromChallenge;} 
    }
   
   private static  GUIManager myInstance = null;
   /// <summary>
   /// Looks up the scene object on first access when Start has not yet assigned it. It returns null
   /// if no GUIManager is in the scene.
   /// </summary>
   public static  GUIManager Instance
   {
    get{
		   if(myInstance == null)
		   {
		   myInstance = FindObjectOfType(typeof(GUIManager)) as GUIManager;
		   }
		   return myInstance;
	}

   }

    void Awake()
    {
        // Menus run with multi-touch off. Play, ClickSaveHero and Restart switch it on for
        // gameplay, and the menu and game-over paths switch it off again.
        Input.multiTouchEnabled = false;
        object saveMePrice = null;
        // Copies the configured save price into "SaveHeroPrice" at each launch, so ClickSaveHero's
        // doubling starts from the config value. int.Parse throws if the config value is not
        // integer text.
        if (ISN_Singleton<ConfigManager>.Instance.configDict.TryGetValue("SaveMePrice", out saveMePrice))
        {
            PlayerPrefs.SetInt("SaveHeroPrice", int.Parse(saveMePrice.ToString()));
        }
        pauseButton.OnClick += AudioManager.Instance.PlayButtonTap;
    }

    void OnEnable()
    {
        // Every press shrinks the pause button and every release grows it back, as a visual press
        // effect.
        pauseButton.OnDownUIItem += ButtonDown;
        pauseButton.OnUpUIItem += ButtonUp;
    }


    void Start()
    {
        HelperClass.LeaderboardInit();
        
        // The interstitial is shown only while "RemoveADS" is still 0, its default.
        if (PlayerPrefs.GetInt("RemoveADS", 0) == 0)
            StartCoroutine("ChartboostShowWithDelay");
        
        // Opens a timed analytics event that OnApplicationQuit closes with the same name.
        AdsManager.Instance.FlurryBeginEvent("Application start");
        AdsManager.Instance.FlurryLogEvent("Enter in game", new Dictionary<string, string>(){{"AppVersion", Application.version}, {"UnityVersion", Application.unityVersion}});
        
        // Schedules a localized reminder one day ahead, tagged "nextDay", each time the scene
        // starts with notifications enabled.
        if (HelperClass.NotificationsEnabled)
            HelperClass.Notification(DateTime.Now.AddDays(1), LanguageManager.Instance.StringForCurrentLanguage("LocalPushNotification"), "nextDay");

        // Each check is a ±0.1 window around one width. For example, a width of 1920 matches only
        // the first block and moves the pause button 5 units right, while 1136 moves it 4.25 units
        // right.
        if (ScreenWidth + 0.1f > 1920 && ScreenWidth - 0.1f < 1920)
        {
            pauseButton.transform.position += new Vector3(5f, 0, 0);
        }
        if (ScreenWidth + 0.1f > 1136 && ScreenWidth - 0.1f < 1136)
        {
            pauseButton.transform.position += new Vector3(4.25f, 0, 0);
        }
        if (ScreenWidth + 0.1f > 960 && ScreenWidth - 0.1f < 960)
        {
            pauseButton.transform.position += new Vector3(1.5f, 0, 0);
        }

        for (int i = 0; i < gameOverButtons.Count; i++)
        {
            tk2dUIItem btn = gameOverButtons[i];
            btn.gameObject.SetActive(false); 
        }

        for (int i = 0; i < leaderMenu.Count; i++)
        {
            GameObject go = leaderMenu[i];
            go.SetActive(false);
        }

        // The static count lets only the first GUIManager set myInstance. Any later one logs a
        // warning and leaves myInstance unchanged.
        instances++;
        if (instances > 1)
        {
            Debug.Log("Warning: There are more than one GUIManager at the level");
        }
        else
        {
            myInstance = this;
        }
    }

    private IEnumerator ChartboostShowWithDelay()
    {
        // WaitForSeconds runs on scaled time, so this delay does not finish while Time.timeScale
        // is 0.
        yield return new WaitForSeconds(1f);
        AdsManager.Instance.ShowChartboostInterstitial();
    }

    void Update()
    {
        // Escape is also what the Android back button sends, so the back button quits the app.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    static int instances = 0; // counter

    /// <summary>
    /// ButtonDown and ButtonUp must come in pairs. Multiplying by 0.9 and then by 1/0.9 takes a
    /// scale of 1 to 0.9 and back to 1.
    /// </summary>
    public void ButtonDown(tk2dUIItem item)
    {
        Vector3 scale = item.transform.localScale;
        item.transform.localScale = scale * 0.9f;
    }

    public void ButtonUp(tk2dUIItem item)
    {
        Vector3 scale = item.transform.localScale;
        item.transform.localScale = scale * (1 / 0.9f);
    }
    private int rateCounter = 0;
    /// <summary>
    /// When active is true, each button is switched on and stacked at x 0, with y at 2, 4, 6 and so
    /// on in list order. When active is false, each button is switched off and moved 2 units down
    /// from its current y, with x and z reset to 0.
    /// </summary>
    public void activeGameOverButtons(int score, bool active)
    {
         if (active)
         {
             int posy = 2;
             for (int i = 0; i < gameOverButtons.Count; i++)
             {
                 tk2dUIItem btn = gameOverButtons[i];
                 btn.gameObject.SetActive(true);
                 btn.transform.position = new Vector3(0, posy, 0);

                 posy = posy + 2;
             }

             // Counts how many times the game-over buttons have been shown since this object was
             // created.
             rateCounter++;

             if (rateCounter % 10 == 0)
             {
             }
         }
         else
         {
             for (int i = 0; i < gameOverButtons.Count; i++)
             {
                 tk2dUIItem btn = gameOverButtons[i];
                 btn.gameObject.SetActive(false);
                 btn.transform.position = new Vector3(0, btn.transform.position.y - 2, 0);
             }

         }

    }

    /// <summary>
    /// Paying for a revive needs enough coins unless a rewarded video was watched. Without either,
    /// it opens the coin purchase screen through PurchaseShop(null), which marks the visit as
    /// coming from the save menu.
    /// </summary>
    public void ClickSaveHero(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();

        if (HelperClass.CountOfAllCoins < PlayerPrefs.GetInt("SaveHeroPrice", 50) && PlayerPrefs.GetInt("VideoAdsWatched", 0) == 0)
        {
            PurchaseShop(null);
            return;
        }


        AudioManager.Instance.StopSaveMeSound();
        Input.multiTouchEnabled = true;
        int price = PlayerPrefs.GetInt("SaveHeroPrice", 50);

        if(PlayerPrefs.GetInt("VideoAdsWatched", 0) == 0)
        {
            // CheaperSaveHero divides the price, and integer division applies. With a price of 50
            // and a divisor of 2, 25 coins are charged. The default of 1 charges the full price.
            HelperClass.CountOfAllCoins -= price / PlayerPrefs.GetInt("CheaperSaveHero", 1);
        }
        // A watched video pays for one revive only. Each revive also doubles the next price, so 50
        // becomes 100 and then 200, until goHome or showGameOver reset it from config.
        PlayerPrefs.SetInt("VideoAdsWatched", 0);
        PlayerPrefs.SetInt("SaveHeroPrice", price * 2);
        // An exploded plane is brought back to y 0 with autopilot and the screen-border flag
        // cleared, so it resumes under the player's control.
        if (PlaneController.isExplosed)
        {
            PlaneController p = PlaneController.getSelf(gameObject);
            p.transform.position = new Vector3(p.transform.position.x, 0, p.transform.position.z);
            PlaneController.isAutoPilot = false;
            PlaneController.positionInBorderOfScreen = false;
        }
        // Moves the death cloud back by 1 unit on x before it resumes, which gives the revived
        // plane room.
        ScrollDeathCloud.Instance.transform.position -= new Vector3(1, 0, 0);
        ScrollDeathCloud.Instance.saveHero();
        ScrollDeathCloud.Instance.Continue();
        pauseButton.gameObject.SetActive(true);
        PlaneController.heroDied = false;
        PlaneController.getSelf(gameObject).planeAngle = 0;
        PlaneController.getSelf(gameObject).gameObject.SetActive(true);

		PlaneController.getSelf (gameObject).getCoin(0);

        LevelGenerat.Instance.mobileController.SetActive(true);
        LevelGenerat.Instance.joystick.SetActive(true);
        LevelGenerat.Instance.labels.SetActive(true);
        LevelGenerat.Instance.burstBar.SetActive(true);

        // Removes the save menu. This works only while the clicked button is a direct child of
        // that menu's root object.
        Destroy(btn.transform.parent.gameObject);
        
    }
    
    private void OnApplicationPause(bool paused)
    {
        // Pauses only when the app goes to the background during live play: the plane exists, the
        // tutorial is done, a run has started and the hero is alive. This keeps the pause menu
        // from opening over other menus or the death screen.
        if (paused && PlaneController.getSelf(gameObject) != null && LevelGenerat.Instance.tutorialCompleted && gameStart && !PlaneController.heroDied)
        {
            Pause();
        }
    }

    private void OnApplicationQuit()
    {
        AdsManager.Instance.FlurryEndEvent("Application start");
    }

    public void Pause()
    {
        pauseButton.gameObject.SetActive(false);
        LevelGenerat.Instance.mobileController.SetActive(false);
        // heroDied doubles as the "gameplay halted" flag, and Resume clears it. Resume leaves
        // Time.timeScale as it is.
        PlaneController.heroDied = true;
        Time.timeScale = 0f;
        Instantiate(pauseMenuPrefab, Vector3.zero, Quaternion.identity);
    }

    public void Resume()
    {
        AudioManager.Instance.PlayButtonTap();
        pauseButton.gameObject.SetActive(true);
        LevelGenerat.Instance.mobileController.SetActive(true);
        PlaneController.heroDied = false;
    }

    /// <summary>
    /// Starts a fresh run without leaving gameplay. It turns the HUD back on, and it turns each
    /// generator off and on so that its OnDisable and OnEnable run again.
    /// </summary>
    public void Restart()
    {

        Input.multiTouchEnabled = true;
        TriggerPropeller.cutCloud = false;
        pauseButton.gameObject.SetActive(true);
        LevelGenerat.Instance.burstBar.SetActive(true);
        LevelGenerat.Instance.labels.SetActive(true);
        LevelGenerat.Instance.tutorialCompleted = false;
        LevelGenerat.Instance.tutorialStart = false;
        Burst.Instance.Reset();
        BonusGenerator.Instance.gameObject.SetActive(false);
        BonusGenerator.Instance.gameObject.SetActive(true);
        ObstacleGenerator.Instance.gameObject.SetActive(false);
        ObstacleGenerator.Instance.gameObject.SetActive(true);
        MountGenerator.Instance.gameObject.SetActive(false);
        MountGenerator.Instance.gameObject.SetActive(true);
        GenerateCloud.getSomeGenerator().Restart();
        AudioManager.Instance.StopBackgroundMusic();
        // Clouds from the previous run are found by their "Cloud" tag and destroyed one by one.
        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
        foreach (var cloud in clouds)
        {
            Destroy(cloud);
        }

        EffectOfTransition effect = FindObjectOfType<EffectOfTransition>();
        if (effect != null)
            effect.gameObject.SetActive(false);

        PlaneController.isExplosed = false;      
        PlaneController.heroSlow = false;         
        PlaneController.heroDied = false;      
        PlaneController.isAutoPilot = false;
        PlaneController.positionInBorderOfScreen = false;
        PlaneController.getSelf(gameObject).gameObject.SetActive(true);
        // A fixed start position, used again in RestartGameplay.
        PlaneController.getSelf(gameObject).transform.position = new Vector3(-8, -0.92f, 16.32f);
        PlaneController.getSelf(gameObject).transform.rotation = new Quaternion();
        PlaneController.getSelf(gameObject).startScore();
        
        ScrollDeathCloud.Instance.Restart();
        DeathCloudGenerator.Instance.gameObject.SetActive(false);
        DeathCloudGenerator.Instance.gameObject.SetActive(true);
        // Each restart runs the tutorial again, because tutorialCompleted and tutorialStart were
        // cleared above.
        LevelGenerat.Instance.StartTutorial();
        BackgroundGenerator.Instance.ChangeDecoration();
    }

    /// <summary>
    /// A lighter reset used before going back to a menu. It null-checks each singleton, and it does
    /// not turn the HUD, the pause button, the obstacle or mount generators, or the tutorial back
    /// on. Callers hide the labels and burst bar themselves.
    /// </summary>
    private void RestartGameplay()
    {
        if (Burst.Instance != null)
            Burst.Instance.Reset();

        if (BonusGenerator.Instance != null)
        {
            BonusGenerator.Instance.gameObject.SetActive(false);
            BonusGenerator.Instance.gameObject.SetActive(true);
        }

        if (GenerateCloud.getSomeGenerator() != null)
            GenerateCloud.getSomeGenerator().Restart();

        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
        foreach (var cloud in clouds)
        {
            Destroy(cloud);
        }

        EffectOfTransition effect = FindObjectOfType<EffectOfTransition>();
        if (effect != null)
            effect.gameObject.SetActive(false);

        if (PlaneController.getSelf(gameObject) != null)
        {
            PlaneController.isExplosed = false;
            PlaneController.heroSlow = false;
            PlaneController.heroDied = false;
            PlaneController.isAutoPilot = false;
            PlaneController.positionInBorderOfScreen = false;
            
            PlaneController.getSelf(gameObject).transform.position = new Vector3(-8, -0.92f, 16.32f);
            PlaneController.getSelf(gameObject).transform.rotation = new Quaternion();
            PlaneController.getSelf(gameObject).startScore();
        }

        if (ScrollDeathCloud.Instance != null)
            ScrollDeathCloud.Instance.Restart();
    }

    public void PlayGame()
    {
        PlayerPrefs.SetInt("FirstPlay", 1);

        secondMenuGameObject.SetActive(false);
        // gameStart is flipped rather than set, so a second call without a reset passes false to
        // startGame.
        gameStart = !gameStart;
        Debug.Log("PlayGame");
        pauseButton.gameObject.SetActive(true);
        LevelGenerat.Instance.startGame(gameStart);
        AudioManager.Instance.StopBackgroundMusic();

    }

    public void BuyTank()
    {
    }
	public void BuyTankFromGameplay()
	{
		if (Burst.Instance.getCountOfTank () > 0)
			return;
		Burst.Instance.addFuel (1.0f);
	}
    public void restorePurchases()
    {
    }

    private void scrollDown(GameObject menu)
    {
        // Drops in from y 23, overshoots to -2 in 0.2 s, and then scrollUp settles it at 0.
        menu.transform.position = new Vector3(menu.transform.position.x, 23, menu.transform.position.z);
        menu.SetActive(true);
        iTween.MoveTo(menu, iTween.Hash("y", -2f, "time", 0.2f, "easetype", "linear", "oncomplete", "scrollUp", "oncompletetarget", gameObject, "oncompleteparams", menu));
    }

    private void scrollUp(UnityEngine.Object tmp)
    {
        GameObject menu = tmp as GameObject;
        iTween.MoveTo(menu, iTween.Hash("y", 0f, "time", 0.1f, "easetype", "linear", "oncomplete", "scrollUp", "oncompletetarget", gameObject, "oncompleteparams", menu));
    }

    private void hideMenu(GameObject menu)
    {
        // LockButtons under the menu's parent are hidden for the slide, then handed to
        // setActiveHide through iTween's oncompleteparams.
        LockButton[] objs = menu.transform.parent.GetComponentsInChildren<LockButton>();
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].gameObject.SetActive(false);
        }
        iTween.MoveTo(menu, iTween.Hash("y", -27f, "time", 0.1f, "easetype", "easeInQuad", "oncomplete", "setActiveHide", "oncompletetarget", gameObject, "oncompleteparams", objs));
    }

    /// <summary>
    /// Shows the LockButtons again and then deactivates the parent of the first one. With an empty
    /// array, nothing is turned off and the menu stays at y -27.
    /// </summary>
    private void setActiveHide(UnityEngine.Object[] tmp)
    {
       
        if (tmp.Length != 0)
        {
            LockButton[] objs = new LockButton[tmp.Length];
            for (int i = 0; i < tmp.Length; i++)
            {
                objs[i] = tmp[i] as LockButton;
            }
                for (int i = 0; i < objs.Length; i++)
                {
                    objs[i].gameObject.SetActive(true);
                }
                objs[0].transform.parent.gameObject.SetActive(false);
        }
        else
        {
             
        }
       
    }

    public void Play(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        // Any button other than "PlayButton" counts as a challenge entry and is blocked on the
        // tournament's last day. The config must hold "DateOfEndTournament" as text that
        // DateTime.Parse can read, or this line throws.
        if (btn.name != "PlayButton")
        {
                DateTime endTournament = DateTime.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["DateOfEndTournament"].ToString());
                DateTime endDayOfTournament =  endTournament.Date;  
                if (endDayOfTournament.Equals(DateTime.Now.Date))
                {
                    UIAlertController.Show(LanguageManager.Instance.StringForCurrentLanguage("Tournament end"), LanguageManager.Instance.StringForCurrentLanguage("Please return tommorow"), LanguageManager.Instance.StringForCurrentLanguage("Exit"), null);
                    return;
                }
        }


        PlayerPrefs.SetInt("FirstPlay", 1);
        Input.multiTouchEnabled = true;
        gameStart = !gameStart;
        pauseButton.gameObject.SetActive(true);
        LevelGenerat.Instance.startGame(gameStart);
        AudioManager.Instance.StopBackgroundMusic();


        // Starting a challenge records today's date, encrypted, so a later Chalenge call can tell
        // that the player has already entered today. It also posts a score of 0 to "DailyScores"
        // and clears "CollectToday".
        if (btn.name == "StartNewChallengeButton" || btn.name == "RestartButton")
        {
            btn.transform.parent.GetComponent<ChallengeMenu>().HideMenu();
            PlayerPrefs.SetString("Last date enter to challenge", AESCryptography.Encrypt(DateTime.Now.Date.ToString(), "ENCRYPTION_PASSPHRASE", "ENCRYPTION_SALT", "SHA1", 2, "ENCRYPTION_IV_16", 256));
            ISN_Singleton<BrainCloudManager>.Instance.PostScore("DailyScores", 0);
            PlayerPrefs.SetInt("CollectToday", 0);
            _gameStartFromChallenge = true;
        }
        PlaneController.getSelf(gameObject).startScore();
        HelperClass.UnlockAchievement(HelperClass.achievement_start);
    }

    private bool fromMenuToNoResultChallenge = false;
    /// <summary>
    /// When Chalenge opened the menu for a player who already entered today, this runs the date
    /// check and then Play. Otherwise it closes any ChallengeMenu that is the button's parent and
    /// restarts the run in place.
    /// </summary>
    public void RestartEvent(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        if (fromMenuToNoResultChallenge)
        {

            DateTime endTournament = DateTime.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["DateOfEndTournament"].ToString());
            DateTime endDayOfTournament = endTournament.Date;
            if (endDayOfTournament.Equals(DateTime.Now.Date))
            {
                UIAlertController.Show(LanguageManager.Instance.StringForCurrentLanguage("Tournament end"), LanguageManager.Instance.StringForCurrentLanguage("Please return tommorow"), LanguageManager.Instance.StringForCurrentLanguage("Exit"), null);
                return;
            }
        }

        if (fromMenuToNoResultChallenge)
        {
            fromMenuToNoResultChallenge = false;
            Play(btn);
        }
        else
        {
            ChallengeMenu tmp = btn.transform.parent.GetComponent<ChallengeMenu>();
           if(tmp != null) 
                tmp.HideMenu();
            
            Restart();
        }
    }

    //	SHOP BUTTON
    public void Shop(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        // After a purchase screen opened from the save menu, the saved menu instance is shown
        // again instead of a new prefab.
        if (fromSaveMenu)
        {
            fromSaveMenu = false;
            saveMenu.SetActive(true);
        }
        else if (btn.transform.parent.GetComponent<MainMenu>() != null || btn.transform.parent.GetComponent<PlanesMenu>() != null)
        {
            StartCoroutine("ShowMenuAnimation", shopMenuPrefab);
        }
        else {
            StartCoroutine("ShowMenuAnimation", prevShopMenu);
        }
    }
    //	BONUS GAME BUTTON
    public void BonusGame(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        StartCoroutine("ShowMenuAnimation", bonusMenuPrefab);
    }
    //	PROFILE BUTTON
    public void Profile(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        StartCoroutine("ShowMenuAnimation", profileMenuPrefab);
    }
    //	CHALHENGE BUTTON
    public void Chalenge(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        Debug.Log("Challenge " + FacebookManager.IsLoggedIn);
        // The challenge needs a connection. Without a login, the request is remembered so that the
        // parameterless Chalenge can resume it.
        if (!HelperClass.CheckInternetConnection())
            return;

        if (!FacebookManager.IsLoggedIn)
        {
            fromMenuToChallenge = true;
            fbLogin();
        }
        else
        {
            MainMenu forHide = FindObjectOfType<MainMenu>();
            if (forHide != null)
                forHide.HideMenu(null);

            TimeSpan difDate;
            string tmpString = PlayerPrefs.GetString("Last date enter to challenge", string.Empty);
            // With no stored date, yesterday is used, so difDate is 1 day and the result menu
            // opens.
            if (string.IsNullOrEmpty(tmpString))
            {
                tmpString = DateTime.Now.AddDays(-1).Date.ToString();
                Debug.Log("DateFormat " + DateTime.Now.Date.ToString());
                    DateTime lastGetChallenge = DateTime.Parse(tmpString);
                    difDate = DateTime.Now.Date - lastGetChallenge;
            }
            else
            {
                // Decrypts with the same parameters as Play. The round trip through ToString and
                // Parse assumes the same culture at both ends.
                tmpString = AESCryptography.Decrypt(tmpString, "ENCRYPTION_PASSPHRASE", "ENCRYPTION_SALT", "SHA1", 2, "ENCRYPTION_IV_16", 256);
                
                DateTime lastGetChallenge = DateTime.Parse(tmpString);
                difDate = DateTime.Now.Date - lastGetChallenge;
            }
            // Days == 0 means the challenge was already entered today. That player gets
            // chalengeMenuPrefab with fromMenuToNoResultChallenge set, and everyone else gets the
            // result prefab.
            if (difDate.Days == 0)
            {
                fromMenuToNoResultChallenge = true;
                StartCoroutine("ShowMenuAnimation", chalengeMenuPrefab);
            }
            else
            {
                StartCoroutine("ShowMenuAnimation", chalengeMenuResultPrefab);
            }
        }
    }

    public void ShowGameCenter(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        HelperClass.LeaderboardShow();
    }

    public void ChalengeWithoutResult(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        StartCoroutine("ShowMenuAnimation", chalengeMenuPrefab);
    }

    bool fromMenuToChallenge = false;
    /// <summary>
    /// Resumes a challenge request only once. The flag is cleared before the call.
    /// </summary>
    public void Chalenge()
    {
        if (fromMenuToChallenge)
        {
            fromMenuToChallenge = false;
            Chalenge(null);
        }
    }

    //	Turbo find needline menu for show
    public void TurboShop(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        // The menu that owns the button is found through the script on the button's grandparent.
        // It is matched by type against allMenu, using the first MonoBehaviour each object
        // reports.
        MonoBehaviour item = btn.transform.parent.parent.GetComponent<MonoBehaviour>();
        Type parentMenu = item.GetType();
        foreach (GameObject currentMenu in allMenu)
        {
            Type currentType = currentMenu.GetComponent<MonoBehaviour>().GetType();
            if (parentMenu == currentType)
            {
                Debug.Log(parentMenu);
                // Once prevShopMenu is set, arriving from the turbo or purchase screen does not
                // overwrite it. This way, chained shop screens still lead back to the first menu.
                if (prevShopMenu == null || (parentMenu != turboMenuPrefab.GetComponent<MonoBehaviour>().GetType() && parentMenu != purchaseMenuPrefab.GetComponent<MonoBehaviour>().GetType()))
                {
                    prevShopMenu = currentMenu; 
                    break;
                }
            }
        }
        if (prevShopMenu == null)
        {
            prevShopMenu = shopMenuPrefab;
        }
        StartCoroutine("ShowMenuAnimation", turboMenuPrefab);
    }

    private bool fromSaveMenu = false;
    public void PurchaseShop(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        Input.multiTouchEnabled = false;
        // A null button means ClickSaveHero had too few coins. The save-variant purchase screen
        // opens, and Shop later reactivates the save menu.
        if (btn == null)
        {
            fromSaveMenu = true;
            StartCoroutine("ShowMenuAnimation", purchaseMenuForSavePrefab);
            PlayerPrefs.SetInt("PurchaseMenu", 1);
        }
        else
        {
            if (btn.tag == "CoinButton")
            {
                fromSaveMenu = true;
            }
            // "PurchaseMenu" is 0 only for "SpecialButton" and 1 in every other case, including
            // the null-button path.
            if (btn.name == "SpecialButton")
            {
                PlayerPrefs.SetInt("PurchaseMenu", 0);
            }
            else
            {
                PlayerPrefs.SetInt("PurchaseMenu", 1);
            }
            MonoBehaviour item = btn.transform.parent.parent.GetComponent<MonoBehaviour>();
            Type parentMenu = item.GetType();
            foreach (GameObject currentMenu in allMenu)
            {
                Type currentType = currentMenu.GetComponent<MonoBehaviour>().GetType();
                if (parentMenu == currentType)
                {
                    if (prevShopMenu == null || (parentMenu != turboMenuPrefab.GetComponent<MonoBehaviour>().GetType() && parentMenu != purchaseMenuPrefab.GetComponent<MonoBehaviour>().GetType()))
                    {
                        prevShopMenu = currentMenu;
                        break;
                    }

                }
            }
            if (prevShopMenu == null)
            {
                prevShopMenu = shopMenuPrefab;
            }
            // A "CoinButton" tag sends the player to the save variant as well, and it sets
            // fromSaveMenu like the null case.
            if (fromSaveMenu)
            {
                StartCoroutine("ShowMenuAnimation", purchaseMenuForSavePrefab);
            }
            else
            {
                StartCoroutine("ShowMenuAnimation", purchaseMenuPrefab);
            }
        }
    }
    //	Car/Planes BUTTON
    public void PlaneShop(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
        StartCoroutine("ShowMenuAnimation", planeMenuPrefab);
    }
    //	MAIN MENU BUTTON
    public void MainMenu(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();
	    
        GameOverMenu forDestroyMenu = FindObjectOfType<GameOverMenu>();
        ChallengeMenu chalenge = FindObjectOfType<ChallengeMenu>();
        // When a game-over menu, or a challenge menu whose resultMenu is false, is on screen, the
        // run is torn down before the main menu opens. A result-type challenge menu alone leaves
        // gameplay untouched.
        bool chalengeHideMenu = true;
        if (chalenge != null)
            chalengeHideMenu = chalenge.resultMenu;
        if ((chalenge != null && chalengeHideMenu == false) || forDestroyMenu != null)
        {
            RestartGameplay();
            LevelGenerat.Instance.startGame(false);
            LevelGenerat.Instance.labels.SetActive(false);
            LevelGenerat.Instance.burstBar.SetActive(false);
            pauseButton.gameObject.SetActive(false);
                gameStart = false;
        }
        fromMenuToNoResultChallenge = false;
        _gameStartFromChallenge = false;
        StartCoroutine("ShowMenuAnimation", mainMenuPrefab);
        // Stops any pending LatePost, so a queued wall post is dropped on leaving for the main
        // menu.
        StopCoroutine("LatePost");
    }

    public void MainMenu(tk2dUIItem btn, bool fromPopup)
    {
        AudioManager.Instance.PlayButtonTap();
        // Only popup callers that pass true get the teardown and the main menu. With false, only
        // the tap sound plays.
        if(fromPopup)
        {
            RestartGameplay();
            LevelGenerat.Instance.labels.SetActive(false);
            LevelGenerat.Instance.burstBar.SetActive(false); 
            gameStart = false;
            LevelGenerat.Instance.startGame(false);
            pauseButton.gameObject.SetActive(false);
            _gameStartFromChallenge = false;
            StartCoroutine("ShowMenuAnimation", mainMenuPrefab);
        }
    }

    /// <summary>
    /// Every menu opens through this path. It waits 0.3 s of scaled time, unloads unused assets and
    /// then instantiates the prefab at the origin. Each call adds one new instance.
    /// </summary>
    private IEnumerator ShowMenuAnimation(GameObject menu)
    {
        yield return new WaitForSeconds(0.3f);
        Resources.UnloadUnusedAssets();
        Instantiate(menu, Vector3.zero, Quaternion.identity);
    }

    public void GoToMainMenu()
    {
        // Here MainMenu is the menu script type. The MainMenu(null) call below is this class's
        // method, and it runs only when no main menu exists, which avoids duplicates.
        MainMenu item = FindObjectOfType<MainMenu>();
        if (item == null)
            MainMenu(null);
    }

    public void goHome()
    {
        AudioManager.Instance.PlayButtonTap();
        Input.multiTouchEnabled = false;
        // Leaving to home resets the revive price from config, reading "SaveMePrice" directly. A
        // missing key throws here, whereas Awake skips it.
        PlayerPrefs.SetInt("SaveHeroPrice", int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["SaveMePrice"].ToString()));
        RestartGameplay();
        LevelGenerat.Instance.labels.SetActive(false);
        LevelGenerat.Instance.burstBar.SetActive(false);
        gameStart = false;
        LevelGenerat.Instance.startGame(false);
        pauseButton.gameObject.SetActive(false);
        AudioManager.Instance.PlayBackgroundMusic();
    }

    public void showSaveMenu()
    {
        Input.multiTouchEnabled = false;
        pauseButton.gameObject.SetActive(false);
        LevelGenerat.Instance.joystick.SetActive(false);
        LevelGenerat.Instance.joystickBackground.SetActive(false);
        LevelGenerat.Instance.mobileController.SetActive(false);
        LevelGenerat.Instance.labels.SetActive(false);
        LevelGenerat.Instance.burstBar.SetActive(false);
        // Keeps the instance so that Shop can reactivate it after a purchase screen opened from
        // the save flow.
        saveMenu = Instantiate(saveMenuPrefab, Vector3.zero, Quaternion.identity);
    }

    public void showGameOver()
    {
        Input.multiTouchEnabled = false;
        // A new game-over resets the doubled revive price to the configured value.
        PlayerPrefs.SetInt("SaveHeroPrice", int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict["SaveMePrice"].ToString()));
        if (!FacebookManager.IsLoggedIn)
        {
            LevelGenerat.Instance.labels.SetActive(false);
            LevelGenerat.Instance.joystick.SetActive(false);
            LevelGenerat.Instance.burstBar.SetActive(false);            
            pauseButton.gameObject.SetActive(false);
            Instantiate(gameOverMenuPrefab, Vector3.zero, Quaternion.identity);
        }
        else
        {
            LevelGenerat.Instance.labels.SetActive(false);
            LevelGenerat.Instance.joystick.SetActive(false);
            LevelGenerat.Instance.burstBar.SetActive(false);
            pauseButton.gameObject.SetActive(false);
            Instantiate(gameOverMenuPrefab, Vector3.zero, Quaternion.identity);
        }

    }

    public void fbLogin()
    {
        // Starts a login only when none is active. The result arrives later through
        // FacebookManager.
        if (!FacebookManager.IsLoggedIn)
        {
            FacebookManager.shared().CallFBLogin();
        }
    }

    public void postFbScore()
    {
        AudioManager.Instance.PlayButtonTap();
        if (!HelperClass.CheckInternetConnection())
            return;
        
        // Only scores above 0 are posted. Without a login, the post waits in LatePost until the
        // login completes.
        int s = PlayerPrefs.GetInt("Player Score");
        if (FacebookManager.IsLoggedIn)
        {
            if (s > 0)
                FacebookManager.shared().postOnWall(string.Empty + s.ToString());
        }
        else
        {
            fbLogin();
            if (s > 0)
                StartCoroutine("LatePost", s);
            
        }
               
    }

    private void loginInFBFromPopup()
    {
        fbLogin();
    }

    /// <summary>
    /// Checks every 2 seconds of scaled time until the login succeeds. It ends without posting if
    /// the player cancels, or when MainMenu stops it by name.
    /// </summary>
    private IEnumerator LatePost(int score)
    {
        while (!FacebookManager.IsLoggedIn)
        {
            if (FacebookManager.shared().canceledByPlayer)
                yield break;
            yield return new WaitForSeconds(2.0f);
        }
        FacebookManager.shared().postOnWall(string.Empty + score.ToString());        
    }
}
