using UnityEngine;

/// <summary>
/// A place for a ball; on the catapult, Busy is the ball loaded in it.
/// </summary>
public class Grid : MonoBehaviour
{
    public GameObject Busy;
}
