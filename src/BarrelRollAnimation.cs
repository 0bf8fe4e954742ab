using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// One barrel roll: PlayerController adds it per roll, reads currentRotation each frame as the z
/// angle, and destroys it when the roll ends.
/// </summary>
public class BarrelRollAnimation : MonoBehaviour {
    public BarrelRollAnimationParams animationParams;
    public float currentRotation = 0;

    private Tweener rollTween;

    /// <summary>
    /// After delay, turns currentRotation from 0 through numberOfRotations whole turns over the
    /// duration with the ease, then calls onComplete. Example: 2 rotations end at 720.
    /// </summary>
    public void StartRoll(float delay, Action onComplete) {
        Cancel();
        currentRotation = 0;

        float endRotation = 360f * animationParams.numberOfRotations;
        rollTween = DOTween.To(rotation => currentRotation = rotation, 0, endRotation, animationParams.duration)
            .SetEase(animationParams.ease)
            .SetDelay(delay)
            .OnComplete(() => {
                rollTween = null;
                onComplete();
            });
    }

    /// <summary>
    /// Stops the roll where it is; onComplete is not called.
    /// </summary>
    public void Cancel() {
        if (rollTween != null) {
            rollTween.Kill();
            rollTween = null;
        }
    }

    void OnDestroy() {
        Cancel();
    }
}
