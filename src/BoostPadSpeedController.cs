using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// One boost pad run: PlayerController adds it per boost, runs at currentSpeed while it exists,
/// and destroys it when the boost ends. The phases follow SpeedBoostPhase in order.
/// </summary>
public class BoostPadSpeedController : MonoBehaviour {
    public float currentSpeed = 0;
    public SpeedBoostPhase phase = SpeedBoostPhase.none;

    private BoostPadParams boostParams;
    private float baseSpeed;
    private Action onComplete;
    private Tween phaseTween;

    /// <summary>
    /// Speeds up from baseRunSpeed to speedMax, holds it, slows back to baseRunSpeed, then calls
    /// onComplete. Example: 0.5 + 2 + 1 gives a 3.5 s boost.
    /// </summary>
    public void StartBoost(BoostPadParams boostParams, float baseRunSpeed, Action onComplete) {
        this.boostParams = boostParams;
        this.baseSpeed = baseRunSpeed;
        this.onComplete = onComplete;

        currentSpeed = baseRunSpeed;
        Accelerate();
    }

    private void Accelerate() {
        phase = SpeedBoostPhase.accelerating;
        phaseTween = DOTween.To(speed => currentSpeed = speed, baseSpeed, boostParams.speedMax, boostParams.durationAcceleration)
            .SetEase(boostParams.easeAcceleration)
            .OnComplete(HoldMaxSpeed);
    }

    private void HoldMaxSpeed() {
        phase = SpeedBoostPhase.maxSpeed;
        currentSpeed = boostParams.speedMax;
        phaseTween = DOTween.Sequence()
            .AppendInterval(boostParams.durationSpeedMax)
            .OnComplete(Decelerate);
    }

    private void Decelerate() {
        phase = SpeedBoostPhase.decelerating;
        phaseTween = DOTween.To(speed => currentSpeed = speed, boostParams.speedMax, baseSpeed, boostParams.durationDeceleration)
            .SetEase(boostParams.easeDeceleration)
            .OnComplete(Complete);
    }

    private void Complete() {
        phase = SpeedBoostPhase.complete;
        currentSpeed = baseSpeed;
        phaseTween = null;
        onComplete();
    }

    /// <summary>
    /// A boost ended early (its component destroyed) must not call onComplete later.
    /// </summary>
    void OnDestroy() {
        if (phaseTween != null) {
            phaseTween.Kill();
            phaseTween = null;
        }
    }
}
