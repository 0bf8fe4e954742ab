using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The segments of one checkpoint: either a fixed list (nonRandomSequence) or
/// segmentsPerCheckpoint weighted random picks from WorldSegmentTransitions.segmentCategories.
/// </summary>
public class WorldSegmentSequence
{
    /// <summary>
    /// Null for a random sequence.
    /// </summary>
    public List<WorldSegmentTag.Value> nonRandomSequence;
    public int segmentsPerCheckpoint;
    /// <summary>
    /// Relative weight of each category a random pick may come from.
    /// </summary>
    public Dictionary<WorldSegmentCategory, float> categoryWeights;

    public WorldSegmentSequence(List<WorldSegmentTag.Value> nonRandomSequence)
    {
        this.nonRandomSequence = nonRandomSequence;
    }

    public WorldSegmentSequence(int segmentsPerCheckpoint, Dictionary<WorldSegmentCategory, float> categoryWeights)
    {
        this.segmentsPerCheckpoint = segmentsPerCheckpoint;
        this.categoryWeights = categoryWeights;
    }

    /// <summary>
    /// Picks a category by weight, then a random segment of that category.
    /// </summary>
    public WorldSegmentTag.Value GetWeightedRandomSegment()
    {
        float totalWeight = 0f;
        foreach (float weight in categoryWeights.Values)
        {
            totalWeight += weight;
        }

        float pick = Random.Range(0f, totalWeight);
        WorldSegmentCategory category = WorldSegmentCategory.FastStart;
        foreach (KeyValuePair<WorldSegmentCategory, float> pair in categoryWeights)
        {
            category = pair.Key;
            if (pick < pair.Value)
            {
                break;
            }
            pick -= pair.Value;
        }

        List<WorldSegmentTag.Value> segments = WorldSegmentTransitions.segmentCategories[category];
        return segments[Random.Range(0, segments.Count)];
    }
}
