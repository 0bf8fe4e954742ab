/*
 * Serializable pair of a velocity vector and a duration, editable in Unity's Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct EnemyKillImpulse
{
    public Vector3 velocity;
    public float duration;
}
