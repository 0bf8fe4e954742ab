using UnityEngine;

/// <summary>
/// Root of an environment (side scenery) prefab.
/// </summary>
public class WorldEnvironment : MonoBehaviour
{
}
