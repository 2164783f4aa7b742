using UnityEngine;

/// <summary>
/// A ball; a colour or fire booster turns it into a rainbow or fire ball.
/// </summary>
public class ball : MonoBehaviour
{
    public bool fireBall;

    public void SetBoost(BoostType boostType)
    {
        gameObject.tag = "Ball";
        if (boostType == BoostType.ColorBallBoost)
        {
            Instantiate(Resources.Load("Prefabs/Rainbow"), transform);
        }
        else if (boostType == BoostType.FireBallBoost)
        {
            Instantiate(Resources.Load("Prefabs/Fireball"), transform);
            fireBall = true;
        }
    }
}
