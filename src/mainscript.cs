using InitScriptName;
using UnityEngine;

/// <summary>
/// State of the level being played: the catapult, the next ball, stars and target counts.
/// </summary>
public class mainscript : MonoBehaviour
{
    public static mainscript Instance;
    public static int Score;
    public static bool StopControl;
    public int currentLevel;
    public GameObject boxCatapult;
    public GameObject newBall2;
    public int stars;
    public int TargetCounter1;
    public int TotalTargets;
    public float dropDownTime;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The level starts with the booster counts stored by earlier purchases.
        InitScript.Instance.ReloadBoosts();
    }
}
