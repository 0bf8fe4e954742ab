using UnityEngine;

/// <summary>
/// Analytics events. No analytics service can be reached here, so events are written to the log
/// and nothing is sent.
/// </summary>
public static class AnalyticsManager
{
    public static void FinishedGame(GameSession session)
    {
        Debug.Log(string.Format("Analytics (not sent): game finished after {0:0.0} s, {1} coins, {2} gems, {3} deaths, ended in {4}, {5:0.0} fps on average",
            session.durationInSeconds,
            session.coinsCollected,
            session.gemsCollected,
            session.deaths.Count,
            session.segmentKilledTag,
            session.fpsAverage));
    }
}
