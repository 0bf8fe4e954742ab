/*
 * Serializable DOTween settings for a barrel roll: rotation count, easing, duration, delay.
 */
using DG.Tweening;
using UnityEngine;


[System.Serializable]
public struct BarrelRollAnimationParams
{
  public int numberOfRotations;
  public Ease ease;
  public float duration;
  public float delay;
}
