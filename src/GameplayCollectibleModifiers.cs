/*
 * Serializable pair of float multipliers, one for coins and one for enemies.
 */
using UnityEngine;

[System.Serializable]
public struct GameplayCollectibleModifiers
{
    public float coinBonusMultiplier;
    public float enemyBonusMultiplier;
}
