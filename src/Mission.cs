/*
 * Plain data pairing a mission type with an integer amount.
 */
using UnityEngine;

public class Mission
{
    public MissionType type;
    public int amount;
    public Mission(int pAmount, MissionType missionType)
    {
        this.amount = pAmount;
        this.type = missionType;
    }
}
