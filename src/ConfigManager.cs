/*
 * Keeps one object alive across scenes that holds game settings and a coin award table parsed from
 * a JSON config. On Awake it loads the last saved config from persistent storage, or the bundled
 * resource when none is saved. While enabled, it also takes fresh JSON from
 * BrainCloudManager.OnConfigDownloaded, saves it and parses it again. UpdateConfig puts each data
 * entry's value into configDict, decodes Promotions as nested JSON and builds awardDict from one
 * of two award entries, which GetAward then uses to map a finishing place to coins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System.IO;
using System;

using UnityEHSP;
using System.Text;

public class ConfigManager : ISN_Singleton<ConfigManager>
{
    /// <summary>
    /// Stays null until a config parses; each successful parse replaces both collections with new
    /// ones.
    /// </summary>
    public Dictionary<string, object> configDict { get; protected set; }
    public List<Dictionary<string, object>> awardDict { get; protected set; } 

    void Awake()
    {
        configDict = null;
        awardDict = null;
        DontDestroyOnLoad(gameObject);
        // An empty string means load from disk or resources instead of saving.
        OnQuestionsRetrieveConfig(string.Empty);
    }
    void OnQuestionsRetrieveConfig(string json = "")
    {
        string filename = "config.json";
        string path = Path.Combine(Application.persistentDataPath, filename);
        if (!string.IsNullOrEmpty(json))
        {
            // Non-empty server JSON overwrites the saved file, so the next launch starts from it.
            File.WriteAllText(path, json);
        }
        else if (File.Exists(path))
        {
            json = File.ReadAllText(path, Encoding.UTF8);
        }
        else
        {
            // Resources.Load takes the name without its extension.
            json = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(filename)).text;
        }
        // Any parse error is only logged.
        try
        {
            Debug.Log("JSONConfig " + json);
            Dictionary<string, object> dic = Json.Deserialize(json) as Dictionary<string, object>;
            UpdateConfig(dic);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }

    }

    void UpdateConfig(Dictionary<string, object> dic)
    {
        dic = dic["data"] as Dictionary<string, object>;
        if (dic != null)
        {
            configDict = new Dictionary<string, object>();
            awardDict = new List<Dictionary<string, object>>();
            bool isyesterday = false;
            var dateTournament = dic["DateOfEndTournament"] as Dictionary<string, object>;
            // DateTime.Parse reads the date using the current culture.
            DateTime dateOfTournament = DateTime.Parse(dateTournament["value"].ToString());
            // When the tournament end date is today, the award table comes from
            // AwardForOldTournament instead of Award.
            isyesterday = dateOfTournament.Date.Equals(DateTime.Now.Date);
            string awardKey = isyesterday ? "AwardForOldTournament" : "Award";
            foreach (var element in dic)
            {
                if (element.Key == awardKey)
                {
                    var value = element.Value as Dictionary<string, object>;
                    var json2 = value["value"] as string;
                    // The award value is stored without outer braces, so they are added before
                    // parsing, and the result must contain an award array.
                    json2 = "{" + json2 + "}";
                    Dictionary<string, object> resultDic = Json.Deserialize(json2) as Dictionary<string, object>;
                    IEnumerable<object> items = resultDic["award"] as IEnumerable<object>;
                    foreach (var item in items)
                    {
                        var jsonItem = item as Dictionary<string, object>;
                        var outputItem = new Dictionary<string, object>();
                        outputItem.Add("placeFrom", jsonItem["placeFrom"]);
                        outputItem.Add("placeTo", jsonItem["placeTo"]);
                        outputItem.Add("coinAward", jsonItem["coinAward"]);
                        awardDict.Add(outputItem);
                    }

                }
                else if (element.Key == "Promotions")
                {
                    var value = element.Value as Dictionary<string, object>;
                    var json2 = value["value"] as string;
                    Dictionary<string, object> resultDic = Json.Deserialize(json2) as Dictionary<string, object>;
                    configDict.Add("Promotions", resultDic);
                }
                else
                {
                    // Every other entry must be an object with a value field, and only that value
                    // is stored.
                    var el = element.Value as Dictionary<string, object>;
                    configDict.Add(element.Key, el["value"]);
                }
            }
        }
        else
        {
            Debug.LogError("Dont parse dictionary");
        }
    }

    /// <summary>
    /// Returns the coins of the first band whose placeFrom to placeTo range contains the place,
    /// ends included. For example, bands 1-1:100 and 2-10:50 give 50 for place 4; a place in no
    /// band gives 0.
    /// </summary>
    public int GetAward(int playerPlace)
    {
        foreach (var item in awardDict)
        {
            if (playerPlace >= int.Parse(item["placeFrom"].ToString()) && playerPlace <= int.Parse(item["placeTo"].ToString()))
            {
                return int.Parse(item["coinAward"].ToString());
            }
        }
        return 0;
    }

    void OnEnable()
    {
        BrainCloudManager.Instance.OnConfigDownloaded += OnQuestionsRetrieveConfig;
    }

    void OnDisable()
    {
        // Unsubscribes only while BrainCloudManager still exists.
        if (!BrainCloudManager.IsDestroyed)
        {
            BrainCloudManager.Instance.OnConfigDownloaded -= OnQuestionsRetrieveConfig;
        }
    }
}
