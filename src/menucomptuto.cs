/*
 * Sets up the level-complete menu on enable: it hides the offline leaderboard object for a
 * logged-in Facebook user and shows either the Lifes or the LifesUnlimited object. Each frame it
 * copies the canvas unlimited-lives timer text, and its public methods show or hide the
 * rewarded-video button according to whether an ad is ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menucomptuto : MonoBehaviour
{
    public Text UnlimitedTimer;
    public GameObject rewardedVideo;

    void Start()
    {

    }

    void OnEnable()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Leadboardoffline").gameObject.SetActive(false);
        }

        // Only the values 0 and 1 are handled; any other value leaves both objects as they were.
        switch (InitScriptName.InitScript.Instance.LifesUnlimited)
        {
            case 0:
                GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Lifes").gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("LifesUnlimited").gameObject.SetActive(false);
                break;
            case 1:
                GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Lifes").gameObject.SetActive(false);
                GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("LifesUnlimited").gameObject.SetActive(true);
                break;
        }
    }

    void Update()
    {
        if (InitScriptName.InitScript.Instance.LifesUnlimited == 1)
        {
            // Copies the text each frame from the timer label under the canvas-level
            // LifesUnlimited object.
            UnlimitedTimer.text = GameObject.Find("Canvas").transform.Find("LifesUnlimited").transform.Find("Image").transform.Find("LifesTimerUnlimited").GetComponent<UnityEngine.UI.Text>().text;
        }
    }

    public void RewardedObjectControl()
    {
        if (AMR.AMRSDK.isRewardedVideoReady())
        {
            rewardedVideo.SetActive(true);
        }
        else if (rewardedVideo.activeSelf == true)
        {
            rewardedVideo.SetActive(false);
        }
    }

    /// <summary>
    /// The button ends hidden whether or not an ad was ready; RewardedVideoAwards is set to 6 only
    /// when the show call was made.
    /// </summary>
    public void RewardedShow()
    {
        if (AMR.AMRSDK.isRewardedVideoReady())
        {
            rewardedVideo.SetActive(false);
            AMR.AMRSDK.showRewardedVideo();
            PlayerPrefs.SetInt("RewardedVideoAwards", 6);
        }

        if (rewardedVideo.activeSelf == true)
        {
            rewardedVideo.SetActive(false);
        }

        
    }
}
