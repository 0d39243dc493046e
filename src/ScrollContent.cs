/*
 * Shows the daily leaderboard in a fixed set of row objects. On enable it checks connectivity.
 * Offline, it opens a retry/exit dialog, and Retry keeps reopening that dialog until the network
 * returns. Online, it attaches TryShowScore to the manager's download event and starts the
 * download. TryShowScore detaches itself, numbers the entries, finds the local player by Facebook
 * id, may grant an award for yesterday's place, and fills rows with a window around the player.
 * OnDisable detaches the handler in case no result arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScrollContent : MonoBehaviour
{

    /// <summary>
    /// When set, yesterday's board is requested and award prefabs may be spawned for the player's
    /// place.
    /// </summary>
    public bool yesterdayScoresContent;
    /// <summary>
    /// Row views are filled in order. Rows past the entry count are hidden, and the mid-board
    /// window can use up to seven of them.
    /// </summary>
    public List<LeaderboardPlayer> player;
    /// <summary>
    /// Counts Start calls across all ScrollContent objects; only the first call sets myInstance.
    /// </summary>
    private static int instances = 0;
    [SerializeField]
    private tk2dTextMesh myPlace;
    [SerializeField]
    private tk2dTextMesh countOfAllPlaces;
    [SerializeField]
    private tk2dTextMesh prizeSize;
    /// <summary>
    /// Switched on whenever a download starts; TryShowScore switches it off once a result arrives.
    /// </summary>
    public GameObject inactiveCollider;

    [SerializeField]
    private GameObject bronzeAward, silverAward, goldAward;


    private static ScrollContent myInstance = null;

    /// <summary>
    /// Returns the instance set by the first Start. If none is cached yet, it searches the scene
    /// for one.
    /// </summary>
    public static ScrollContent Instance {
        get {
            if (myInstance == null) {
                myInstance = FindObjectOfType(typeof(ScrollContent)) as ScrollContent;
            }
            return myInstance;
        }
    }


    void OnEnable()
    {
        // When offline, no download starts; onDialogClose decides between retrying and leaving.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIAlertController.Dialog(
                LanguageManager.Instance.StringForCurrentLanguage("Internet problem"),
                LanguageManager.Instance.StringForCurrentLanguage("Please check your internet connection"),
                LanguageManager.Instance.StringForCurrentLanguage("Retry"),
                LanguageManager.Instance.StringForCurrentLanguage("Exit"),
                onDialogClose);
        }
        else { 
			Debug.Log ("ShowScore");
			showScores();
			inactiveCollider.SetActive (true);
		}
    }

    void OnDisable()
    {
        // Detaching keeps a late result from reaching a disabled panel. Any exception while
        // reaching the manager is only logged.
        try
        {
            BrainCloudManager.Instance.LeaderboardDownloaded -= TryShowScore;
        }
        catch (System.Exception ex)
        {
            Debug.Log("BrainCloudManager.Instance.LeaderboardDownloaded -= TryShowScore not worked." + ex.Message);
        }
    }



    // Use this for initialization
    void Start()
    {
        instances += 1;
        // Later copies log a warning and leave myInstance pointing at the first one.
        if (instances > 1)
        {
            Debug.Log("Warning: There are more than one Player Manager at the level");
        }
        else
        {
            myInstance = this;
        }
    }

    public void showScores()
    {
        // The handler is attached before the download coroutine starts, and TryShowScore detaches
        // it on its first call, so each showScores handles one result.
        BrainCloudManager.Instance.LeaderboardDownloaded += TryShowScore;
        StartCoroutine(BrainCloudManager.Instance.DownloadLeaderboard("DailyScores", yesterdayScoresContent));
        // The large spinner stays up until TryShowScore stops it.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

    public void TryShowScore(string json)
    {
        // Detaching first means one showScores call handles only one result, even if the event
        // fires again.
        BrainCloudManager.Instance.LeaderboardDownloaded -= TryShowScore;
        List<Dictionary<string, object>> listOfScores = BrainCloudManager.Instance.JsonToListOfDictionary(json);
        // A null or empty list skips all row and award work, but the cleanup at the end still
        // runs.
        if (listOfScores != null)
        {
            int count = listOfScores.Count;
            if (count != 0)
            {
                if (countOfAllPlaces != null)
                {
                    countOfAllPlaces.text = count.ToString();
                }

                // Rows past the entry count are hidden. For example, 4 entries with 6 rows hides
                // rows 4 and 5.
                if (count < player.Count)
                {
                    for (int i = count; i < player.Count; i++)
                    {
                        player[i].gameObject.SetActive(false);
                    }
                }
                int counter = 0;
                int playerIndex = 0;
                List<Dictionary<string, object>> tmp = new List<Dictionary<string, object>>();
                // Each entry gets a 1-based place. playerIndex takes the place of the entry whose
                // facebookid matches the local id, stays 0 if none matches, and takes the last
                // match on duplicates.
                foreach (var leadInfo in listOfScores)
                {
                    leadInfo.Add("position", counter + 1);
                    tmp.Add(leadInfo);
                    counter += 1;
                    string playerFBid = leadInfo["facebookid"].ToString();
                    if (playerFBid == FacebookManager.shared().fbID)
                    {
                        playerIndex = counter;
                    }
                }

                // Awards are handled only for yesterday's board, and only while the CollectToday
                // preference is 0, its default.
                if (yesterdayScoresContent && PlayerPrefs.GetInt("CollectToday", 0) == 0)
                {
                    // Place 0 means the player was not found, so the stored last place is left
                    // unchanged.
                    if (playerIndex != 0)
                    {
						PlayerPrefs.SetInt ("LastChallengePlace", playerIndex);
                    }

                    AwardMenu a;
                    // Places 1 to 3 get gold, silver and bronze with a sound. Any other place,
                    // including 0, gets a silent bronze only when GetAward returns more than 0.
                    switch (playerIndex)
                    {
                        case 1:
                            AudioManager.Instance.PlayUnlockPlaneSound();
                            a = Instantiate(goldAward).GetComponent<AwardMenu>();
                            a.playerPlace = playerIndex;
                            a.awardCount.text = ConfigManager.Instance.GetAward (playerIndex).ToString();
                            
                            break;
                        case 2:
                            AudioManager.Instance.PlayUnlockPlaneSound();
                            a = Instantiate(silverAward).GetComponent<AwardMenu>();
                            a.playerPlace = playerIndex;
                            a.awardCount.text = ConfigManager.Instance.GetAward(playerIndex).ToString();
                            break;
                        case 3:
                            AudioManager.Instance.PlayUnlockPlaneSound();
                            a = Instantiate(bronzeAward).GetComponent<AwardMenu>();
                            a.playerPlace = playerIndex;
                            a.awardCount.text = ConfigManager.Instance.GetAward(playerIndex).ToString();
                            break;
                        default:
                            int award = ConfigManager.Instance.GetAward(playerIndex);
                            if (award > 0) {
                                a = Instantiate(bronzeAward).GetComponent<AwardMenu>();
                                a.playerPlace = playerIndex;
                                a.awardCount.text = ConfigManager.Instance.GetAward(playerIndex).ToString();
                            }
                            break;
                    }
                }
                // An unranked player sees 0 here, with GetAward(0) shown as the prize.
                if (myPlace != null)
                {
                    myPlace.text = playerIndex.ToString();
                    prizeSize.text = ConfigManager.Instance.GetAward(playerIndex).ToString();
                }

                // counter now holds the entry count, the same value as count.
                counter = tmp.Count;
                Debug.Log("Player index " + playerIndex);
                // Example with 20 entries: places 1 to 3, or a missing player (0), show places 1
                // to 6; places 18 to 20 show places 15 to 20; every other place uses the centred
                // branch. Boards of six or fewer entries always show from the top.
                if (playerIndex < 4 || (playerIndex > counter - 3))
                {

                    if (playerIndex > 4 && counter > 6)
                    {
                        playerIndex = counter - 6;
                    }
                    else
                    {
                        playerIndex = 0;
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        // Stops at the end of the board; rows beyond it were already hidden above.
                        if (playerIndex + 1 > counter || counter == 0)
                        {
                            break;
                        }
                        player[i].position.text = tmp.ElementAt(playerIndex)["position"].ToString();
                        int lenPos = tmp.ElementAt(playerIndex)["position"].ToString().Length;
                        int lenScore = tmp.ElementAt(playerIndex)["score"].ToString().Length;
                        player[i].score.text = tmp.ElementAt(playerIndex)["score"].ToString();
                        player[i].fbID = tmp.ElementAt(playerIndex)["facebookid"].ToString();
                        // The name is cut so place, score and name fit in 30 characters. For
                        // example, place "12" and score "4500" leave 24 characters, and a cut name
                        // gets "..." appended.
                        string name = tmp.ElementAt(playerIndex)["name"].ToString().Substring(0, Mathf.Min(30 - lenPos - lenScore, tmp.ElementAt(playerIndex)["name"].ToString().Length));
                        if (name.Length < tmp.ElementAt(playerIndex)["name"].ToString().Length)
                        {
                            name += "...";
                        }
                        // The name sits right of its place by the rank's length; the shift of the
                        // last fill is taken back first.
                        player[i].name.transform.position += new Vector3(0.35f * (lenPos - 1) - player[i].nameShift, 0f, 0f);
                        player[i].nameShift = 0.35f * (lenPos - 1);
                        player[i].name.text = name;
                        player[i].gameObject.SetActive(true);
                        playerIndex++;
                    }
                }
                else
                {
                    counter = 0;
                    int tmpIndex = 0;
                    foreach (var leadInfo in tmp)
                    {
                        // Shows zero-based entries playerIndex-3 to playerIndex+3, which are
                        // places playerIndex-2 to playerIndex+4. For place 10 of 20, that is
                        // places 8 to 14 in seven rows.
                        if (!(counter >= playerIndex - 3 && counter <= playerIndex + 3))
                        {
                            counter++;
                            continue;
                        }

                        player[tmpIndex].position.text = leadInfo["position"].ToString();
                        int lenPos = leadInfo["position"].ToString().Length;
                        int lenScore = 0;
                        // counter advances in step with the foreach, so it matches leadInfo's
                        // index in tmp.
                        lenScore = tmp.ElementAt(counter)["score"].ToString().Length;
                        player[tmpIndex].score.text = tmp.ElementAt(counter)["score"].ToString();
                        player[tmpIndex].fbID = tmp.ElementAt(counter)["facebookid"].ToString();
                        string name = leadInfo["name"].ToString().Substring(0, Mathf.Min(30 - lenPos - lenScore, leadInfo["name"].ToString().Length));
                        if (name.Length < leadInfo["name"].ToString().Length)
                        {
                            name += "...";
                        }
                        // This is the same shift as above: a three-digit place puts the name 0.7
                        // units further right than a one-digit place does.
                        player[tmpIndex].name.transform.position += new Vector3(0.35f * (lenPos - 1) - player[tmpIndex].nameShift, 0f, 0f);
                        player[tmpIndex].nameShift = 0.35f * (lenPos - 1);
                        player[tmpIndex].name.text = name;
                        player[tmpIndex].gameObject.SetActive(true);
                        tmpIndex++;
                        counter++;
                    }
                }
            }
        }
        // This runs whether or not any entries arrived, so the spinner and inactiveCollider are
        // cleared once a result comes back.
        StopCoroutine("CheckInternet");
        Handheld.StopActivityIndicator();
        inactiveCollider.SetActive(false);
    }

    void onDialogClose(UIAlertController.DialogResult result)
    {
        switch (result)
        {
            // Retry reopens the same dialog while still offline, so it repeats until the network
            // is back or Exit is chosen.
            case (UIAlertController.DialogResult.YES):
                // Retry connection
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                UIAlertController.Dialog(
                LanguageManager.Instance.StringForCurrentLanguage("Internet problem"),
                LanguageManager.Instance.StringForCurrentLanguage("Please check your internet connection"),
                LanguageManager.Instance.StringForCurrentLanguage("Retry"),
                LanguageManager.Instance.StringForCurrentLanguage("Exit"),
                onDialogClose);
                }
                else
                {
                    showScores ();
					inactiveCollider.SetActive (true);
                }
                break;
            // Exit stops this panel's coroutines, including a running download, before returning
            // to the main menu.
            case (UIAlertController.DialogResult.NO):
                StopAllCoroutines();
                GUIManager.Instance.MainMenu(null, true);
                FindObjectOfType<ChallengeMenu>().HideMenu();
                break;
        }
    }
}
