/*
 * Drives the chasing death cloud. It follows the scrolling world but gains on the plane at
 * deathCloudSpeed, which rises in random steps every 300 live frames. Crossing x = -15 ends the
 * run through GameOver, which opens the save menu once and sets the global heroDied flag. saveHero
 * pushes the cloud back, slows it, and gives the plane half a second without its collider. Restart
 * resets position and speeds from the plane's current moveSpeed.
 */
using UnityEngine;
using System.Collections;

public class ScrollDeathCloud : MonoBehaviour {


    [SerializeField]
    private float deathCloudSpeed;
    [SerializeField]
    private float nowMoveSpeed;
    /// <summary>
    /// Set to one percent of the speed from Start or Restart; each random rise adds 1 to 5 of these
    /// steps.
    /// </summary>
    private float pieceOfDeathCloudSpeed;
    private float startSpeed;
    private bool heroDead = false;
    /// <summary>
    /// Grace flag set by saveHero for half a second; GameOver does nothing while it is set.
    /// </summary>
    private bool cantDieFromDeathCloud = false;
    private Vector3 startPosition;
    /// <summary>
    /// Frame counter for the speed rises. Starting at 1 puts the first rise 299 live frames in.
    /// </summary>
    private int timerForUpSpeed = 1;



    private static ScrollDeathCloud myInstance;

    public static ScrollDeathCloud Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(ScrollDeathCloud)) as ScrollDeathCloud;
            }
            return myInstance;
        }

    }

    public void Restart()
    {
        heroDead = false;
        transform.position = startPosition;
        // startSpeed keeps its Start value, so saveHero still clamps to the first run's speed.
        deathCloudSpeed = PlaneController.getSelf(gameObject).moveSpeed * 0.6f;
        nowMoveSpeed = deathCloudSpeed;
        pieceOfDeathCloudSpeed = deathCloudSpeed * 0.01f;

        timerForUpSpeed = 1;
    }

    public void saveHero()
    {
        cantDieFromDeathCloud = true;

        PlaneController.getSelf(gameObject).GetComponent<BoxCollider>().enabled = false;
        StartCoroutine("CantDiedFromDeathCloudDelay");
        heroDead = false;
        // Cuts the speed by 20% but not below startSpeed. For example, 10 becomes 8, but with
        // startSpeed 6 a speed of 7 would drop to 5.6, so it is set to 6 instead. Only the clamped
        // case also resets nowMoveSpeed; otherwise Continue restores the uncut speed.
        if (deathCloudSpeed * 0.8f > startSpeed)
        {
            deathCloudSpeed = deathCloudSpeed * 0.8f;
        }
        else
        {
            Debug.Log("CutSpeed");
            deathCloudSpeed = startSpeed;
            nowMoveSpeed = startSpeed;
        }
        if (!PlaneController.isExplosed)
        {
            var position = transform.position;
            // -14.9 sits just behind the -15 line that GameOver checks. The tween then moves the
            // cloud another 15 units back over one second.
            position.x = -14.9f;
            transform.position = position;
        }
        iTween.MoveBy(gameObject, iTween.Hash("x", -15f, "time", 1f, "easetype", "linear"));
    }

    IEnumerator CantDiedFromDeathCloudDelay()
    {
        yield return new WaitForSeconds(0.5f);
        PlaneController.getSelf(gameObject).GetComponent<BoxCollider>().enabled = true;
        cantDieFromDeathCloud = false;
    }


    public void Continue()
    {
        deathCloudSpeed = nowMoveSpeed;
    }

	// Use this for initialization
	void Start ()
    {
        deathCloudSpeed = PlaneController.getSelf (gameObject).moveSpeed * 0.6f;
        startSpeed = deathCloudSpeed;
        nowMoveSpeed = deathCloudSpeed;
        pieceOfDeathCloudSpeed = deathCloudSpeed * 0.01f;
        startPosition = transform.position;
    }

    void OnEnable()
    {
        iTween.MoveBy(gameObject, iTween.Hash("x", -5f, "time", 0.98f, "easetype", "linear"));
    }
	
	void Update ()
    {
        // Every 300 frames the speed rises by 1 to 5 steps. The frame count does not advance while
        // the hero is dead, and no rises happen then.
        if (timerForUpSpeed % 300 == 0 && !PlaneController.heroDied)
        {
            float rnd = Random.value * 4f + 1f;
            deathCloudSpeed += pieceOfDeathCloudSpeed * rnd;
            nowMoveSpeed = deathCloudSpeed;
        }

        if (!PlaneController.heroDied)
        {
            timerForUpSpeed++;
        }
        if (PlaneController.heroDied)
        {
            return;
        }
        Vector3 position = transform.position;
        // The target x is the world scroll (moveSpeed × sin(planeAngle + 90°) to the left) plus
        // deathCloudSpeed to the right. For example, moveSpeed 10 on a level plane with speed 6
        // gives a target 4 units left, and the lerp covers a deltaTime fraction of that each
        // frame. Past -70, the cloud is pulled back toward -69.
        if (transform.position.x > -70)
        {
            transform.position = Vector3.Lerp(position, new Vector3(position.x - PlaneController.getSelf(gameObject).moveSpeed * Mathf.Sin((PlaneController.getSelf(gameObject).planeAngle + 90f) * 3.1415f / 180f) + deathCloudSpeed,
                                                                      position.y,
                                                                      position.z), Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.Lerp(position, new Vector3(-69,
                                                                      position.y,
                                                                      position.z), Time.deltaTime);
        }
        GameOver();
	}

    public void GameOver(bool isOver = false)
    {
        // isOver forces the end regardless of position or heroDied, but not during the grace
        // period or before the tutorial is done. heroDead stops the save menu opening twice until
        // Restart or saveHero clears it.
        if (!cantDieFromDeathCloud && LevelGenerat.Instance.tutorialCompleted)
        {
            if (transform.position.x > -15f && !PlaneController.heroDied || isOver)
            {
                if (!heroDead)
                {
                    heroDead = true;
                    GUIManager.Instance.showSaveMenu();
                    PlaneController.heroDied = true;
                }
            }
        }
    }


    public float DistanceForPlane()
    {
        return Mathf.Abs(transform.position.x - PlaneController.getSelf(gameObject).transform.position.x);
    }

}
