/*
 * Serializable speed ramp: start time, duration, target maximum speed and DOTween easing.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public struct RunSpeedVariables
{
    public float startTime;
    public float duration;
    public float maxSpeed;
    public Ease ease;
}
