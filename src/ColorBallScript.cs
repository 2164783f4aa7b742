using UnityEngine;

public enum BallColor
{
    blue = 1,
    green,
    red,
    violet,
    yellow
}

/// <summary>
/// A ball's colour, kept as its tag.
/// </summary>
public class ColorBallScript : MonoBehaviour
{
    public void SetColor(BallColor color)
    {
        gameObject.tag = "" + color;
    }
}
