/*
 * Serializable ramp arc: maximum height above the ramp, upward and downward eases and times, and
 * apex time.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public struct SawModeRampParams
{
  public float maxHeightAboveRamp;
  public Ease easeUpward;
  public float timeUpward;
  public Ease easeDownward;
  public float timeDownward;
  public float timeApex;
}
