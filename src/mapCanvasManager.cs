/*
 * Drives the level map's canvas from values kept in PlayerPrefs. On Start it reads the last opened
 * level and shows or hides the campaign, cross-promotion and daily-rewards objects by level
 * thresholds. At a fixed set of milestone levels it also moves RG_number to an odd value and
 * clears RewardGameWarning. Each frame, Update shows the RewardGame object while RG_number is odd
 * and hides it while it is even. Start arms oneTime before the first Update, which lets Update
 * rewrite RG_number from the milestone table once, on the first frame RewardGame is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Expects the scene to hold an active GameObject named Canvas with direct children
/// CrossPromoButton, DailyRewardsMap, RewardGame and RewardGameTutorial, because every lookup below
/// uses the result of Transform.Find without a null check.
/// </summary>
public class mapCanvasManager : MonoBehaviour
{
    /// <summary>
    /// Copy of the lastOpenedLevel key, which reads as 0 when the key was never saved;
    /// CampaignButtonOpen and the level thresholds in Start read this field, while both switch
    /// tables read the key directly.
    /// </summary>
    int level;
    /// <summary>
    /// Set at the end of Start and cleared by Update after its single pass over the RG_number
    /// table, so that pass happens at most once each time this component starts.
    /// </summary>
    bool oneTime;
    /// <summary>
    /// Shown only while level lies inside one of the windows in CampaignButtonOpen and hidden
    /// otherwise; it has to be assigned, since CampaignButtonOpen dereferences it on every Start.
    /// </summary>
    public GameObject CampaignButton;


    /// <summary>
    /// The order of steps matters: level is read before CampaignButtonOpen uses it, the FirstPlay
    /// block and the milestone chain then adjust RG_number, and the level-gated objects are set
    /// last.
    /// </summary>
    private void Start()
    {
        level = PlayerPrefs.GetInt("lastOpenedLevel");
        // Must come after level is assigned; called earlier it would test the field's default of 0
        // and always hide the button.
        CampaignButtonOpen();
        Debug.Log("FP" + PlayerPrefs.GetInt("FirstPlay"));
        // Runs only when the stored FirstPlay value is exactly 5, and a missing key reads as 0 and
        // skips it; the block ends by storing 6, so later Starts skip it unless something else
        // writes 5 again.
        if (PlayerPrefs.GetInt("FirstPlay") == 5)
        {
            // Maps milestone levels to an odd RG_number and clears RewardGameWarning: 40 and 100
            // give 1, 140, 170 and 200 give 3, and then each run of three levels 50 apart takes
            // the next odd value, from 250–350 giving 5 up to 1300–1400 giving 19. A level that is
            // not listed, such as 120, matches no case and leaves both keys unchanged. For
            // example, lastOpenedLevel 650 stores RG_number 9.
            switch (PlayerPrefs.GetInt("lastOpenedLevel"))
            {
                case 40:
                    PlayerPrefs.SetInt("RG_number", 1);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 100:
                    PlayerPrefs.SetInt("RG_number", 1);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 140:
                    PlayerPrefs.SetInt("RG_number", 3);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 170:
                    PlayerPrefs.SetInt("RG_number", 3);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 200:
                    PlayerPrefs.SetInt("RG_number", 3);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 250:
                    PlayerPrefs.SetInt("RG_number", 5);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 300:
                    PlayerPrefs.SetInt("RG_number", 5);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 350:
                    PlayerPrefs.SetInt("RG_number", 5);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 400:
                    PlayerPrefs.SetInt("RG_number", 7);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 450:
                    PlayerPrefs.SetInt("RG_number", 7);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 500:
                    PlayerPrefs.SetInt("RG_number", 7);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 550:
                    PlayerPrefs.SetInt("RG_number", 9);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 600:
                    PlayerPrefs.SetInt("RG_number", 9);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 650:
                    PlayerPrefs.SetInt("RG_number", 9);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 700:
                    PlayerPrefs.SetInt("RG_number", 11);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 750:
                    PlayerPrefs.SetInt("RG_number", 11);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 800:
                    PlayerPrefs.SetInt("RG_number", 11);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 850:
                    PlayerPrefs.SetInt("RG_number", 13);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 900:
                    PlayerPrefs.SetInt("RG_number", 13);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 950:
                    PlayerPrefs.SetInt("RG_number", 13);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1000:
                    PlayerPrefs.SetInt("RG_number", 15);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1050:
                    PlayerPrefs.SetInt("RG_number", 15);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1100:
                    PlayerPrefs.SetInt("RG_number", 15);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1150:
                    PlayerPrefs.SetInt("RG_number", 17);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1200:
                    PlayerPrefs.SetInt("RG_number", 17);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1250:
                    PlayerPrefs.SetInt("RG_number", 17);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1300:
                    PlayerPrefs.SetInt("RG_number", 19);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1350:
                    PlayerPrefs.SetInt("RG_number", 19);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1400:
                    PlayerPrefs.SetInt("RG_number", 19);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                // From 1450 on, the milestones come in pairs 50 apart, and each pair takes the
                // next odd value, from 1450 and 1500 giving 21 up to 1950 and 2000 giving 31.
                case 1450:
                    PlayerPrefs.SetInt("RG_number", 21);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1500:
                    PlayerPrefs.SetInt("RG_number", 21);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1550:
                    PlayerPrefs.SetInt("RG_number", 23);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1600:
                    PlayerPrefs.SetInt("RG_number", 23);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1650:
                    PlayerPrefs.SetInt("RG_number", 25);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1700:
                    PlayerPrefs.SetInt("RG_number", 25);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1750:
                    PlayerPrefs.SetInt("RG_number", 27);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1800:
                    PlayerPrefs.SetInt("RG_number", 27);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1850:
                    PlayerPrefs.SetInt("RG_number", 29);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1900:
                    PlayerPrefs.SetInt("RG_number", 29);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 1950:
                    PlayerPrefs.SetInt("RG_number", 31);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
                case 2000:
                    PlayerPrefs.SetInt("RG_number", 31);
                    PlayerPrefs.SetInt("RewardGameWarning", 0);
                    break;
            }
            // Stored whether or not a case matched, so a FirstPlay of 5 is used up even at a level
            // outside the table.
            PlayerPrefs.SetInt("FirstPlay", 6);
        }
        // Nothing earlier in Start writes lastOpenedLevel, so this gets the same value as the
        // first read.
        level = PlayerPrefs.GetInt("lastOpenedLevel");
        // Lets Update apply the milestone table once, on the first frame RewardGame is active.
        oneTime = true;
        
        // Raises RG_number from an even value to the next odd one. It does so only when the level
        // is in the milestone group for that odd value and the stored number is exactly one below
        // it; the groups are the same as in the switch above. For example, level 170 with
        // RG_number 2 becomes 3 and clears RewardGameWarning, while level 170 with RG_number 0 or
        // 4 is left alone. The groups share no level, so at most one branch can match.
        if ((level == 40 && PlayerPrefs.GetInt("RG_number") == 0) || (level == 100 && PlayerPrefs.GetInt("RG_number") == 0))
        {
            PlayerPrefs.SetInt("RG_number", 1);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 140 && PlayerPrefs.GetInt("RG_number") == 2) || (level == 170 && PlayerPrefs.GetInt("RG_number") == 2) || (level == 200 && PlayerPrefs.GetInt("RG_number") == 2))
        {
            PlayerPrefs.SetInt("RG_number", 3);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 250 && PlayerPrefs.GetInt("RG_number") == 4) || (level == 300 && PlayerPrefs.GetInt("RG_number") == 4) || (level == 350 && PlayerPrefs.GetInt("RG_number") == 4))
        {
            PlayerPrefs.SetInt("RG_number", 5);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 400 && PlayerPrefs.GetInt("RG_number") == 6) || (level == 450 && PlayerPrefs.GetInt("RG_number") == 6) || (level == 500 && PlayerPrefs.GetInt("RG_number") == 6))
        {
            PlayerPrefs.SetInt("RG_number", 7);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 550 && PlayerPrefs.GetInt("RG_number") == 8) || (level == 600 && PlayerPrefs.GetInt("RG_number") == 8) || (level == 650 && PlayerPrefs.GetInt("RG_number") == 8))
        {
            PlayerPrefs.SetInt("RG_number", 9);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 700 && PlayerPrefs.GetInt("RG_number") == 10) || (level == 750 && PlayerPrefs.GetInt("RG_number") == 10) || (level == 800 && PlayerPrefs.GetInt("RG_number") == 10))
        {
            PlayerPrefs.SetInt("RG_number", 11);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 850 && PlayerPrefs.GetInt("RG_number") == 12) || (level == 900 && PlayerPrefs.GetInt("RG_number") == 12) || (level == 950 && PlayerPrefs.GetInt("RG_number") == 12))
        {
            PlayerPrefs.SetInt("RG_number", 13);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1000 && PlayerPrefs.GetInt("RG_number") == 14) || (level == 1050 && PlayerPrefs.GetInt("RG_number") == 14) || (level == 1100 && PlayerPrefs.GetInt("RG_number") == 14))
        {
            PlayerPrefs.SetInt("RG_number", 15);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1150 && PlayerPrefs.GetInt("RG_number") == 16) || (level == 1200 && PlayerPrefs.GetInt("RG_number") == 16) || (level == 1250 && PlayerPrefs.GetInt("RG_number") == 16))
        {
            PlayerPrefs.SetInt("RG_number", 17);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1300 && PlayerPrefs.GetInt("RG_number") == 18) || (level == 1350 && PlayerPrefs.GetInt("RG_number") == 18) || (level == 1400 && PlayerPrefs.GetInt("RG_number") == 18))
        {
            PlayerPrefs.SetInt("RG_number", 19);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1450 && PlayerPrefs.GetInt("RG_number") == 20) || (level == 1500 && PlayerPrefs.GetInt("RG_number") == 20))
        {
            // From 1450 on, each group has two levels instead of three, matching the paired cases
            // of the switch.
            PlayerPrefs.SetInt("RG_number", 21);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1550 && PlayerPrefs.GetInt("RG_number") == 22) || (level == 1600 && PlayerPrefs.GetInt("RG_number") == 22))
        {
            PlayerPrefs.SetInt("RG_number", 23);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1650 && PlayerPrefs.GetInt("RG_number") == 24) || (level == 1700 && PlayerPrefs.GetInt("RG_number") == 24))
        {
            PlayerPrefs.SetInt("RG_number", 25);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1750 && PlayerPrefs.GetInt("RG_number") == 26) || (level == 1800 && PlayerPrefs.GetInt("RG_number") == 26))
        {
            PlayerPrefs.SetInt("RG_number", 27);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1850 && PlayerPrefs.GetInt("RG_number") == 28) || (level == 1900 && PlayerPrefs.GetInt("RG_number") == 28))
        {
            PlayerPrefs.SetInt("RG_number", 29);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }
        else if ((level == 1950 && PlayerPrefs.GetInt("RG_number") == 30) || (level == 2000 && PlayerPrefs.GetInt("RG_number") == 30))
        {
            PlayerPrefs.SetInt("RG_number", 31);
            PlayerPrefs.SetInt("RewardGameWarning", 0);
        }


        // CrossPromoButton is visible from level 30 up and hidden below it; each side checks
        // activeSelf first, so SetActive is called only when the state would change.
        if (level >= 30)
        {
            if (!GameObject.Find("Canvas").transform.Find("CrossPromoButton").gameObject.activeSelf)
                GameObject.Find("Canvas").transform.Find("CrossPromoButton").gameObject.SetActive(true);
        }
        else
        {
            if (GameObject.Find("Canvas").transform.Find("CrossPromoButton").gameObject.activeSelf)
                GameObject.Find("Canvas").transform.Find("CrossPromoButton").gameObject.SetActive(false);
        }

        // From level 14 up, DailyRewards.instance.CheckRewards runs on every Start before
        // DailyRewardsMap is shown; below 14 the check is skipped and the object is hidden. The
        // DailyRewards instance must already exist when this runs, or the call throws.
        if (level >= 14)
        {
            DailyRewards.instance.CheckRewards();
            if(!GameObject.Find("Canvas").transform.Find("DailyRewardsMap").gameObject.activeSelf)
                GameObject.Find("Canvas").transform.Find("DailyRewardsMap").gameObject.SetActive(true);
        }
        else
        {
            if(GameObject.Find("Canvas").transform.Find("DailyRewardsMap").gameObject.activeSelf)
                GameObject.Find("Canvas").transform.Find("DailyRewardsMap").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows CampaignButton when level falls inside one of sixteen inclusive windows and hides it
    /// otherwise. The windows do not overlap, so exactly one SetActive call runs. For example,
    /// level 95 lies in 90–100 and shows the button, while level 101 or 166 hides it.
    /// </summary>
    void CampaignButtonOpen()
    {
        if (level >= 12 && level <= 15)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 90 && level <= 100)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 160 && level <= 165)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 300 && level <= 310)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 410 && level <= 420)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 570 && level <= 580)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 710 && level <= 720)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 920 && level <= 930)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 1150 && level <= 1160)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 1410 && level <= 1420)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 1710 && level <= 1720)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 2010 && level <= 2020)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 2310 && level <= 2320)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 2610 && level <= 2620)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 2910 && level <= 2920)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else if (level >= 3210 && level <= 3220)
        {
            CampaignButton.gameObject.SetActive(true);
        }
        else
        {
            // Reached below 12, in every gap between windows and above 3220, including the level
            // of 0 read when lastOpenedLevel was never saved.
            CampaignButton.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Writes only the shared RestLifeTimer4 value on InitScript and changes no state of this
    /// component.
    /// </summary>
    void restTimer()
    {
        // 129600 seconds are 36 hours.
        InitScriptName.InitScript.RestLifeTimer4 = 129600;
    }

    /// <summary>
    /// Runs every frame: it first matches RewardGame's visibility to the parity of RG_number, then,
    /// on the first frame RewardGame is active after Start, rewrites RG_number from the milestone
    /// table.
    /// </summary>
    void Update()
    {
        // An odd RG_number shows RewardGame, and because C# % keeps the sign, a negative odd value
        // counts as odd too; an even value, including the 0 that a missing key reads as, hides it.
        if (PlayerPrefs.GetInt("RG_number") % 2 != 0)
        {
            // RewardGame is not activated while RewardGameTutorial is active, so the tutorial
            // holds it back until it closes; once RewardGame is active this branch does nothing.
            if (!GameObject.Find("Canvas").transform.Find("RewardGame").gameObject.activeSelf
                && !GameObject.Find("Canvas").transform.Find("RewardGameTutorial").gameObject.activeSelf)
                GameObject.Find("Canvas").transform.Find("RewardGame").gameObject.SetActive(true);
 
        }
        else if (GameObject.Find("Canvas").transform.Find("RewardGame").gameObject.activeSelf)
            GameObject.Find("Canvas").transform.Find("RewardGame").gameObject.SetActive(false);
        


        // SetActive changes activeSelf at once, so this can fire in the same frame RewardGame was
        // activated above.
        if (GameObject.Find("Canvas").transform.Find("RewardGame").gameObject.activeSelf && oneTime)
        {
            // Holds the same level-to-value mapping as the switch in Start but leaves
            // RewardGameWarning untouched. At a listed level it overwrites any stored RG_number
            // with the mapped odd value, so at level 300 a stored 7 becomes 5; at a level that is
            // not listed nothing changes.
            switch (PlayerPrefs.GetInt("lastOpenedLevel"))
            {
                case 40:
                    PlayerPrefs.SetInt("RG_number", 1);
                    break;
                case 100:
                    PlayerPrefs.SetInt("RG_number", 1);
                    break;
                case 140:
                    PlayerPrefs.SetInt("RG_number", 3);
                    break;
                case 170:
                    PlayerPrefs.SetInt("RG_number", 3);
                    break;
                case 200:
                    PlayerPrefs.SetInt("RG_number", 3);
                    break;
                case 250:
                    PlayerPrefs.SetInt("RG_number", 5);
                    break;
                case 300:
                    PlayerPrefs.SetInt("RG_number", 5);
                    break;
                case 350:
                    PlayerPrefs.SetInt("RG_number", 5);
                    break;
                case 400:
                    PlayerPrefs.SetInt("RG_number", 7);
                    break;
                case 450:
                    PlayerPrefs.SetInt("RG_number", 7);
                    break;
                case 500:
                    PlayerPrefs.SetInt("RG_number", 7);
                    break;
                case 550:
                    PlayerPrefs.SetInt("RG_number", 9);
                    break;
                case 600:
                    PlayerPrefs.SetInt("RG_number", 9);
                    break;
                case 650:
                    PlayerPrefs.SetInt("RG_number", 9);
                    break;
                case 700:
                    PlayerPrefs.SetInt("RG_number", 11);
                    break;
                case 750:
                    PlayerPrefs.SetInt("RG_number", 11);
                    break;
                case 800:
                    PlayerPrefs.SetInt("RG_number", 11);
                    break;
                case 850:
                    PlayerPrefs.SetInt("RG_number", 13);
                    break;
                case 900:
                    PlayerPrefs.SetInt("RG_number", 13);
                    break;
                case 950:
                    PlayerPrefs.SetInt("RG_number", 13);
                    break;
                case 1000:
                    PlayerPrefs.SetInt("RG_number", 15);
                    break;
                case 1050:
                    PlayerPrefs.SetInt("RG_number", 15);
                    break;
                case 1100:
                    PlayerPrefs.SetInt("RG_number", 15);
                    break;
                case 1150:
                    PlayerPrefs.SetInt("RG_number", 17);
                    break;
                case 1200:
                    PlayerPrefs.SetInt("RG_number", 17);
                    break;
                case 1250:
                    PlayerPrefs.SetInt("RG_number", 17);
                    break;
                case 1300:
                    PlayerPrefs.SetInt("RG_number", 19);
                    break;
                case 1350:
                    PlayerPrefs.SetInt("RG_number", 19);
                    break;
                case 1400:
                    PlayerPrefs.SetInt("RG_number", 19);
                    break;
                case 1450:
                    PlayerPrefs.SetInt("RG_number", 21);
                    break;
                case 1500:
                    PlayerPrefs.SetInt("RG_number", 21);
                    break;
                case 1550:
                    PlayerPrefs.SetInt("RG_number", 23);
                    break;
                case 1600:
                    PlayerPrefs.SetInt("RG_number", 23);
                    break;
                case 1650:
                    PlayerPrefs.SetInt("RG_number", 25);
                    break;
                case 1700:
                    PlayerPrefs.SetInt("RG_number", 25);
                    break;
                case 1750:
                    PlayerPrefs.SetInt("RG_number", 27);
                    break;
                case 1800:
                    PlayerPrefs.SetInt("RG_number", 27);
                    break;
                case 1850:
                    PlayerPrefs.SetInt("RG_number", 29);
                    break;
                case 1900:
                    PlayerPrefs.SetInt("RG_number", 29);
                    break;
                case 1950:
                    PlayerPrefs.SetInt("RG_number", 31);
                    break;
                case 2000:
                    PlayerPrefs.SetInt("RG_number", 31);
                    break;
            }
            // Cleared even when no case matched, so the table is not tried again on later frames.
            oneTime = false;
        }

    }
}
