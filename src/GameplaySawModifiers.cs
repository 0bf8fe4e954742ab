/*
 * Serializable saw charge and drain timings plus the integer point count tied to supersaw.
 */
using UnityEngine;

[System.Serializable]
public struct GameplaySawModifiers
{
    public float chargeTime;
    public float drainTime;
    public int pointsForSuperSaw;
    public float superSawDrainTime;
}
