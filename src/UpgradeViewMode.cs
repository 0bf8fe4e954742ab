/*
 * Selects whether the upgrade view shows saws or costumes.
 */
using UnityEngine;

[System.Serializable]
public enum UpgradeViewMode
{
    saw,
    costume
}
