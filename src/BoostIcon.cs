using UnityEngine;

/// <summary>
/// A booster button's check mark and selection frame, and whether its booster is checked.
/// </summary>
public class BoostIcon : MonoBehaviour
{
    public GameObject checkaim;
    public GameObject selectedAim;
    public GameObject checkswitch;
    public GameObject selectedSwap;
    public bool checkColorBall;
    public bool checkFireBall;
}
