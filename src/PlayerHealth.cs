/*
 * Serializable wrapper around one integer count of remaining hits.
 */
using UnityEngine;


[System.Serializable]
public struct PlayerHealth
{
    public int remainingHits;
}
