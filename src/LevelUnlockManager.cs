using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Levels open in stages: stage i opens level[i] levels in total from dates[i] on
/// (yyyy-MM-dd). isDateReached tells whether finalLevelsDate (yyyy-MM-dd), when the final levels
/// come, has been reached; the final-levels popup then shows.
/// </summary>
public class LevelUnlockManager : MonoBehaviour
{
    public static LevelUnlockManager instance;
    public int[] level;
    public string[] dates;
    public string finalLevelsDate;
    public GameObject finalLevelsPopup;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The last stage whose date has come, or 0 when none has.
    /// </summary>
    public int findStage()
    {
        int stage = 0;
        for (int i = 0; i < dates.Length; i++)
        {
            if (DateTime.Now >= DateTime.ParseExact(dates[i], "yyyy-MM-dd", CultureInfo.InvariantCulture))
            {
                stage = i;
            }
        }
        return stage;
    }

    public int GetTotalLevel()
    {
        return level[findStage()];
    }

    public bool isDateReached()
    {
        return !string.IsNullOrEmpty(finalLevelsDate) &&
               DateTime.Now >= DateTime.ParseExact(finalLevelsDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    public void activatePopup()
    {
        finalLevelsPopup.SetActive(true);
    }
}
