/*
 * Serializable saw-mode tuning: speeds, snapping and floor offset, timings, tapping penalty, and a
 * nested PlayerDragControlVariables struct copied by value with it.
 */
using UnityEngine;

[System.Serializable]
public struct SawModeGameplayVariables
{
  public float runSpeed;
  public float sawThroughEnemySpeed;
  public float verticalSnap;
  public float floorOffset;
  public float sawThroughEnemyDuration;
  public float endDelay;
  public float tappingPenaltyMaxDuration;
  public float tappingPenaltyPercent;
  public PlayerDragControlVariables dragControls;
}
