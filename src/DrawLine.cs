using UnityEngine;

/// <summary>
/// The aiming line; draw is true while the player aims.
/// </summary>
public class DrawLine : MonoBehaviour
{
    public static DrawLine _instance;
    public bool draw;

    void Awake()
    {
        _instance = this;
    }
}
