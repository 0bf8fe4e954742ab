/*
 * Serializable boost pad tuning: peak speed, three timed phases with acceleration and deceleration
 * easing, and a supersaw time bonus.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public struct BoostPadParams
{
  public float speedMax;

  [Header( "Total Duration Sum of Below", order = 1 )]
  public float durationAcceleration;
  public float durationSpeedMax;
  public float durationDeceleration;

  public Ease easeAcceleration;
  public Ease easeDeceleration;

  public float superSawTimeBonus;
}
