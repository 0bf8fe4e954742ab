/*
 * Flags enum with Left as 0 and Right as 1, both implicit.
 */
using System;
using UnityEngine;

[Flags]
public enum FishEnemyJumpDirection
{
    Left,
    Right
}
