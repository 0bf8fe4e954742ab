/*
 * Serializable drag sensitivity with upper and lower drag speed bounds.
 */
using UnityEngine;

[System.Serializable]
public struct PlayerDragControlVariables
{
    public float dragSensitivity;
    public float maxDragSpeed;
    public float minDragSpeed;
}
