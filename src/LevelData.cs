using System.Collections.Generic;

public enum ModeGame
{
    Vertical,
    Rounded,
    Animals,
    Fire,
    Bubbles,
    GiantBall
}

public enum MissionType
{
    Stars,
    Animals,
    Fire,
    Bubbles,
    GiantBall
}

/// <summary>
/// State of the level being played: its mode, the moves left and the missions it asks for.
/// </summary>
public class LevelData
{
    public static ModeGame mode;
    public static int LimitAmount;
    public static List<Mission> requestMissions = new List<Mission>();
}
