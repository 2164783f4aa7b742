using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Levels open in stages: stage i opens level[i] levels in total from dates[i] on
/// (yyyy-MM-dd). The final-levels popup shows once the last stage's date is reached.
/// </summary>
public class LevelUnlockManager : MonoBehaviour
{
    public static LevelUnlockManager instance;
    public int[] level;
    public string[] dates;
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
        return findStage() == level.Length - 1 &&
               DateTime.Now >= DateTime.ParseExact(dates[dates.Length - 1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    public void activatePopup()
    {
        finalLevelsPopup.SetActive(true);
    }
}
