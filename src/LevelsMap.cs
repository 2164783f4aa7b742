using System;
using UnityEngine;

public class LevelReachedEventArgs : EventArgs
{
    public int Number { get; private set; }

    public LevelReachedEventArgs(int number)
    {
        Number = number;
    }
}

/// <summary>
/// The level map. A click on one of its levels raises LevelSelected with that level's number.
/// </summary>
public class LevelsMap : MonoBehaviour
{
    public static event EventHandler<LevelReachedEventArgs> LevelSelected;

    public static void OnLevelSelected(int number)
    {
        if (LevelSelected != null)
        {
            LevelSelected(null, new LevelReachedEventArgs(number));
        }
    }
}
