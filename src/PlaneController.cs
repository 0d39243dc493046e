/*
 * Flies the player's plane with 2D Toolkit sprites. Each Update reads a virtual joystick that
 * appears where the right half of the screen is touched, turns planeAngle toward the stick at a
 * capped rate, moves the plane vertically by the sine of that angle and clamps it to the screen.
 * FixedUpdate turns the cosine of the angle into distance and score, and checkDeathLoop watches
 * the angle wrap through ±180 to award combo points. checkBurst, checkSlow, accelerate and
 * antiAccelerate shape moveSpeed through shared speed fields and frame counters. Much of the state
 * is static, so other scripts can read hero, heroDied and the burst flags. Awake and then OnEnable
 * must run before Update: OnEnable loads the equipped skin and records the base speeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaneController : MonoBehaviour
{
    /// <summary>
    /// Number of loops in the current chain. CheckMultiCombo or OnDisable resets it after copying
    /// it into highestComboCounter.
    /// </summary>
    public static int comboCounter = 0;
    public static int highestComboCounter = 0;
    /// <summary>
    /// Counts checkGenerateCloud calls. Every 540th call sets generateCloud, and a distance band in
    /// checkGenerateCloud resets it.
    /// </summary>
    public int counterGenerateCloud = 0;
    public static bool heroDied = false;
    [SerializeField]
    private GameObject explosionPrefab;
    /// <summary>
    /// Explosion sets isExplosed, so the next OnEnable skips the full re-initialisation and only
    /// switches the burst off.
    /// </summary>
    public static bool heroSlow = false, isBurst = false, isExplosed = false;
    /// <summary>
    /// Latch for the burst: while it is set, Update sets isBurst again at the start of every frame,
    /// even after checkBurst cleared it. Only burstOff and OnEnable clear it.
    /// </summary>
    private static bool isBurstOn = false;
    public GameObject front;
    public tk2dSprite fireLeft;
    public tk2dSprite fireRight;

    /// <summary>
    /// While isAutoPilot is set, Update eases the angle back to level even when the joystick is
    /// held. It is cleared once |y| &lt; 8.1 or a level heading is reached.
    /// </summary>
    public static bool isAutoPilot = false, positionInBorderOfScreen = false;

    /// <summary>
    /// Set in Awake and in every OnEnable that does not follow an explosion.
    /// </summary>
    public static PlaneController hero;
    public static bool generateCloud = false;

    /// <summary>
    /// Width of the tk2dCamera target resolution, not Screen.width. The joystick code mixes both.
    /// </summary>
    public static float ScreenWidth
    {
        get
        {
            return tk2dCamera.Instance.TargetResolution.x;
        }
    }
    public static float PixelsPerMeter
    {
        get
        {
            return tk2dCamera.Instance.CameraSettings.orthographicPixelsPerMeter;
        }
    }
    public static float ScreenHeight
    {
        get
        {
            return tk2dCamera.Instance.TargetResolution.y;
        }
    }
    /// <summary>
    /// The setter copies the given skin's layout onto this plane: speed, sprite, generators,
    /// propeller, flag, turbo fires, the per-angle offset tables and the three colliders. The skin
    /// itself is not stored, and the getter returns null. value must be non-null, because its
    /// members are read without checks.
    /// </summary>
    public PlaneSkins planeSkin
    {
        get
        {
            return null;
        }
        set
        {
            if(value.front != null)
            {
                front.transform.localPosition = value.front.transform.localPosition;
                front.transform.localScale = value.front.transform.localScale;
            }
            else
            {
                // Zero scale hides the front object without deactivating it. checkBurst and
                // burstOff toggle its active state separately.
                front.transform.localScale = Vector3.zero;
            }
            // The config key comes from the asset name, e.g. "jet skin" gives "jetSpeed". The
            // entry is parsed as an int, so a value such as "3.5" throws FormatException.
            string configKey = value.name.Replace(" skin", "Speed");
            moveSpeed = int.Parse(ConfigManager.Instance.configDict[configKey].ToString());
            spriteRenderer.SetSprite(value.gameObject.GetComponent<tk2dSprite>().Collection,value.gameObject.GetComponent<tk2dSprite>().spriteId);
            spriteRenderer.scale = value.gameObject.GetComponent<tk2dSprite>().scale;
            spriteRenderer.Build();
            loopGenerator.transform.localPosition = value.loopGeneratorPosition.localPosition;
            // The number is written while the object is inactive, so it is already in place when
            // the object's enable callbacks run on reactivation.
            loopGenerator.SetActive(false);
            loopGenerator.GetComponent<LoopGenerator>().loopGeneratorNumber = value.loopGeneratorNumber;
            loopGenerator.SetActive(true);
            cutCloudGenerator.transform.localPosition = value.cutCloudGeneratorPosition.localPosition;
            // The cut-cloud generator is active only when the skin's marker object for it is
            // active.
            if(value.cutCloudGeneratorPosition.gameObject.activeSelf)
            {
                cutCloudGenerator.gameObject.SetActive(true);
            }
            else
            {
                cutCloudGenerator.gameObject.SetActive(false);
            }
            propeller.SetSprite(value.propeller.Collection,value.propeller.spriteId);
            propeller.scale = value.propeller.scale;
            // отключение и включение пропеллера
            if(value.propeller.gameObject.activeSelf)
            {
                propeller.gameObject.SetActive(true);
            }
            else
            {
                propeller.gameObject.SetActive(false);
            }

            propeller.GetComponent<tk2dSpriteAnimator>().Library = value.propeller.GetComponent<tk2dSpriteAnimator>().Library;
            propeller.GetComponent<tk2dSpriteAnimator>().Play(value.propeller.GetComponent<tk2dSpriteAnimator>().DefaultClip);
            // With more than one propeller position, index 3 is the starting offset. That is the
            // level-flight slot animRotateHero uses near 0 and ±180, and it needs at least four
            // entries. With one entry the offset is left alone here, and the loop below fills
            // every slot with that entry.
            if(value.propellerPosition.Length > 1){
                propeller.transform.localPosition = value.propellerPosition[3];
            }
            if(value.flag != null)
            {
                flag.gameObject.SetActive(true);
                flag.transform.localPosition = value.flag.transform.localPosition;
            }
            else
            {
                flag.gameObject.SetActive(false);
            }

            // огонь из слева
            fireLeft.SetSprite(value.turboFireLeft.Collection,value.turboFireLeft.spriteId);
            fireLeft.scale = value.turboFireLeft.scale;

            fireLeft.GetComponent<tk2dSpriteAnimator>().Library = value.turboFireLeft.GetComponent<tk2dSpriteAnimator>().Library;
            // The clip id is looked up in the library assigned on the line above, so those two
            // lines must stay in this order. The named clip becomes the default and starts at
            // once.
            fireLeft.GetComponent<tk2dSpriteAnimator>().DefaultClipId = fireLeft.GetComponent<tk2dSpriteAnimator>().GetClipIdByName(value.nameTurboFireLeft);
            fireLeft.GetComponent<tk2dSpriteAnimator>().Play(value.nameTurboFireLeft);

            // огонь из спра

            fireRight.SetSprite(value.turboFireRight.Collection,value.turboFireRight.spriteId);
            fireRight.scale = value.turboFireRight.scale;

            fireRight.GetComponent<tk2dSpriteAnimator>().Library = value.turboFireRight.GetComponent<tk2dSpriteAnimator>().Library;
            // Same ordering as for the left fire: assign the library first, then resolve the clip
            // name against it.
            fireRight.GetComponent<tk2dSpriteAnimator>().DefaultClipId = fireRight.GetComponent<tk2dSpriteAnimator>().GetClipIdByName(value.nameTurboFireRight);
            fireRight.GetComponent<tk2dSpriteAnimator>().Play(value.nameTurboFireRight);

            // Copies as many entries as this plane's tables hold (seven by default), so each skin
            // table must be at least that long.
            for (int i = 0; i < fireLeftPosition.Length; i++)
            {
                fireLeftPosition[i] = value.fireLeftPosition[i];
            }
            for (int i = 0; i < fireRightPosition.Length; i++)
            {
                fireRightPosition[i] = value.fireRightPosition[i];
            }
            // A skin with a single propeller offset uses it for all seven sprites. Otherwise it
            // must supply one offset per sprite.
            for (int i = 0; i < propellerPositions.Length; i++)
            {
                if (value.propellerPosition.Length == 1)
                {
                    propellerPositions[i] = value.propellerPosition[0];
                }
                else
                {
                    propellerPositions[i] = value.propellerPosition[i];
                }
            }

            // Only center and size are copied, so this plane keeps its own collider components and
            // any other settings on them.
            planeCollider.center = value.planeCollider.center;
            planeCollider.size = value.planeCollider.size;
            propellerCollider.center = value.propellerCollider.center;
            propellerCollider.size = value.propellerCollider.size;
            triggerCollider.center = value.triggerCollider.center;
            triggerCollider.size = value.triggerCollider.size;

        }
    }

    /// <summary>
    /// caller is ignored. The method returns the static hero, or null before any Awake or OnEnable
    /// has set it.
    /// </summary>
    public static PlaneController getSelf(GameObject caller)
    {
        if (hero != null)
        {
            return hero;
        }
        return null;
    }

    /// <summary>
    /// Resets per-run state for a new run. Every speed goes back to startMoveSpeed, which OnEnable
    /// captured from the skin. comboCounter and the burst flags are not touched.
    /// </summary>
    public void startScore()
    {
        generateCloud = false;
        counterGenerateCloud = 0;
        this.GetComponent<EffectOfTransitionsGenerator>().Restart();
        positiveScore = 0;
        negativeScore = 0;
        normalMoveSpeed = startMoveSpeed;
        startMoveSpeedForAccelerate = startMoveSpeed;
        startMoveSpeedForAntiAccelerate = startMoveSpeed;
        moveSpeed = startMoveSpeed;
        countCoins = 0;
        highestComboCounter = 0;
        // The label shows the stored total of all coins, not countCoins for this run.
        countCoinsLabel.text = HelperClass.CountOfAllCoins.ToString();
        planeAngle = 0.0f;
        distanceForScore = 0;
        moveDirection = new Vector3();
        deathLoopClockwiseEnd = false;
        deathLoopClockwiseStart = false;
        deathLoopCounterclockwiseEnd = false;
        deathLoopCounterclockwiseStart = false;
    }

    #region Fields for score

    private int countCoins;
    /// <summary>
    /// Largest turn per Update at base speed, in degrees. Update scales it down as speed rises.
    /// </summary>
    private float startMaxAngle = 5.0f;
    private float startMoveSpeed;
    private float positiveScore = 0, negativeScore = 0;
    private float distanceForScore = 0;
    /// <summary>
    /// Difficulty threshold, counted in units of distanceForScore / 30. recalculateDistance raises
    /// it by 20 to 30 each time it fires.
    /// </summary>
    private int distanceForChangeDifficult = 20;
    private Vector3 moveDirection;
    private float startMoveSpeedForAccelerate;
    private float startMoveSpeedForAntiAccelerate;
    /// <summary>
    /// Value of normalMoveSpeed just before burst or slow began. Burst aims at twice this value and
    /// slow at half.
    /// </summary>
    private float normalMoveSpeedPreviouslyAccelerate;
    private float normalMoveSpeed;
    private int timerForMoveSpeedUp;
    private int timerForMoveSpeedDown;
    private int timerForAntiAccelerate;
    /// <summary>
    /// One percent of the base speed: the step checkBurst and checkSlow add to or take from
    /// normalMoveSpeed every 60 frames.
    /// </summary>
    private float pieceOfNormalMoveSpeed;
    /// <summary>
    /// True while moveSpeed is within ±0.1 of normalMoveSpeed. antiAccelerate only works when this
    /// is false.
    /// </summary>
    private bool isNormalSpeed;
    #endregion

    public float moveSpeed;
    public float turnSpeed;
    public float planeAngle = 0.0f;

    public tk2dTextMesh score;
    public tk2dTextMesh countCoinsLabel;
    public GameObject labelForDeathLoop;
    private GameObject labelForShowedDeathLoop;
    public GameObject joystickPrefab;
    public GameObject joystickBorder;
    private tk2dSprite spriteRenderer;
    private bool joystickCreate;
    private int numberOfTouchForCreateJoystick;
    private Transform thisTransform;
    /// <summary>
    /// One offset per plane sprite. Entry n-1 belongs to sprite animation_plane_0n, as used by
    /// animRotateHero.
    /// </summary>
    public Vector2[] fireLeftPosition = new Vector2[7];
    public Vector2[] fireRightPosition = new Vector2[7];
    [SerializeField]
    private Vector3[] propellerPositions = new Vector3[7];
    private float maxAngle;
    /// <summary>
    /// True when the last steering step turned the nose counterclockwise, i.e. increased the angle.
    /// checkDeathLoop uses it to tell loop direction.
    /// </summary>
    private bool dAnglePos = false;
    private bool deathLoopClockwiseStart = false, deathLoopClockwiseEnd = false, deathLoopCounterclockwiseStart = false, deathLoopCounterclockwiseEnd = false;
    [SerializeField]
    private float highPlaneCenterPosition;

    private PlaneSkins _planeSkin;

    [SerializeField]
    private tk2dSprite propeller;
    [SerializeField]
    private tk2dSprite flag;
    [SerializeField]
    private GameObject loopGenerator;
    [SerializeField]
    private GameObject cutCloudGenerator;

    [SerializeField]
    private BoxCollider planeCollider;
    [SerializeField]
    private BoxCollider propellerCollider;
    [SerializeField]
    private BoxCollider triggerCollider;

	#region Score calculations
    // Изменение сложности
    private void checkGenerateCloud()
    {
        // Frame counter for cloud generation. With 540, generateCloud turns on after 540 calls and
        // is re-set on every later multiple.
        counterGenerateCloud++;
        if (counterGenerateCloud % 540 == 0)
        {
            generateCloud = true;
        }
        // Example: distanceForScore 9995 gives 999, and 999+1 is a multiple of 1000, so the
        // counter and flag reset. They keep resetting on every frame while distance stays in
        // 9990–9999.99.
        int currentDistanceForScore = (int)(distanceForScore / 10);
        if ((currentDistanceForScore + 1) % 1000 == 0)
        {
            counterGenerateCloud = 0;
            generateCloud = false;
            
        }
    }

	private void recalculateDistance()
	{
		// Distance and score do not grow until the tutorial is completed, and they freeze once the
		// hero dies.
		if (!LevelGenerat.Instance.tutorialCompleted)
			return;
		if (!heroDied)
		{
			// Step = cos(angle) × speed / 10. It is positive with the nose to the right and
			// negative to the left. Example: 60° at speed 10 gives 0.5.
			float dPositiveScore = Mathf.Cos(getSelf(gameObject).planeAngle * 3.1415f / 180.0f) * moveSpeed / 10;
			
			// negativeScore works like a balance. At the start both values are 0, so the first
			// positive step lands in the last branch and makes it positive; after that, rightward
			// steps score. Flying left pulls it down, and while it is below 0, rightward steps
			// only repay it until it is positive again.
			if (dPositiveScore > 0 && negativeScore > 0)
			{
				positiveScore += dPositiveScore;
				distanceForScore += dPositiveScore;
				// Distance is bucketed by 30. When the bucket is a non-zero multiple of the
				// threshold and clouds are on, difficulty rises once and the threshold moves on.
				// Example: bucket 20 with threshold 20 fires, and the threshold becomes something
				// like 45, so the same bucket does not fire again.
				int currentDistanceForScore = (int)(distanceForScore / 30);
				if ((currentDistanceForScore) % distanceForChangeDifficult == 0 && currentDistanceForScore != 0 && generateCloud)
				{
					GenerateCloud.getSomeGenerator().changeDifficult();
					distanceForChangeDifficult += (int)(Random.value * 10) + 20;
				}
			}
			else if (dPositiveScore > 0 && negativeScore < 0)
			{
				negativeScore += dPositiveScore;
			}
			else
			{
				negativeScore += dPositiveScore;
			}
		}
	}

	private void recalculateScore()
	{
		if (!heroDied)
		{
            // Displayed score is positiveScore / 10, truncated, the same value getScore returns.
            int modifyPositiveScore = (int)(positiveScore / 10);
            score.text = modifyPositiveScore.ToString();
		}
	}

    /// <summary>
    /// State machine for a full loop. A counterclockwise loop starts when the angle rises through
    /// (150,180), wraps to -180 in Update and is complete on reaching (-30,0). A clockwise loop
    /// mirrors this. Entering the near-level band on the wrong side cancels a pending start. A
    /// completed loop is awarded only while the turn still goes the same way.
    /// </summary>
    private void checkDeathLoop()
    {
        // The guard on the other direction's start flag allows only one direction to be pending at
        // a time.
        if (planeAngle < 180.0f && planeAngle > 150.0f && dAnglePos && !deathLoopClockwiseStart)
        {
            deathLoopCounterclockwiseStart = true;
        }
        if (!deathLoopCounterclockwiseStart && !dAnglePos && planeAngle > -180.0f && planeAngle < -150.0f)
        {
            deathLoopClockwiseStart = true;
        }
        if (planeAngle < 0.0f && planeAngle > -30.0f)
        {
            if (deathLoopClockwiseStart)
            {
                deathLoopClockwiseStart = false;
            }
            if (deathLoopCounterclockwiseStart)
            {
                deathLoopCounterclockwiseEnd = true;
                deathLoopCounterclockwiseStart = false;
            }
        }
        if (planeAngle > 0.0f && planeAngle < 30.0f)
        {
            if (deathLoopCounterclockwiseStart)
            {
                deathLoopCounterclockwiseStart = false;
            }
            if (deathLoopClockwiseStart)
            {
                deathLoopClockwiseEnd = true;
                deathLoopClockwiseStart = false;
            }
        }
        if (planeAngle < 5.0f || planeAngle > -5.0f)
        {
            // End flags stay set until the turn direction matches the loop, so a loop can be
            // awarded on a later frame.
            if ((deathLoopClockwiseEnd && !dAnglePos) || (deathLoopCounterclockwiseEnd && dAnglePos))
            {
                makeDeathLoop();
                deathLoopClockwiseEnd = false;
                deathLoopCounterclockwiseEnd = false;
            }
        }
    }

    private void makeDeathLoop()
    {
        // Each loop adds comboCounter × 1000 raw points, i.e. 100 displayed points per chain
        // level. Example: the third loop in a chain adds 3000 raw, or 300 on the label.
        if (!heroDied && LevelGenerat.Instance.tutorialCompleted)
        {
            comboCounter++;
            positiveScore += (comboCounter * 1000);
            // Restarting the coroutine moves the 4 s window to start at the latest loop. The
            // string form of Stop matches the string form used to start it.
            StopCoroutine("CheckMultiCombo");
            StartCoroutine("CheckMultiCombo");
            if (labelForShowedDeathLoop != null)
            {
                // Only one loop label is shown at a time. A new loop replaces the previous one.
                Destroy(labelForShowedDeathLoop.gameObject);
            }
            AudioManager.Instance.PlayGameplayComboSound();
            labelForShowedDeathLoop = Instantiate(labelForDeathLoop, new Vector3(0, 0, -3.68f), Quaternion.identity);
            // The label is parented under the BonusGenerator found among this object's parent's
            // children, so the plane needs a parent.
            labelForShowedDeathLoop.transform.parent = transform.parent.GetComponentInChildren<BonusGenerator>().transform;
        }
    }

    /// <summary>
    /// Runs only if no further loop happens within 4 s, because each loop restarts it. It records
    /// the best chain and ends the current one.
    /// </summary>
    private IEnumerator CheckMultiCombo()
    {
        yield return new WaitForSeconds(4);
        if (highestComboCounter < comboCounter)
        {
            highestComboCounter = comboCounter;
        }
        comboCounter = 0;
    }

    public void getCoin(int count)
    {
        if (!heroDied)
        {
            if (CoinLabel.Instance != null)
            {
                CoinLabel.Instance.pulse();
            }
            // The multiplier applies to both the run count and the stored total. Coins picked up
            // after death are ignored.
            countCoins += count * HelperClass.CoinMultiplier;
            HelperClass.CountOfAllCoins += count *HelperClass.CoinMultiplier;
            if (countCoinsLabel != null)
                countCoinsLabel.text = HelperClass.CountOfAllCoins.ToString();
        }
    }
		#endregion
    public float GetDistance()
    {
        return distanceForScore;
    }


    public float getCoefficientOfAccelerate()
    {
        // Ratio of base speed to current speed. Example: 1 at base speed, 0.5 at double speed
        // during a burst. It divides by zero if moveSpeed is 0.
        return startMoveSpeed / moveSpeed;
    }

    public int getCountOfCoins()
    {
        return countCoins;
    }

    public int getScore()
    {
        return (int)(positiveScore / 10);
    }

    public void Explosion()
    {
        // Deactivating runs OnDisable, which closes the combo chain. isExplosed then makes the
        // next OnEnable only switch the burst off.
        this.gameObject.SetActive(false);
        isExplosed = true;
        // The explosion spawns at the plane's position shifted by -2 on z.
        Instantiate(explosionPrefab, transform.position - new Vector3(0.0f, 0.0f, 2.0f), Quaternion.identity);
    }

    void OnEnable()
    {
        // Unity runs Awake before OnEnable, so hero and the border height are already set.
        // ChangeSkin must run before moveSpeed is copied, because the skin setter loads the speed
        // from config.
        if(!isExplosed)
        {
        hero = this;
        moveDirection = Vector3.zero;
        thisTransform = transform;
        spriteRenderer = GetComponent<tk2dSprite>();
        ChangeSkin();
        maxAngle = startMaxAngle;
        startMoveSpeed = moveSpeed;
        startMoveSpeedForAccelerate = moveSpeed;
        startMoveSpeedForAntiAccelerate = moveSpeed;
        normalMoveSpeedPreviouslyAccelerate = moveSpeed;
        isNormalSpeed = true;
        normalMoveSpeed = moveSpeed;
        // Example: a base speed of 10 gives steps of 0.1 in normalMoveSpeed.
        pieceOfNormalMoveSpeed = 0.01f * normalMoveSpeed;
        // Starting at 1 keeps the every-60-frames check in checkBurst from firing on its first
        // frame.
        timerForMoveSpeedUp = 1;
        } else {
            // Re-enabled after an explosion: speeds and skin stay as they were, and only the burst
            // effects are cleared.
            burstOff();
            isExplosed = false;
        }
        isBurst = false;
        isBurstOn = false;
    }

    void OnDisable()
    {
        // The combo chain ends here exactly as when its timer expires, so disabling the plane
        // never loses the best chain.
        StopCoroutine("CheckMultiCombo");
        if (highestComboCounter < comboCounter)
        {
            highestComboCounter = comboCounter;
        }
        comboCounter = 0;
    }

    public void ChangeSkin()
    {
        planeSkin = SearchEquipedPlane();
    }

    private PlaneSkins SearchEquipedPlane()
    {
        // Picks the first plane name in HelperClass.Planes whose PlayerPrefs value is 1, or the
        // first entry if none is. Resources.Load returns null for a missing asset, and the skin
        // setter then throws.
        foreach (string plane in HelperClass.Planes)
        {
            if (PlayerPrefs.GetInt(plane, -1) == 1)
            {
                Debug.Log("Equip " + plane);
                return Resources.Load<PlaneSkins>(plane + " skin");
            }
        }
        Debug.Log("Equip jet");
        return Resources.Load<PlaneSkins>(HelperClass.Planes[0] + " skin");

    }

    void Awake()
    {
		// World y of the target-resolution corner, taken as the top edge for vertical clamping.
		highPlaneCenterPosition = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(new Vector3(ScreenWidth,ScreenHeight,0)).y;

        hero = GetComponent<PlaneController>();
        if (hero == null)
        {
            Debug.LogError("Missing hero on Awake");
        }
    }

    /// <summary>
    /// Speed shaping and sprite choice run every frame, even after death. Cloud counting, touch
    /// handling and movement stop once the hero is dead, and input is ignored until the tutorial
    /// starts or is completed.
    /// </summary>
    void Update()
    {
        if (isBurstOn)
        {
            isBurst = true;
        }
        checkBurst();
        checkSlow();
        antiAccelerate();
        animRotateHero(planeAngle);
        if (heroDied)
        {
            return;
        }
        
        checkGenerateCloud();
        BonusGenerator.gameStart = true;

        Vector3 pos = thisTransform.position;

        if (!LevelGenerat.Instance.tutorialStart && !LevelGenerat.Instance.tutorialCompleted)
        {
            return;
        }
        // A touch on the right half spawns the joystick there, once. countKeyUp counts touches on
        // the left half. If every touch is on the left, or there are none, the joystick is hidden.
        int countKeyUp = 0;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).position.x > Screen.width / 2 && !joystickCreate)
            {
                LevelGenerat.Instance.UseJoystick();
                BPJoystick joy = joystickPrefab.GetComponent<BPJoystick>();
                // Target widths between 1000 and 1050 get a 50-pixel pad. Other widths get 100.
                // The pad is centred on the touch either way.
                if (ScreenWidth > 1000f && ScreenWidth < 1050f) 
                {
                    joy.GetComponent<GUITexture>().pixelInset = new Rect(Input.GetTouch(i).position.x - 25, Input.GetTouch(i).position.y - 25, 50, 50);
                } else {
                   joy.GetComponent<GUITexture>().pixelInset = new Rect(Input.GetTouch(i).position.x - 50, Input.GetTouch(i).position.y - 50, 100, 100); 
                }

                joystickPrefab.SetActive(true);
                Vector3 pos1 = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(Input.GetTouch(i).position);
                pos1.z = joystickBorder.transform.position.z;
                joystickBorder.transform.position = pos1;
                joystickBorder.SetActive(true);
                joystickCreate = true;
                numberOfTouchForCreateJoystick = i;
            }
            if (Input.GetTouch(i).position.x < Screen.width / 2)
            {
                countKeyUp++;
            }
        }
        if (countKeyUp == Input.touchCount)
        {
            joystickPrefab.SetActive(false);
            joystickBorder.SetActive(false);
            joystickCreate = false;
        }
        // If the touch that created the joystick no longer exists, touch 0 is checked instead.
        // With zero touches the block above has already cleared joystickCreate, so GetTouch(0) is
        // not reached.
        if (numberOfTouchForCreateJoystick + 1 > Input.touchCount)
        {
            if (joystickCreate)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    joystickPrefab.SetActive(false);
                    joystickCreate = false;
                }
            }
        }
        else
        {
            if (joystickCreate)
            {
                if (Input.GetTouch(numberOfTouchForCreateJoystick).phase == TouchPhase.Ended)
                {
                    joystickPrefab.SetActive(false);
                    joystickCreate = false;
                }
            }
        }

        BPJoystick joystick = joystickPrefab.GetComponent<BPJoystick>();
        float moveDirectionHorizontal = joystick.position.x;
        float moveDirectionVertical = joystick.position.y;
        // Dead zone: a stick vector shorter than 0.6 counts as centred. Example: (0.3, 0.4) has
        // length 0.5 and is zeroed, and Atan2(0,0) then gives a target of 0°, i.e. level.
        if (Mathf.Sqrt(moveDirectionHorizontal * moveDirectionHorizontal + moveDirectionVertical * moveDirectionVertical) < 0.6f)
        {
            moveDirectionHorizontal = 0;
            moveDirectionVertical = 0;
        }
        // At the border, input that pushes further toward that border is dropped.
        if (positionInBorderOfScreen)
        {
            if (thisTransform.position.y < 0.0f && moveDirectionVertical < 0.0f)
            {
                moveDirectionHorizontal = 0;
                moveDirectionVertical = 0;
            }
            if (thisTransform.position.y > 0.0f && moveDirectionVertical > 0.0f)
            {
                moveDirectionHorizontal = 0;
                moveDirectionVertical = 0;
            }
        }
        moveDirection = new Vector3(moveDirectionHorizontal, moveDirectionVertical, 0);

        // Stick direction in degrees, in the range -180 to 180, measured counterclockwise from the
        // right.
        float targetAngle = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;
        Vector3 target = moveDirection * moveSpeed + pos;
        // Both coordinates are reset to the current position, so the stick adds nothing to target.
        // Only the sine term below moves the plane, and only vertically.
        target.y = pos.y;
        target.x = pos.x;
        if (moveSpeed <= startMoveSpeed)
        {
            target.y += Mathf.Sin(getSelf(gameObject).planeAngle * 3.1415f / 180.0f) * moveSpeed;
        }
        else
        {
            // Above base speed the factor cancels: moveSpeed × start / moveSpeed = startMoveSpeed.
            // A burst therefore does not climb or dive faster.
            target.y += Mathf.Sin(getSelf(gameObject).planeAngle * 3.1415f / 180.0f) * moveSpeed * (startMoveSpeed / moveSpeed);
        }
        // The turn cap shrinks as speed rises. Example: 5° at base speed, 2.5° at double speed.
        maxAngle = startMaxAngle * (startMoveSpeed / moveSpeed);
        if (Mathf.Abs(gameObject.transform.position.y) < 8.1f)
        {
            isAutoPilot = false;
            positionInBorderOfScreen = false;
        }
        // With no joystick, or on autopilot, the angle eases to the nearest level heading (0 or
        // ±180) by 2° per frame, or 4° on autopilot. Example: 3 goes to 1 and then to 0; 100 rises
        // to 180. The range checks run in sequence on the updated value.
        if (!joystickCreate || isAutoPilot)
        {
            float noInputSpeed = 2;
            if (isAutoPilot) noInputSpeed = 4;
            if (planeAngle >= 0 && planeAngle < 90)
            {
                if (planeAngle - noInputSpeed < 0)
                {
                    planeAngle = 0;
                    isAutoPilot = false;
                }
                else
                {
                    planeAngle -= noInputSpeed;
                }
            }
            if (planeAngle >= 90 && planeAngle <= 190)
            {
                if (planeAngle + noInputSpeed >= 180)
                {
                    planeAngle = 180;
                    isAutoPilot = false;
                }
                else
                {
                    planeAngle += noInputSpeed;
                }
            }
            if (planeAngle >= -180 && planeAngle < -90)
            {
                if (planeAngle - noInputSpeed <= -180)
                {
                    planeAngle = -180;
                    isAutoPilot = false;
                }
                else
                {
                    planeAngle -= noInputSpeed;
                }
            }
            if (planeAngle >= -90 && planeAngle < 0)
            {
                if (planeAngle + noInputSpeed > 0)
                {
                    planeAngle = 0;
                    isAutoPilot = false;
                }
                else
                {
                    planeAngle += noInputSpeed;
                }
            }
            // The rotation lags the logical angle through Slerp, while sprite choice and loop
            // detection use planeAngle directly.
            base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, planeAngle), turnSpeed * Time.deltaTime);
            if (moveSpeed <= startMoveSpeed)
            {
                base.transform.position = Vector3.Lerp
                (
                    pos, new Vector3(pos.x, pos.y + Mathf.Sin(getSelf(gameObject).planeAngle * 3.1415f / 180.0f) * moveSpeed, pos.z),
                    Time.deltaTime
                );
            }
            else
            {
                base.transform.position = Vector3.Lerp
                (
                    pos, new Vector3(pos.x, pos.y + Mathf.Sin(getSelf(gameObject).planeAngle * 3.1415f / 180.0f) * moveSpeed * (startMoveSpeed / moveSpeed), pos.z),
                    Time.deltaTime
                );
            }
            thisTransform.position = CheckBorderScreen();
            checkDeathLoop();
            animRotateHero(planeAngle);
            // Returns before the joystick steering below, which would otherwise overwrite the
            // eased angle.
            return;
        }
        base.transform.position = Vector3.Lerp
        (
            pos, target,
            Time.deltaTime
        );

        // Computes the signed shortest turn from planeAngle to targetAngle, with dAnglePos as its
        // direction. Example: plane -170, target 170 gives a raw difference of 340, so dAngle is
        // -20, a clockwise turn.
        dAnglePos = false;
        float dAngle = 0;
        if (targetAngle >= 0 && planeAngle <= 0)
        {
            if (targetAngle - planeAngle >= 180)
            {
                dAngle = targetAngle - planeAngle - 360;
                dAnglePos = false;
            }
            else
            {
                dAngle = targetAngle - planeAngle;
                dAnglePos = true;
            }
        }
        if (targetAngle >= 0 && planeAngle >= 0)
        {
            dAngle = targetAngle - planeAngle;
            if (targetAngle - planeAngle > 0)
            {
                dAnglePos = true;
            }
            else
            {
                dAnglePos = false;
            }
        }
        if (targetAngle < 0 && planeAngle >= 0)
        {
            if (targetAngle - planeAngle <= -180)
            {
                dAngle = targetAngle - planeAngle + 360;
                dAnglePos = true;
            }
            else
            {
                dAngle = targetAngle - planeAngle;
                dAnglePos = false;
            }
        }
        if (targetAngle < 0 && planeAngle <= 0)
        {
            dAngle = targetAngle - planeAngle;
            if (targetAngle - planeAngle > 0)
            {
                dAnglePos = true;
            }
            else
            {
                dAnglePos = false;
            }
        }

        // Within the cap, the angle snaps to the target. Otherwise it steps by maxAngle and wraps.
        // Example: 178 + 5 exceeds 180 and becomes -180. That wrap is what checkDeathLoop relies
        // on to see a full loop.
        if (Mathf.Abs(dAngle) <= maxAngle)
        {
            base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, targetAngle), turnSpeed * Time.deltaTime);
            planeAngle = targetAngle;
        }
        else
        {
            if (dAnglePos)
            {
                planeAngle += maxAngle;
                if (planeAngle > 180)
                {
                    planeAngle = -180;
                }
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, planeAngle), turnSpeed * Time.deltaTime);
            }
            else
            {
                planeAngle -= maxAngle;
                if (planeAngle < -180)
                {
                    planeAngle = 180;
                }
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, planeAngle), turnSpeed * Time.deltaTime);
            }
        }
        checkDeathLoop();
        // Here the sprite follows the stick angle rather than planeAngle, so the sprite can lead
        // the actual rotation.
        animRotateHero(targetAngle);
        thisTransform.position = CheckBorderScreen();
    }
    
    void FixedUpdate()
    {
        // Distance and score advance at the fixed timestep, independent of frame rate, while
        // movement is updated per frame.
        recalculateDistance();
        recalculateScore();
    }


    /// <summary>
    /// Chooses one of seven sprites by 22.5° sector, mirrored about the vertical: 30° and 150° both
    /// use sprite 3. Sprite 4 is level, 1 is nose up and 7 is nose down. The fire and propeller
    /// offsets follow the same index. An angle exactly on a boundary such as 45 or 90 matches no
    /// branch and keeps the previous sprite.
    /// </summary>
    private void animRotateHero(float targetAngle)
    {
        if (targetAngle > -22.5 && targetAngle < 22.5 || targetAngle > 157.5 || targetAngle < -157.5)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 4);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[3].x, fireLeftPosition[3].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[3].x, fireRightPosition[3].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[3];
        }
        if (targetAngle > 22.5 && targetAngle < 45 || targetAngle > 135 && targetAngle < 157.5)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 3);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[2].x, fireLeftPosition[2].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[2].x, fireRightPosition[2].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[2];
        }
        if (targetAngle > 45 && targetAngle < 67.5 || targetAngle > 112.5 && targetAngle < 135)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 2);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[1].x, fireLeftPosition[1].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[1].x, fireRightPosition[1].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[1];
        }
        if (targetAngle > 67.5 && targetAngle < 90 || targetAngle > 90 && targetAngle < 112.5)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 1);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[0].x, fireLeftPosition[0].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[0].x, fireRightPosition[0].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[0];
        }
        if (targetAngle > -45 && targetAngle < -22.5 || targetAngle > -157.5 && targetAngle < -135)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 5);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[4].x, fireLeftPosition[4].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[4].x, fireRightPosition[4].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[4];
        }
        if (targetAngle > -67.5 && targetAngle < -45 || targetAngle > -135 && targetAngle < -112.5)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 6);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[5].x, fireLeftPosition[5].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[5].x, fireRightPosition[5].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[5];
        }
        if (targetAngle > -90 && targetAngle < -67.5 || targetAngle > -112.5 && targetAngle < -90)
        {
            spriteRenderer.SetSprite("animation_plane_0" + 7);
            fireLeft.transform.localPosition = new Vector3(fireLeftPosition[6].x, fireLeftPosition[6].y, fireLeft.transform.localPosition.z);
            fireRight.transform.localPosition = new Vector3(fireRightPosition[6].x, fireRightPosition[6].y, fireRight.transform.localPosition.z);
            propeller.transform.localPosition = propellerPositions[6];
        }
    }

	#region Accelerate
    private void checkBurst()
    {
        if (!isBurst && !heroSlow)
        {
            // The snapshot stops updating once burst or slow starts, so their targets stay based
            // on the speed before the effect.
            normalMoveSpeedPreviouslyAccelerate = normalMoveSpeed;
        }
        if (moveSpeed + 0.1f > normalMoveSpeed && moveSpeed - 0.1f < normalMoveSpeed)
        {
            isNormalSpeed = true;
        }
        else
        {
            isNormalSpeed = false;
        }
        // Burst.canBurst gates all burst effects. When it is false, the flames are hidden and
        // isBurst cleared, but isBurstOn sets it again on the next frame.
        if (Burst.canBurst)
        {
            if (isBurst)
            {
                fireLeft.gameObject.SetActive(true);
                fireRight.gameObject.SetActive(true);
                front.SetActive(true);
                // While slowed during a burst, the flames still show, but checkSlow takes over the
                // speed.
                if (heroSlow)
                {
                    return;
                }
                timerForMoveSpeedUp++;
                accelerate(normalMoveSpeedPreviouslyAccelerate * 2, 1);
            }
            else
            {
                timerForMoveSpeedUp = 1;
            }
            // Every 60 burst frames, the normal speed rises permanently by 1%. Example: a base of
            // 10 reaches 10.1 after 60 frames.
            if (timerForMoveSpeedUp % 60 == 0)
            {
                normalMoveSpeed += pieceOfNormalMoveSpeed;
            }
        }
        else
        {
            isBurst = false;
            fireLeft.gameObject.SetActive(false);
            fireRight.gameObject.SetActive(false);
            front.SetActive(false);
            timerForMoveSpeedUp = 1;
        }
    }

    /// <summary>
    /// Slowed during a burst, the speed heads back to normal. Slowed without a burst, it eases down
    /// to half the pre-effect speed over about 18 frames (0.3 × 60). Each 60 slow frames lower
    /// normalMoveSpeed by 1%, but never below startMoveSpeed.
    /// </summary>
    private void checkSlow()
    {
        if (heroSlow)
        {
            if (isBurst)
            {
                accelerate(normalMoveSpeed, 1);
                return;
            }
            else
            {
                timerForMoveSpeedDown++;
                accelerate(normalMoveSpeedPreviouslyAccelerate * 0.5f, 0.3f);
            }
        }
        else
        {
            timerForMoveSpeedDown = 1;
        }
        if (timerForMoveSpeedDown % 60 == 0)
        {
            normalMoveSpeed -= pieceOfNormalMoveSpeed;
        }
        if (normalMoveSpeed < startMoveSpeed)
        {
            normalMoveSpeed = startMoveSpeed;
        }
    }
	#endregion

	#region UseBonuses
	public void burstOn()
	{
		AudioManager.Instance.PlayTurboSound();
		LevelGenerat.Instance.UseBurst();
		// The normal speed at burst start is the base that accelerate measures each increment
		// from.
		startMoveSpeedForAccelerate = normalMoveSpeed;
		isBurstOn = true;
		isBurst = true;
	}
	
	public void burstOff()
	{
		isBurst = false;
		isBurstOn = false;
		front.SetActive(false);
		fireLeft.gameObject.SetActive(false);
		fireRight.gameObject.SetActive(false);
	}
	#endregion
	/// <summary>
	/// Cubic ease toward upBorder. Each call adds (t / T)³ × (upBorder −
	/// startMoveSpeedForAccelerate), where t is the frame counter / 60, capped at T, and the result
	/// is clamped at upBorder. Example: start 10, upBorder 20, T 1, frame 30 adds 0.125 × 10 =
	/// 1.25. Increments accumulate across frames.
	/// </summary>
	private void accelerate(float upBorder,float timeForAccelerate)
	{
		if (upBorder > normalMoveSpeed)
		{
			float multiplierTime = timerForMoveSpeedUp / 60.0f;
			if (multiplierTime > timeForAccelerate)
			{
				multiplierTime = timeForAccelerate;
			}
			moveSpeed += Mathf.Pow(multiplierTime / timeForAccelerate, 3) * (upBorder - startMoveSpeedForAccelerate);
			if (moveSpeed > upBorder)
			{
				moveSpeed = upBorder;
			}
		}
		else
		{
			// Going down uses the slow counter instead. Example: start 10, upBorder 5, T 0.3,
			// frame 9 adds 0.125 × -5 = -0.625, with the result clamped at 5.
			float multiplierTime = timerForMoveSpeedDown / 60.0f;
			if (multiplierTime > timeForAccelerate)
			{
				multiplierTime = timeForAccelerate;
			}
			moveSpeed += Mathf.Pow(multiplierTime / timeForAccelerate, 3) * (upBorder - startMoveSpeedForAccelerate);
			
			if (moveSpeed < upBorder)
			{
				moveSpeed = upBorder;
			}
		}
		// antiAccelerate later eases back from this value once burst or slow ends.
		startMoveSpeedForAntiAccelerate = moveSpeed;
	}

	/// <summary>
	/// With no burst or slow and speed away from normal, moveSpeed is set (not increased) by cubic
	/// interpolation from the speed accelerate left to normalMoveSpeed over 30 frames. Example:
	/// from 20 to 10, frame 15 gives 20 − 0.125 × 10 = 18.75, and frame 30 gives 10. The timer
	/// resets whenever speed is near normal or an effect is active.
	/// </summary>
	private void antiAccelerate()
	{
		if (!(isBurst || heroSlow))
		{
			if (!isNormalSpeed)
			{
				if (moveSpeed > normalMoveSpeed)
				{
					float multiplierTime = timerForAntiAccelerate / 60.0f;
					if (multiplierTime > 0.5f)
					{
						multiplierTime = 0.5f;
					}
					moveSpeed = startMoveSpeedForAntiAccelerate + Mathf.Pow(multiplierTime / 0.5f, 3) * (normalMoveSpeed - startMoveSpeedForAntiAccelerate);
					
					if (moveSpeed < normalMoveSpeed)
					{
						moveSpeed = normalMoveSpeed;
					}
				}
				else
				{
					float multiplierTime = timerForAntiAccelerate / 60.0f;
					if (multiplierTime > 0.5f)
					{
						multiplierTime = 0.5f;
					}
					moveSpeed = startMoveSpeedForAntiAccelerate + Mathf.Pow(multiplierTime / 0.5f, 3) * (normalMoveSpeed - startMoveSpeedForAntiAccelerate);

					if (moveSpeed > normalMoveSpeed)
					{
						moveSpeed = normalMoveSpeed;
					}

				}
				timerForAntiAccelerate++;
			}
			else
			{
				timerForAntiAccelerate = 0;
			}
		}
		else
		{
			timerForAntiAccelerate = 0;
		}
	}
	
	/// <summary>
	/// On autopilot, when vertical input pushes toward the half of the screen the plane is already
	/// in, the angle steps 5° toward level, the plane is turned and clamped, and the method returns
	/// true. Otherwise it returns false and changes nothing.
	/// </summary>
	bool checkAutoPilot()
	{
		if (isAutoPilot)
		{
			if (thisTransform.position.y > 0.0f && CrossPlatformInput.GetAxis("Vertical") > 0.0f)
			{
                Debug.Log("AutoPilot 1");
				if (planeAngle > 0.0f && planeAngle < 90.0f)
				{
					if (planeAngle - 5 < 0)
					{
						planeAngle = 0;
					}
					else
					{
						planeAngle -= 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To +0");
				}
				if (planeAngle > 90.0f && planeAngle < 180.0f)
				{
					if (planeAngle + 5 < 0)
					{
						planeAngle = 180;
					}
					else
					{
						planeAngle += 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To 180");
				}
				if (planeAngle > -180.0f && planeAngle < -90.0f)
				{
					
					if (planeAngle - 5 > 0)
					{
						planeAngle = 180;
					}
					else
					{
						planeAngle -= 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To -180");
				}
				if (planeAngle > -90.0f && planeAngle < 0.0f)
				{
					
					if (planeAngle + 5 > 0)
					{
						planeAngle = 0;
					}
					else
					{
						planeAngle += 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To -0");
				}
				
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, planeAngle), turnSpeed * Time.deltaTime);
				thisTransform.position = CheckBorderScreen();
				animRotateHero(planeAngle);
				return true;
			}
		}
		if (isAutoPilot)
		{
			
			if (thisTransform.position.y < 0.0f && CrossPlatformInput.GetAxis("Vertical") < 0.0f)
			{
				Debug.Log("AutoPilot 2");
				if (planeAngle > 0.0f && planeAngle < 90.0f)
				{
					if (planeAngle - 5 < 0)
					{
						planeAngle = 0;
					}
					else
					{
						planeAngle -= 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To +0");
				}
				if (planeAngle > 90.0f && planeAngle < 180.0f)
				{
					if (planeAngle + 5 < 0)
					{
						planeAngle = 180;
					}
					else
					{
						planeAngle += 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To 180");
				}
				if (planeAngle > -180.0f && planeAngle < -90.0f)
				{
					
					if (planeAngle - 5 > 0)
					{
						planeAngle = 180;
					}
					else
					{
						planeAngle -= 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To -180");
				}
				if (planeAngle > -90.0f && planeAngle < 0.0f)
				{
					
					if (planeAngle + 5 > 0)
					{
						planeAngle = 0;
					}
					else
					{
						planeAngle += 5;
					}
                    Debug.Log("PlaneAngle = " + planeAngle + " To -0");
				}
				
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, planeAngle), turnSpeed * Time.deltaTime);
				thisTransform.position = CheckBorderScreen();
				animRotateHero(planeAngle);
				return true;
			}
			
		}
		return false;
	}
	
	private Vector3 CheckBorderScreen()
	{
		// Clamps y to ±(top edge − collider height). Example: a top edge of 9.6 and a height of
		// 1.2 give a range of ±8.4. x and z are returned unchanged.
		Vector3 pos = thisTransform.position;
        float heroHeight = this.GetComponent<BoxCollider>().size.y;
        float maxPos = highPlaneCenterPosition - heroHeight;
        pos.y = Mathf.Clamp(pos.y, -maxPos, maxPos);
		return pos;
	}
}
