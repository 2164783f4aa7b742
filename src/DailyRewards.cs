using System;
using UnityEngine;

/// <summary>
/// Opens the daily rewards popup once a day has passed since the last free spin
/// ("DailyRewardsDate").
/// </summary>
public class DailyRewards : MonoBehaviour
{
    public static DailyRewards instance;

    void Awake()
    {
        instance = this;
    }

    public void CheckRewards()
    {
        string last = PlayerPrefs.GetString("DailyRewardsDate");
        if (last == string.Empty || DateTime.Now.Subtract(DateTime.Parse(last)).TotalDays >= 1)
        {
            GameObject.Find("Canvas").transform.Find("DailyRewardsPopup").gameObject.SetActive(true);
        }
    }
}
