using System;

/// <summary>
/// Saved progress of one active mission.
/// </summary>
[Serializable]
public class MissionProgress
{
    public string missionID;
    /// <summary>
    /// 0 to 100.
    /// </summary>
    public float percentComplete;
    public bool completed;

    public MissionProgress(string missionID)
    {
        this.missionID = missionID;
    }

    public Mission GetMission()
    {
        return Mission.GetMissionWithID(missionID);
    }

    public bool HasCompleted()
    {
        return completed;
    }
}
