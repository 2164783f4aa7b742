/*
 * Sets up the game-over booster menu on enable by unlocking boosters from the last opened level
 * and choosing between the Lifes and LifesUnlimited objects. Each frame, while the game scene is
 * active, it copies the unlimited-lives timer text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menugameoverselectbooster : MonoBehaviour
{
    public GameObject[] boosts;
    public GameObject[] locksBoosts;
    public Text UnlimitedTimer;

    void OnEnable()
    {
        // Level 7 unlocks index 1 and level 17 unlocks index 2; index 0 is never touched, and
        // nothing here locks a booster again.
        if (PlayerPrefs.GetInt("lastOpenedLevel") >= 7)
        {
            locksBoosts[1].SetActive(false);
            boosts[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("lastOpenedLevel") >= 17)
        {
            locksBoosts[2].SetActive(false);
            boosts[2].SetActive(true);
        }

        // Only the values 0 and 1 are handled; any other value leaves both objects unchanged.
        switch (InitScriptName.InitScript.Instance.LifesUnlimited)
        {
            case 0:
                GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("Lifes").gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("LifesUnlimited").gameObject.SetActive(false);
                break;
            case 1:
                GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("Lifes").gameObject.SetActive(false);
                GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("LifesUnlimited").gameObject.SetActive(true);
                break;
        }
    }

    void Update()
    {
        // Outside the scene named game, the timer text is left as it is.
        if (SceneManager.GetActiveScene().name == "game")
        {
            if (InitScriptName.InitScript.Instance.LifesUnlimited == 1)
            {
                UnlimitedTimer.text = GameObject.Find("Canvas").transform.Find("LifesUnlimited").transform.Find("Image").transform.Find("LifesTimerUnlimited").GetComponent<UnityEngine.UI.Text>().text;
            }
        }
    }
}
