using System;
using InitScriptName;
using UnityEngine;

/// <summary>
/// The daily wheel. A spin stops on one of its prizes and grants it: prizeKeys[i] is "Gems" or a
/// booster's PlayerPrefs key, prizeCounts[i] how many. The free spin is once a day; after it the
/// video button (ReturnAdsButton) offers one more spin.
/// </summary>
public class DailyRewardsInterface : MonoBehaviour
{
    public GameObject ReturnAdsButton;
    public Transform wheel;
    public string[] prizeKeys;
    public int[] prizeCounts;

    public void TurnWheel(bool free)
    {
        int prize = UnityEngine.Random.Range(0, prizeKeys.Length);
        wheel.localEulerAngles = new Vector3(0, 0, -prize * 360f / prizeKeys.Length);
        if (prizeKeys[prize] == "Gems")
        {
            InitScript.Instance.AddGems(prizeCounts[prize]);
        }
        else
        {
            PlayerPrefs.SetInt(prizeKeys[prize], PlayerPrefs.GetInt(prizeKeys[prize]) + prizeCounts[prize]);
        }
        if (free)
        {
            PlayerPrefs.SetString("DailyRewardsDate", DateTime.Now.ToString());
            ReturnAdsButton.SetActive(true);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The video button (ReturnAdsButton): a ready video opens the popup's Loading overlay and
    /// plays; AdmostStart spins the wheel for reward id 4 after it.
    /// </summary>
    public void RewardedShow()
    {
        if (AMR.AMRSDK.isRewardedVideoReady())
        {
            transform.Find("Loading").gameObject.SetActive(true);
            AMR.AMRSDK.showRewardedVideo();
            PlayerPrefs.SetInt("RewardedVideoAwards", 4);
        }
    }
}
