/*
 * Serializable saw-mode colors for normal and depleted states, a flash duration, and an embedded
 * EnemyKillImpulse.
 */
using UnityEngine;

[System.Serializable]
public struct SawModeVisuals
{
    public Color bodyColor;
    public Color bodyColorSawModeDepleted;
    public Color sawModeParticleColor;
    public Color sawModeParticleColorSawModeDepleted;
    public float exhaustedFlashDuration;
    public EnemyKillImpulse killImpulse;
}
