using System;
using System.Collections.Generic;

/// <summary>
/// Keeps three active missions, taken in Mission.AllMissions() order, and decides which of them a
/// session completes. A claimed or skipped mission is replaced by the next one in that order.
/// </summary>
[Serializable]
public class MissionManager
{
    public static int activeMissionCount = 3;

    public List<MissionProgress> activeMissions = new List<MissionProgress>();
    /// <summary>
    /// Index in Mission.AllMissions() of the next mission to hand out.
    /// </summary>
    public int nextMissionIndex;

    public MissionManager()
    {
        while (activeMissions.Count < activeMissionCount)
        {
            activeMissions.Add(NextMission());
        }
    }

    public List<MissionProgress> ActiveMissions()
    {
        return activeMissions;
    }

    /// <summary>
    /// The active mission with that identifier, or null.
    /// </summary>
    public MissionProgress GetMissionProgress(string missionID)
    {
        foreach (MissionProgress progress in activeMissions)
        {
            if (progress.missionID == missionID)
            {
                return progress;
            }
        }
        return null;
    }

    /// <summary>
    /// Updates each candidate's percentage and returns those completed now that were not completed
    /// before. A single-playthrough mission counts within the current session only; an additive
    /// one over the saved sessions and the current one.
    /// </summary>
    public List<MissionProgress> GetAndMarkCompleted(List<MissionProgress> candidates, GameSession current, List<GameSession> history)
    {
        List<MissionProgress> completedNow = new List<MissionProgress>();

        foreach (MissionProgress progress in candidates)
        {
            Mission mission = progress.GetMission();

            int count = CountInSession(mission, current);
            if (mission.type == Mission.TypeAdditive)
            {
                foreach (GameSession session in history)
                {
                    // The current session is counted once even if it was already appended.
                    if (session != current)
                    {
                        count += CountInSession(mission, session);
                    }
                }
            }

            progress.percentComplete = Math.Min(100f, 100f * count / mission.actionCount);

            if (count >= mission.actionCount && !progress.completed)
            {
                progress.completed = true;
                completedNow.Add(progress);
            }
        }

        return completedNow;
    }

    /// <summary>
    /// Pays a completed mission's coin reward and replaces it. False if it is not completed.
    /// </summary>
    public bool ClaimMission(MissionProgress progress)
    {
        if (!progress.HasCompleted())
        {
            return false;
        }

        ReplaceMission(progress);
        // Saves as well.
        GameData.Instance.UpdateWallet(progress.GetMission().coinReward, 0);
        return true;
    }

    /// <summary>
    /// Spends the mission's gem cost to skip it and replaces it. False if the wallet lacks the
    /// gems.
    /// </summary>
    public bool SkipMission(MissionProgress progress)
    {
        int gemCost = progress.GetMission().gemCostToSkip;
        if (GameData.Instance.GetWallet().gems < gemCost)
        {
            return false;
        }

        ReplaceMission(progress);
        // Saves as well.
        GameData.Instance.UpdateWallet(0, -gemCost);
        return true;
    }

    void ReplaceMission(MissionProgress progress)
    {
        int index = activeMissions.IndexOf(progress);
        if (index >= 0)
        {
            activeMissions[index] = NextMission();
        }
    }

    /// <summary>
    /// The next mission in catalogue order that is not active; after the last it starts over.
    /// </summary>
    MissionProgress NextMission()
    {
        List<Mission> all = Mission.AllMissions();
        for (int tries = 0; tries < all.Count; tries++)
        {
            Mission mission = all[nextMissionIndex % all.Count];
            nextMissionIndex = (nextMissionIndex + 1) % all.Count;

            if (GetMissionProgress(mission.identifier) == null)
            {
                return new MissionProgress(mission.identifier);
            }
        }
        return null;
    }

    static int CountInSession(Mission mission, GameSession session)
    {
        if (mission.action == Mission.MissionActionKill)
        {
            int kills;
            session.enemyKills.TryGetValue(mission.missionObject, out kills);
            return kills;
        }
        else if (mission.action == Mission.MissionActionCollect)
        {
            if (mission.missionObject == Mission.MissionObjectGems)
            {
                return session.gemsCollected;
            }
            return session.coinsCollected;
        }
        else if (mission.action == Mission.MissionActionCrossCheckpoint)
        {
            return session.checkPoints.Count;
        }
        else if (mission.action == Mission.MissionActionBubbleBurst)
        {
            int bursts = 0;
            foreach (int count in session.bubbleBursts.Values)
            {
                bursts += count;
            }
            return bursts;
        }
        else if (mission.action == Mission.MissionActionSuperSaw)
        {
            return session.superSaw;
        }
        else if (mission.action == Mission.MissionActionBoostPad)
        {
            return session.speedBoosts;
        }
        else if (mission.action == Mission.MissionActionGoNuclear)
        {
            return session.nuclearDeaths;
        }
        else if (mission.action == Mission.MissionActionDie)
        {
            return session.deaths.Count;
        }
        return 0;
    }
}
