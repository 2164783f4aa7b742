/*
 * Tracks a running count per mission type and checks it against the level's requested goals.
 * InitScore must run first: it clears any old counts and creates one zero-count entry per type in
 * the given list. AddScore then adds to the matching entry, and IsWin compares each entry with
 * LevelData.requestMissions. Each constructor call replaces the static Instance.
 */
using System.Collections.Generic;

public class MissionManager
{
    public static MissionManager Instance;

    public List<Mission> missionScores = new List<Mission>();

    public MissionManager()
    {
        Instance = this;
    }

    public void InitScore(List<Mission> missions)
    {
        this.missionScores.Clear();
        for (int i = 0; i < missions.Count; i++)
        {
            this.missionScores.Add(new Mission(0, missions[i].type));
        }
    }

    public void AddScore(int amount, MissionType missionType)
    {
        // A type with no entry is ignored; if a type appears twice, Find updates only the first
        // entry.
        Mission mission = this.missionScores.Find((Mission entry) => entry.type == missionType);
        if (mission != null)
        {
            mission.amount += amount;
        }
    }

    public Mission GetMission(MissionType missionType)
    {
        return this.missionScores.Find((Mission entry) => entry.type == missionType);
    }

    public bool IsWin()
    {
        // Returns true only if every requested goal is reached. For example, a goal of 10 passes
        // with 10 counted and fails with 9. An empty request list counts as a win.
        foreach (Mission mission in LevelData.requestMissions)
        {
            if (this.GetMission(mission.type).amount < mission.amount)
            {
                return false;
            }
        }
        return true;
    }
}
