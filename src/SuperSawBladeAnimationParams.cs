/*
 * Holds one tunable animation value for the super saw's blade, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct SuperSawBladeAnimationParams
{
    /// <summary>
    /// How many full turns the blade makes each second.
    /// </summary>
    public float rotationsPerSecond;
}
