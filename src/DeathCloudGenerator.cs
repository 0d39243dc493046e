/*
 * Places score markers along x, offset by twice the difference between a stored score and the
 * plane's current score. When enabled, it places markers for the player's last and best scores.
 * After a leaderboard download, it places markers for Facebook friends' daily scores. OnEnable
 * subscribes CreateFriendsDeathCloud to LeaderboardDownloaded and starts the download; the
 * handler's coroutine waits for friend IDs and matches leaderboard rows by facebookid. Each
 * created marker goes into deathClouds, which SetZPositionToAllCloud sorts and spreads in z, and
 * OnDisable destroys them and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeathCloudGenerator : MonoBehaviour
{
    public GameObject deathCloudPrefab;

	bool firstStart = true;

    List<GameObject> deathClouds = new List<GameObject>();
    #region Instace

    private static DeathCloudGenerator myInstance;
    public static DeathCloudGenerator Instance
    {
        get
        {
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(DeathCloudGenerator)) as DeathCloudGenerator;
            return myInstance;
        }
    }

    #endregion
    void OnEnable()
    {
		// The first OnEnable returns without creating markers; every later enable creates them.
		if (firstStart)
		{
			firstStart = false;
			return;
		}

        CreateUserScoreCloud("LastScore");
        CreateUserScoreCloud("Score");
        FacebookManager.shared().CallFBFriends();

        // This subscription is paired with the removal in OnDisable, so repeated enables do not
        // stack handlers.
        BrainCloudManager.Instance.LeaderboardDownloaded += CreateFriendsDeathCloud;
        StartCoroutine(BrainCloudManager.Instance.DownloadLeaderboard("DailyScores", false));

    }
	
	void CreateUserScoreCloud(string key)
	{		
		// "LastScore" reads the key "LastFlight" and other keys read "Player " plus the key; a
		// stored 0 means no marker.
		var savedScore = PlayerPrefs.GetInt(key == "LastScore" ? "LastFlight" : "Player " + key, 0);
		if (savedScore != 0)
		{
			int currentScore = 0;            
			if (PlaneController.getSelf(gameObject) != null)currentScore = PlaneController.getSelf(gameObject).getScore();
			// For example, a saved 150 against a current 100 puts the marker 100 units right of
			// the generator, at z 13.85.
			GameObject lastScoreCloud = Instantiate(deathCloudPrefab,
				new Vector3((savedScore - currentScore) * 2 + transform.position.x,                
				Random.Range(-2f, 2f), 13.85f), Quaternion.identity);
			deathClouds.Add(lastScoreCloud);
			lastScoreCloud.transform.parent = transform;

			DeathScore deathScoreCloud = lastScoreCloud.GetComponent<DeathScore>();
			deathScoreCloud.score = savedScore;
			deathScoreCloud.name = LanguageManager.Instance.StringForCurrentLanguage("My");
			if (key == "LastScore")
				deathScoreCloud.surname = LanguageManager.Instance.StringForCurrentLanguage("last");
			else if (key == "Score")
				deathScoreCloud.surname = LanguageManager.Instance.StringForCurrentLanguage("record");

		}
		// Sorting runs even when no marker was added.
		SetZPositionToAllCloud();
	}
    
    IEnumerator CreateFriendsDeathCloudCoroutine(string json)
    {
        // Polls every 2 seconds with no time limit until the friend IDs have arrived.
        while (!FacebookManager.shared().friendsIDGetted)
        {
           yield return new WaitForSeconds(2);
        }
        
        var friendsID = FacebookManager.shared().friendsID;
        var listOfUsers = BrainCloudManager.Instance.JsonToListOfDictionary(json);

        // Every friend ID is checked against every row, so a friend in several rows gets several
        // markers, each at z 16.6.
        foreach (string id in friendsID)
        {
            foreach (Dictionary<string, object> dic in listOfUsers)
            {
                if (dic["facebookid"].ToString().Equals(id))
                {
                    // int.Parse throws on a non-integer score, which ends this coroutine.
                    int friendScore = int.Parse(dic["score"].ToString());
                    string friendName = dic["name"].ToString(); 
                    GameObject lastScoreCloud = Instantiate(deathCloudPrefab,
                    new Vector3((friendScore - PlaneController.getSelf(gameObject).getScore()) * 2 + transform.position.x,
                                Random.Range(-2f, 2f), 16.6f), Quaternion.identity);
                    deathClouds.Add(lastScoreCloud);
                    lastScoreCloud.transform.parent = transform;

                    DeathScore deathScoreCloud = lastScoreCloud.GetComponent<DeathScore>();
                    deathScoreCloud.score = friendScore;
                    deathScoreCloud.name = FirstName(friendName);
                    deathScoreCloud.surname = LastName(friendName);
                }
            }
        }
        SetZPositionToAllCloud();
    }

    void CreateFriendsDeathCloud(string json)
    {
        StartCoroutine("CreateFriendsDeathCloudCoroutine",json);

    }

    void OnDisable()
    {
        foreach (GameObject lastScoreCloud in deathClouds)
        {
            if (lastScoreCloud != null)
                Destroy(lastScoreCloud);
        }
        deathClouds.Clear();
        // Any exception from the unsubscription is logged instead of leaving OnDisable.
        try{
            BrainCloudManager.Instance.LeaderboardDownloaded -= CreateFriendsDeathCloud;
        }catch(System.Exception e) {Debug.Log("Cant discribe BrainCloudManager.Instance.LeaderboardDownloaded -= CreateFriendsDeathCloud." + e.Message);}
    }
	
	/// <summary>
	/// Removing the marker from the list keeps later sorting and OnDisable from touching the
	/// destroyed object.
	/// </summary>
	public void RemoveCloudFromStorage(GameObject cloud)
	{
		deathClouds.Remove(cloud);
		Destroy(cloud);
	}
	
	/// <summary>
	/// Sorts ascending by score, with entries lacking DeathScore first. Each marker is then pushed
	/// 0.02 further in z for each place it has in that order.
	/// </summary>
	void SetZPositionToAllCloud()
	{
        deathClouds.Sort(delegate(GameObject x, GameObject y)
        {
            DeathScore dsx = x != null ? x.GetComponent<DeathScore>() : null;
            DeathScore dsy = y != null ? y.GetComponent<DeathScore>() : null;
            if (dsx == null && dsy == null) return 0;
            else if (dsx == null) return -1;
            else if (dsy == null) return 1;
            else return dsx.score.CompareTo(dsy.score);
        });
		// Offsets are added to the current position, so each call pushes markers further; scores
		// 50, 20 and 80 are ordered 20, 50, 80 and moved by 0, 0.02 and 0.04.
		int i = 0;
		foreach (var t in deathClouds)
		{
			t.transform.position += new Vector3(0,0,0.02f * i);
			i++;
		}
	}


    /// <summary>
    /// Returns up to 4 characters before the first space, or of the whole name when it has no
    /// space, so "Alexander Smith" gives "Alex".
    /// </summary>
    string FirstName(string name)
    {
        int space = name.IndexOf(" ");
        if (space < 0) space = name.Length;
        if (space > 4) space = 4;
        string firstName = name.Substring(0, space);
        Debug.Log(firstName);
        return firstName;
    }

    /// <summary>
    /// Returns up to 5 characters after the first space, so "Ann Smithson" gives space 3, tail 4,
    /// count min(5, 8) = 5 and "Smith"; with no space, space is -1 and the start of the name is
    /// used, so "Bob" gives "Bob".
    /// </summary>
    string LastName(string name)
    {
        int space = name.IndexOf(" ");
        int length = name.Length;
        int tailLength = length - space;
        if (tailLength > 4)
            tailLength = 4;
        int count = Mathf.Min(tailLength + 1, length - (space + 1));
        string lastName = name.Substring(space + 1, count);
        Debug.Log(lastName);
        return lastName;
    }
    IEnumerator CreateDeathCloud()
    {
       yield return new WaitForSeconds(0);
       
    }
}
