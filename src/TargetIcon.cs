/*
 * Picks the target icon sprite for the current game mode. In most modes the mode's enum value
 * indexes into targets. In Rounded mode it loads the current level's text asset and chooses
 * between that sprite and targets[4], based on one token in the file. targets must cover each mode
 * index used and index 4.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TargetIcon : MonoBehaviour
{
    public Sprite[] targets;

    public TargetIcon()
    {
    }

    private void Start()
    {
        if (LevelData.mode == ModeGame.Rounded)
        {
            this.LoadLevel();
        }
        else
        {
            base.GetComponent<Image>().sprite = this.targets[(int)LevelData.mode];
        }
    }

    public void LoadLevel()
    {
        // A "RewadLevels" value of 5 selects the reward level key. Otherwise the normal open level
        // is used.
        if (PlayerPrefs.GetInt("RewadLevels") == 5)
        {
            mainscript.Instance.currentLevel = PlayerPrefs.GetInt("OpenLevel_reward");
        }
        else
        {
            mainscript.Instance.currentLevel = PlayerPrefs.GetInt("OpenLevel");
        }
        // An unset key reads as 0, so the level falls back to 1.
        if (mainscript.Instance.currentLevel == 0)
        {
            mainscript.Instance.currentLevel = 1;
        }
        this.LoadDataFromLocal(mainscript.Instance.currentLevel);
    }

    public void LoadDataFromLocal(int currentLevel)
    {
        // Integer division pairs the group numbers: RG_number 1 or 2 gives group 1, and 3 or 4
        // gives group 2. For example, RG_number 3 with level 7 loads "RewardLevels_2/7".
        int rewardGroup = (PlayerPrefs.GetInt("RG_number") + 1) / 2;
        if (PlayerPrefs.GetInt("RewadLevels") == 5)
        {
            TextAsset textAsset = Resources.Load("RewardLevels_" + rewardGroup + "/" + currentLevel) as TextAsset;
            if (textAsset == null)
            {
                textAsset = (Resources.Load("RewardLevels_" + rewardGroup + "/" + currentLevel) as TextAsset);
            }
            this.ProcessGameDataFromString(textAsset.text);
        }
        else
        {
            TextAsset levelAsset = Resources.Load("Levels/" + currentLevel.ToString()) as TextAsset;
            if (levelAsset == null)
            {
                levelAsset = (Resources.Load("Levels/" + currentLevel.ToString()) as TextAsset);
            }
            this.ProcessGameDataFromString(levelAsset.text);
        }
    }

    private void ProcessGameDataFromString(string mapText)
    {
        // Empty entries are dropped, so blank lines do not count toward the line index below.
        string[] lines = mapText.Split(new string[]
        {
            "\n"
        }, StringSplitOptions.RemoveEmptyEntries);
        if (LevelData.mode == ModeGame.Rounded)
        {
            // The 12th non-empty line is split on spaces, and its sixth token decides the icon.
            string[] tokens = lines[11].Split(new string[]
            {
                " "
            }, StringSplitOptions.RemoveEmptyEntries);
            // The test is a substring match, so any token containing the character 7 selects the
            // mode's sprite. Everything else gets targets[4].
            if (tokens[5].Contains("7"))
            {
                base.GetComponent<Image>().sprite = this.targets[(int)LevelData.mode];
            }
            else
            {
                base.GetComponent<Image>().sprite = this.targets[4];
            }
        }
    }
}
