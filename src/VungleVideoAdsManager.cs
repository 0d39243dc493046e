/*
 * Grants coins for a watched reward video and allows it once per cooldown. The end of the cooldown
 * is stored in PlayerPrefsX as LastCollect. A completed video pays the reward, sets a new end time
 * and schedules UseTimeEnd to show the exclamation mark when that time passes. Clicking the button
 * either shows the time left or asks AdsManager to play a video.
 */
using System;
using UnityEngine;

public class VungleVideoAdsManager : MonoBehaviour {

    static float FreeUseTime = 240f;

    [SerializeField] //workaround for 'empty variable' warning
#pragma warning disable 649
    tk2dUIItem btn_freeCoins;
#pragma warning restore 649

    [SerializeField] //workaround for 'empty variable' warning
#pragma warning disable 649
    GameObject exclamation_mark;
#pragma warning restore 649

    /// <summary>
    /// Stored with DateTime.ToBinary and read back with FromBinary.
    /// </summary>
    DateTime LastCollect {
        get {
            long tmpDate = PlayerPrefsX.GetLong("LastCollect");
            return DateTime.FromBinary(tmpDate);
        }
        set {
            PlayerPrefsX.SetLong("LastCollect", value.ToBinary());
        }
    }

#region events functions
    void UseTimeEnd()
    {
        exclamation_mark.SetActive(true);
    }

    void AdsWatched(bool completed)
    {
        if(!completed)
            return;

        // FreeUseTime is used as minutes here, so 240 gives a four-hour cooldown.
        LastCollect = DateTime.Now.AddMinutes(FreeUseTime);
        exclamation_mark.SetActive(false);

        object value = null;
        int count = 100;
        // The config value "VideoAdsPromotion" replaces the default of 100 coins when present.
        if(ConfigManager.Instance.configDict.TryGetValue("VideoAdsPromotion", out value))
        {
            count = int.Parse(value.ToString());
        }

        HelperClass.CountOfAllCoins += count;
        UIAlertController.Show("Congratulations", "You get " + count.ToString() + " coins", "Thanks");

        CancelInvoke("UseTimeEnd");
        // The delay is the number of seconds left in the cooldown, about 14400 right after a
        // watch.
        Invoke("UseTimeEnd", (float) (LastCollect - DateTime.Now).TotalSeconds);
    }

    void OnEnable() 
    {
        AdsManager.Instance.OnVideoAdsWatched += AdsWatched;

        // While the cooldown is still running the mark is hidden; otherwise it is left as it was.
        if (DateTime.Now < LastCollect)
        {
            exclamation_mark.SetActive(false);
        }

        CancelInvoke("UseTimeEnd");
        Invoke("UseTimeEnd", (float) (LastCollect - DateTime.Now).TotalSeconds);

        btn_freeCoins.OnClick += freeCoins_OnClick;
    }

    void OnDisable() 
    {
        if(AdsManager.Instance != null)
        {
            AdsManager.Instance.OnVideoAdsWatched -= AdsWatched;
        }

        btn_freeCoins.OnClick -= freeCoins_OnClick;
        CancelInvoke("UseTimeEnd");
    }

    void freeCoins_OnClick()
    {
        TimeSpan tmpTime = LastCollect - DateTime.Now;
        if (tmpTime.TotalMilliseconds > 0) {
            // With 1 h 5 min 9 s left this shows "01:05:09 h"; days are not shown.
            string timeString = string.Format("{0:D2}:{1:D2}:{2:D2} h", tmpTime.Hours, tmpTime.Minutes, tmpTime.Seconds);
            UIAlertController.Show("Reward video", "Reward video will be available in\n" + timeString, "Thanks");
        }
        else
        {
            AdsManager.Instance.VungleShowAds();
        }
    }
#endregion
}
