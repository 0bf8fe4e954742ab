/*
 * Serializable camera offset, rotation and field of view, plus the delay, durations and DOTween
 * eases used to animate toward them.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public struct CameraSettings
{
  public Vector3 distance;
  public Vector3 rotation;
  public float fieldOfView;
  public float animationDelay;
  public float transformAnimationDuration;
  public float fovAnimationDuration;
  public Ease transformEase;
  public Ease fovEase;
}
