using System.Collections.Generic;

/// <summary>
/// A playable level: one segment sequence per checkpoint. Checkpoints past the last listed
/// sequence repeat the last one, so every checkpoint number has a sequence.
/// </summary>
public class GameLevel : EntityWithID<GameLevel>
{
    // WoodsZone1 has no start segment (WorldSegmentTransitions.StartSegmentForLevel): its first
    // checkpoint is the tutorial segment, whose triggers lead a first run through the tutorial.
    public static GameLevel WoodsZone1 = new GameLevel("Woods Zone 1", "woodsZone1", new List<WorldSegmentSequence> {
        new WorldSegmentSequence(new List<WorldSegmentTag.Value> { WorldSegmentTag.Value.Tutorial }),
        new WorldSegmentSequence(3, new Dictionary<WorldSegmentCategory, float> {
            {WorldSegmentCategory.FastStart, 1f}
        }),
        new WorldSegmentSequence(4, new Dictionary<WorldSegmentCategory, float> {
            {WorldSegmentCategory.Normal1, 3f},
            {WorldSegmentCategory.Barriers, 1f}
        }),
        new WorldSegmentSequence(5, new Dictionary<WorldSegmentCategory, float> {
            {WorldSegmentCategory.Normal1, 2f},
            {WorldSegmentCategory.Normal2, 2f},
            {WorldSegmentCategory.Runnables1, 1f}
        }),
        new WorldSegmentSequence(5, new Dictionary<WorldSegmentCategory, float> {
            {WorldSegmentCategory.Normal2, 2f},
            {WorldSegmentCategory.Normal3, 2f},
            {WorldSegmentCategory.Runnables2, 1f}
        }),
    });

    public static List<GameLevel> allValues = new List<GameLevel>() {
        WoodsZone1,
    };

    private List<WorldSegmentSequence> checkpointSequences;

    public GameLevel(string name, string identifier, List<WorldSegmentSequence> checkpointSequences) : base(name, identifier)
    {
        this.checkpointSequences = checkpointSequences;
    }

    /// <summary>
    /// Null for an unknown identifier.
    /// </summary>
    public static GameLevel GetLevel(string id)
    {
        foreach (GameLevel level in allValues)
        {
            if (level.identifier == id)
            {
                return level;
            }
        }
        return null;
    }

    public WorldSegmentSequence SequenceForCheckpoint(int checkpointNumber)
    {
        int index = checkpointNumber < checkpointSequences.Count ? checkpointNumber : checkpointSequences.Count - 1;
        return checkpointSequences[index];
    }
}
