/*
 * Records what happened in one run: missions, start and end times, score, pickups, deaths,
 * checkpoints crossed, enemy kills, bubble bursts and frame rates. The two count methods add one
 * per enemy name and start at zero for a name not yet seen.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One run, filled in by GameController and saved with GameData when the run ends.
/// </summary>
[Serializable]
public class GameSession
{
    public List<string> activeMissions = new List<string>();
    public List<string> completedMissions = new List<string>();

    public PersistedDateTime startTime;
    public PersistedDateTime endTime;
    public float durationInSeconds;

    public int score;
    public int coinsCollected;
    public int gemsCollected;
    public int speedBoosts;
    public int superSaw;
    public int nuclearDeaths;

    public List<string> deaths = new List<string>();
    public string objectKilledTag;
    public string segmentKilledTag;

    public List<Checkpoint> checkPoints = new List<Checkpoint>();

    /// <summary>
    /// Kills and bubble bursts, counted per enemy name.
    /// </summary>
    public Dictionary<string, int> enemyKills = new Dictionary<string, int>();
    public Dictionary<string, int> bubbleBursts = new Dictionary<string, int>();

    public float fpsMax;
    public float fpsAverage;
    public float fpsMin;

    public void AddEnemyKill(string enemyName)
    {
        int count;
        // TryGetValue leaves count at 0 for a name not in the dictionary, so the first kill of an
        // enemy stores 1.
        enemyKills.TryGetValue(enemyName, out count);
        enemyKills[enemyName] = count + 1;
    }

    public void AddBubbleBurst(string enemyName)
    {
        int count;
        // Example: a name already counted twice reads 2 here and is stored as 3.
        bubbleBursts.TryGetValue(enemyName, out count);
        bubbleBursts[enemyName] = count + 1;
    }
}
