/*
 * Runs the pre-level goal popup: on enable it resets the static flags, loads the level file to
 * learn its mode, and sets that mode's picture and localized goal text. Boost intro prefabs are
 * chained first, one second each. Then the goal target and, when a rewarded video is ready, the
 * dynamite offer appear. Four seconds later, or earlier through Stop or ClosePopup, the game
 * status is switched and the popup hides itself. modeNumber and rewardButton are static, so every
 * instance shares the same values.
 */
using AMR;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreTutorial : MonoBehaviour
{
    //Set Images for each Goal
    public Image picture;
    public Sprite[] pictures;

    //Set Texts for each Goal
    public Text label;
    public string[] labels;

    public GameObject Target, Dynamite;

    /// <summary>
    /// Mode of the loaded level; 0 to 5 pick a picture. It is reset to 0 on every enable and then
    /// overwritten by the level file's last MODE line.
    /// </summary>
    public static int modeNumber;
    /// <summary>
    /// Reset to false on every enable; while it is true, ChangeGameStatus does nothing.
    /// </summary>
    public static bool rewardButton;

    int level;

    void OnEnable()
    {
        rewardButton = false;
        
        modeNumber = 0;

        // Without boosts, PreTutorialOpen checks readiness within this same OnEnable call; with
        // boosts, it checks one or two seconds later.
        AMRSDK.loadRewardedVideo();

        // StartCoroutine runs BoostControl up to its first yield at once, so with no boosts
        // PreTutorialOpen runs before LoadLevel. The picture and text are still set here, long
        // before the four-second close.
        StartCoroutine(BoostControl());

        LoadLevel();

    }

    /// <summary>
    /// Deactivating the object also stops its coroutines, so a pending PreTutorialClose never runs
    /// and the status stays at Tutorial.
    /// </summary>
    public void Stop()
    { 
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.swish[1]);

        GamePlay.Instance.GameStatus = GameState.Tutorial;
        gameObject.SetActive(false);

        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.hit);
    }

    IEnumerator BoostControl()
    {
        // With both boosts, only the aim intro starts here because it chains the extra-switch
        // intro itself. Each of the four paths ends in one PreTutorialOpen call.
        if (BoostVariables.AimBoost && BoostVariables.ExtraSwitchBallsBoost)
        {
            StartCoroutine(AimBoostActive());
        }
        else if (BoostVariables.AimBoost)
        {
            StartCoroutine(AimBoostActive());
        }
        else if (BoostVariables.ExtraSwitchBallsBoost)
        {
            StartCoroutine(ExtraSwitchBoostActive());
        }
        else
            PreTutorialOpen();

        yield return new WaitForSeconds(0f);
    }


    IEnumerator AimBoostActive()
    {
        // Loads the prefab from Resources, parents it under the object named Canvas and resets its
        // scale to 1.
        GameObject AimBoostTuto = Instantiate(Resources.Load("Prefabs/AimBoostTutorial")) as GameObject;
        AimBoostTuto.transform.parent = GameObject.Find("Canvas").transform;
        AimBoostTuto.transform.localScale = new Vector3(1, 1, 1);

        // With the extra-switch boost too, the next intro is created before this one is destroyed,
        // and PreTutorialOpen is left to that next intro.
        if (BoostVariables.ExtraSwitchBallsBoost)
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine(ExtraSwitchBoostActive());
            Destroy(AimBoostTuto);
        }
        else
        {
            yield return new WaitForSeconds(1f);
            Destroy(AimBoostTuto);
            PreTutorialOpen();
        }
    }

    IEnumerator ExtraSwitchBoostActive()
    {
        GameObject ExtraSwitchTuto = Instantiate(Resources.Load("Prefabs/ExtraSwitchTutorial")) as GameObject;
        ExtraSwitchTuto.transform.parent = GameObject.Find("Canvas").transform;
        ExtraSwitchTuto.transform.localScale = new Vector3(1, 1, 1);

        yield return new WaitForSeconds(1f);
        Destroy(ExtraSwitchTuto);
        PreTutorialOpen();
    }

    void PreTutorialOpen()
    {
        level = PlayerPrefs.GetInt("OpenLevel");
        // The level is always read from OpenLevel, even in reward-level mode. The offer needs a
        // ready rewarded video, level 2 or higher and a level outside the listed exclusions; level
        // 1 or level 15 never show it.
        if (AMRSDK.isRewardedVideoReady() && level >= 2 && level != 15 && level !=26 && level !=35 && level !=37 && level !=98)
        {
            Dynamite.SetActive(true);
        }

        Target.gameObject.SetActive(true);
        StartCoroutine(PreTutorialClose());

    }

    IEnumerator PreTutorialClose()
    {
        // After four seconds, both branches apply the same rule: Playing in reward-level mode,
        // otherwise GameTutorial unless the status is MainMenu.
        yield return new WaitForSeconds(4);

        if (!rewardButton)
            ChangeGameStatus();
        else if (PlayerPrefs.GetInt("RewadLevels") == 5)
            GamePlay.Instance.GameStatus = GameState.Playing;
        else if (GamePlay.Instance.GameStatus != GameState.MainMenu)
            GamePlay.Instance.GameStatus = GameState.GameTutorial;



        this.gameObject.SetActive(false);
    }

    //Load the scene Method
    public void LoadLevel()
    {
        // RewadLevels equal to 5 marks reward-level mode, which reads OpenLevel_reward instead. A
        // missing key reads as 0 and is mapped to level 1 below.
        if (PlayerPrefs.GetInt("RewadLevels") == 5)
            mainscript.Instance.currentLevel = PlayerPrefs.GetInt("OpenLevel_reward");
        else
            mainscript.Instance.currentLevel = PlayerPrefs.GetInt("OpenLevel");

        if (mainscript.Instance.currentLevel == 0) mainscript.Instance.currentLevel = 1;
        LoadDataFromLocal(mainscript.Instance.currentLevel);
    }

    public bool LoadDataFromLocal(int currentLevel)
    {
        // Integer division pairs the group numbers: RG_number 0 gives 0, 1 and 2 give 1, 3 and 4
        // give 2. So level 7 with RG_number 2 loads "RewardLevels_1/7".
        int rewardGroup=(PlayerPrefs.GetInt("RG_number")+1)/2;

        if (PlayerPrefs.GetInt("RewadLevels") == 5)
        {
            TextAsset txt = Resources.Load("RewardLevels_"+rewardGroup+"/" + currentLevel) as TextAsset;

            if (txt == null)
            {
                txt = Resources.Load("RewardLevels_"+ rewardGroup + "/" + currentLevel) as TextAsset;
            }

            // The file must exist at this path; otherwise txt stays null and txt.text throws
            // NullReferenceException.
            ProcessGameDataFromString(txt.text);
        }
        else
        {
            TextAsset txt = Resources.Load("Levels/" + currentLevel) as TextAsset;

            if (txt == null)
            {
                txt = Resources.Load("Levels/" + currentLevel) as TextAsset;
            }

            ProcessGameDataFromString(txt.text);
        }
        TargetIconDescription();
        // Always returns true; a load failure surfaces as an exception instead.
        return true;
    }
    /// <summary>
    /// Splitting on "\n" with empty entries removed means line indexes count only non-empty lines.
    /// Each line starting with "MODE " is parsed and the last one wins. A file without one keeps
    /// modeNumber as it was.
    /// </summary>
    private int ProcessGameDataFromString(string mapText)
    {
        // check the next lines content
        string[] lines = mapText.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string line in lines)
        {
            if (line.StartsWith("MODE "))
            {
                // Int32.Parse throws unless only an integer follows the word; Trim also removes a
                // trailing carriage return.
                modeNumber = System.Int32.Parse(line.Replace("MODE", string.Empty).Trim());
            }
        }

        // ICE MODE
        if (modeNumber == 1)
        {
            //Each row is divided with 1 space
            string[] tokens = lines[11].Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries);

            // Mode 1 checks the twelfth non-empty line (index 11). If its sixth space-separated
            // token contains "7" the mode stays 1, otherwise it becomes 4. Fewer lines or tokens
            // throw IndexOutOfRangeException.
            if (tokens[5].Contains("7"))
                modeNumber = 1;

            else
                modeNumber = 4;
        }

        // Returns the same value already stored in the static modeNumber.
        return modeNumber;
    }

    //Get Target and its Description
    void TargetIconDescription()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.swish[0]);

         // Modes 0 to 5 pick the sprite at that index; any other mode keeps the current sprite.
         switch (modeNumber)
        {
            case 0:
                picture.sprite = pictures[0];
                break;
            case 1:
                picture.sprite = pictures[1];
                break;
            case 2:
                picture.sprite = pictures[2];
                break;
            case 3:
                picture.sprite = pictures[3];
                break;
            case 4:
                picture.sprite = pictures[4];
                break;
            case 5:
                picture.sprite = pictures[5];
                break;
            default:
                break;
        }

        // labels holds blocks of six, one text per mode. The blocks start at English 0, Turkish 6,
        // French 12, Spanish 18, Japanese 24, Portuguese 30, Chinese 36, Korean 42, German 48,
        // Arabic 54, Russian 60 and Italian 66, so 72 entries are needed. French in mode 4 reads
        // labels[16]. Any other language leaves the text unchanged.
        switch (PlayerPrefs.GetString("GameLanguage"))
        {
            case "Turkish":
                label.text = labels[modeNumber+6];
                break;
            case "French":
                label.text = labels[modeNumber + 12];
                break;
            case "Spanish":
                label.text = labels[modeNumber + 18];
                break;
            case "Japanese":
                label.text = labels[modeNumber + 24];
                break;
            case "Portuguese":
                label.text = labels[modeNumber + 30];
                break;
            case "Chinese":
                label.text = labels[modeNumber + 36];
                break;
            case "Korean":
                label.text = labels[modeNumber + 42];
                break;
            case "Russian":
                label.text = labels[modeNumber + 60];
                break;
            case "Arabic":
                label.text = labels[modeNumber + 54];
                break;
            case "German":
                label.text = labels[modeNumber + 48];
                break;
            case "Italian":
                label.text = labels[modeNumber + 66];
                break;
            case "English":
                label.text = labels[modeNumber];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Does nothing while rewardButton is true. Otherwise it sets Playing in reward-level mode,
    /// else GameTutorial unless the status is MainMenu; the popup stays open.
    /// </summary>
    public void ChangeGameStatus()
    {
        if (!rewardButton)
        {
            if (PlayerPrefs.GetInt("RewadLevels") == 5)
                GamePlay.Instance.GameStatus = GameState.Playing;
            else if (GamePlay.Instance.GameStatus != GameState.MainMenu)
                GamePlay.Instance.GameStatus = GameState.GameTutorial;
        }
    }

    /// <summary>
    /// Same rule as ChangeGameStatus but ignores rewardButton; the popup stays open.
    /// </summary>
    public void ChangeGameStatusRewarded()
    {
        if (PlayerPrefs.GetInt("RewadLevels") == 5)
            GamePlay.Instance.GameStatus = GameState.Playing;
        else if (GamePlay.Instance.GameStatus != GameState.MainMenu)
            GamePlay.Instance.GameStatus = GameState.GameTutorial;
    }

    /// <summary>
    /// Applies the same rule, then hides the popup, which also cancels a pending PreTutorialClose.
    /// </summary>
    public void ClosePopup()
    {
        if (PlayerPrefs.GetInt("RewadLevels") == 5)
            GamePlay.Instance.GameStatus = GameState.Playing;
        else if (GamePlay.Instance.GameStatus != GameState.MainMenu)
            GamePlay.Instance.GameStatus = GameState.GameTutorial;
        this.gameObject.SetActive(false);
    }
}
