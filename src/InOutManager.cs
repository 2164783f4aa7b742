using System.Collections;
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Presents rewards: the gem counter after a video, a bought booster, a life taken from a friend
/// and the reward-game pack.
/// </summary>
public class InOutManager : MonoBehaviour
{
    public static InOutManager instance;
    public Text gemsText;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the gems already stored in PlayerPrefs.
    /// </summary>
    public void startAnimation(int gems, int fireBalls, int colorBalls, int lives)
    {
        InitScript.Gems = PlayerPrefs.GetInt("Gems");
        ShowGems();
    }

    /// <summary>
    /// Grants the gems and shows them.
    /// </summary>
    public void startAnimationReward(int gems, int fireBalls, int colorBalls, int lives)
    {
        InitScript.Instance.AddGems(gems);
        ShowGems();
    }

    private void ShowGems()
    {
        if (gemsText != null)
        {
            gemsText.text = "" + InitScript.Gems;
        }
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.aplauds);
    }

    public IEnumerator boosterBuy(string booster)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click01);
        yield return new WaitForSeconds(0.5f);
    }

    public IEnumerator FBLife(GameObject from)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click01);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Opens the reward-game gift panel with the pack's fire and colour balls.
    /// </summary>
    public IEnumerator rewardedGameWin(int gems, int lives, int fireBalls, int colorBalls)
    {
        Transform image = GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image");
        image.parent.gameObject.SetActive(true);
        image.Find("Confetti").gameObject.SetActive(true);
        image.Find("child2").gameObject.SetActive(fireBalls > 0);
        image.Find("child2").Find("Text").GetComponent<Text>().text = "+" + fireBalls;
        image.Find("child3").gameObject.SetActive(colorBalls > 0);
        image.Find("child3").Find("Text").GetComponent<Text>().text = "+" + colorBalls;
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.aplauds);
        yield return null;
    }
}
