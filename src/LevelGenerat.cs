/*
 * Switches the level's scene objects between menu and play and runs a short tutorial. Start hides
 * the character, clouds and mountains and marks the hero dead. startGame(true) creates or
 * re-enables the death cloud, shows gameplay objects, hides the joystick and marks the hero alive.
 * It then runs ShowTutorial, or completes the tutorial directly in testmode. ShowTutorial hides
 * generators and HUD and shows two hints. UseJoystick and UseBurst each hide their hint, and
 * whichever is used second calls CompleteTutorial, which re-enables the hidden objects.
 */
using UnityEngine;
using System.Collections;

public class LevelGenerat : MonoBehaviour
{
	public GameObject character;
	public GameObject deathCloud;
	public GameObject prefabDeathCloud;
	public GameObject clouds;
	public GameObject bonusGenerator;
	public GameObject mountGenerator;
	public GameObject filter;
	public GameObject labels;
	public GameObject mobileController;
	public GameObject joystick;
	public GameObject joystickBackground;
	public GameObject burstBar;
	public GameObject burstButton;
	public GameObject rain;
	public GameObject pauseButton;
	public HidingLabel tapToBurst;
	public HidingLabel tapToRule;
	bool joystickUsed = false;
	bool BurstUsed = false;
	public bool tutorialCompleted = false;
	public bool tutorialStart = false;
	/// <summary>
	/// Counts Start calls across all instances; only the first assigns myInstance, and later ones
	/// just log a warning.
	/// </summary>
	static int instances = 0;
	[SerializeField]
	bool testmode = false;

	static LevelGenerat myInstance = null;

	public static LevelGenerat Instance {
		get {
			if (myInstance == null)
				myInstance = FindObjectOfType (typeof(LevelGenerat)) as LevelGenerat;
			return myInstance;
		}
	}

	/// <summary>
	/// Read from the tk2d camera's target resolution, not the device screen.
	/// </summary>
	public static float ScreenWidth {
		get {                    
			return tk2dCamera.Instance.TargetResolution.x;
		}
	}

	public static float PixelsPerMeter {
		get 
		{
			return tk2dCamera.Instance.CameraSettings.orthographicPixelsPerMeter;
		}
	}

	public static float ScreenHeight {
		get {
			return tk2dCamera.Instance.TargetResolution.y;
		}
	}

	void Start ()
	{
		instances++;
		if (instances > 1)
			Debug.Log ("Warning: There are more than one Level Generator at the level");
		else
			myInstance = this;
		character.SetActive (false);
		clouds.SetActive (false);
		mountGenerator.SetActive (false);

		PlaneController.heroDied = true;
		Application.targetFrameRate = 60;
	}



    public void startGame(bool start)
    {
        Debug.Log("Game start " + start);
        if (start)
        {
            // An existing death cloud is reused; a stop destroys it, so the next start
            // instantiates a fresh one.
            if (deathCloud == null)
                deathCloud = Instantiate(prefabDeathCloud);
            deathCloud.gameObject.SetActive(true);
        }
        else
        {
            if (deathCloud != null)
                Destroy(deathCloud);
        }
            

		if (character != null) 
            character.SetActive(start);

		if (clouds != null) 
            clouds.SetActive(start);

		if (mountGenerator != null) 
            mountGenerator.SetActive(start);

		if (mobileController != null) 
            mobileController.SetActive(start);

		// The joystick object is shown only outside play.
		if (joystick != null)
			joystick.SetActive (!start);

		if (labels != null) 
            labels.SetActive(start);

		if (filter != null) 
            filter.SetActive(start);

		if (burstBar != null) 
            burstBar.SetActive(start);

		if (rain != null) 
            rain.SetActive(start);

		// Other generators check heroDied before spawning, so this gates them all.
		PlaneController.heroDied = !start;

        if (start && !testmode)
        {
            Debug.Log("Start tutorial");
            StartTutorial();
        }
        else if (start)
        {
            CompleteTutorial();
        }
	}

	public void StartTutorial ()
	{
		StartCoroutine ("ShowTutorial");
	}

	IEnumerator ShowGameOver ()
	{
		yield return new WaitForSeconds (1.25f);
	}

	public void setPause (bool active)
	{
	}



	public IEnumerator fadeInGameOver ()
	{	
		yield return new WaitForSeconds (.1f);
	}

	public void CompleteTutorial ()
	{
		// The guard makes repeat calls do nothing until ShowTutorial clears tutorialCompleted.
		if (!tutorialCompleted) {
			// Stopped by name, matching how StartTutorial starts it.
			StopCoroutine ("ShowTutorial");
			tutorialStart = false;
			tutorialCompleted = true;
			if (bonusGenerator != null)
				bonusGenerator.SetActive (true);
			if (clouds != null)
				clouds.SetActive (true);
			if (deathCloud != null)
				deathCloud.SetActive (true);
			if (pauseButton != null)
				pauseButton.SetActive (true);
			if (labels != null)
				labels.SetActive (true);
			if (burstBar != null)
				burstBar.SetActive (true);
		}
	}

	public IEnumerator ShowTutorial ()
	{
		tutorialStart = true;
		tutorialCompleted = false;
		BurstUsed = false;
		joystickUsed = false;
		
		// Unlike startGame, these steps have no null checks, so every referenced object must be
		// assigned.
		mobileController.SetActive (true);
		joystick.SetActive (false);
		bonusGenerator.SetActive (false);
		clouds.SetActive (false);
		tapToBurst.Restart ();
		tapToRule.Restart ();
		tapToBurst.gameObject.SetActive (true);
		tapToRule.gameObject.SetActive (true);
		pauseButton.SetActive (false);
		labels.SetActive (false);
		burstBar.SetActive (false);

		// The death cloud is hidden only after 1 second; if CompleteTutorial runs first it stops
		// this coroutine and the cloud stays shown.
		yield return new WaitForSeconds(1);

		deathCloud.SetActive(false);
	}

	public void UseJoystick ()
	{
		// Input counts only while its hint is showing, so use outside the tutorial does nothing
		// here.
		if (tapToRule.gameObject.activeSelf) {
			joystickUsed = true;
			tapToRule.Hide ();
			if (BurstUsed)
				CompleteTutorial ();
		}
	}

	public void UseBurst ()
	{
		if (tapToBurst.gameObject.activeSelf) {
			BurstUsed = true;
			tapToBurst.Hide ();
			if (joystickUsed)
				CompleteTutorial ();
		}
	}
}
