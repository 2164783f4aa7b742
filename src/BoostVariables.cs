public enum BoostType
{
    FiveBallsBoost = 0,
    ColorBallBoost = 1,
    FireBallBoost = 2,
    AimBoost,
    ExtraSwitchBallsBoost
}

/// <summary>
/// Boosters chosen on the map for the next level only; they are not stored.
/// </summary>
public class BoostVariables
{
    public static bool AimBoost;
    public static bool ExtraSwitchBallsBoost;

    public static void resetBoostsMap()
    {
        AimBoost = false;
        ExtraSwitchBallsBoost = false;
    }
}
