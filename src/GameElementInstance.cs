using UnityEngine;

/// <summary>
/// Marks a game element placed in a baked segment. A probability below 1 is rolled each time the
/// segment is built: the element stays with that chance and is hidden otherwise.
/// </summary>
public class GameElementInstance : MonoBehaviour
{
    public float probability = 1;
    public GameElementProperties gameElementProperties;
}
