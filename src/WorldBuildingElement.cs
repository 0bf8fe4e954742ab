using UnityEngine;

/// <summary>
/// Placeholder in a segment template for the tagged prefab that baking puts in its place. The
/// probability is handed to the GameElementInstance of the baked element.
/// </summary>
public class WorldBuildingElement : MonoBehaviour
{
    public float probability = 1;
    public GameElementProperties gameElementProperties;
}
