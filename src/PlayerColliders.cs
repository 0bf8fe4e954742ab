/*
 * Holds the running and saw-mode box colliders as one serializable group.
 */
using UnityEngine;

[System.Serializable]
public class PlayerColliders
{
    public BoxCollider runningCollider;
    public BoxCollider sawModeCollider;
}
