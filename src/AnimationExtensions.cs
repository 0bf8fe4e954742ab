using System;
using UnityEngine;

public static class AnimationExtensions
{
    // Clip lengths are not known here, so a one-shot animation reports its end after this many
    // seconds of real time.
    const float oneShotAnimationDuration = 1f;

    /// <summary>
    /// Plays a looping state on the Animator in the object's children.
    /// </summary>
    public static void PlayLoopingAnimation(this GameObject gameObject, string stateName, AnimatorUpdateMode updateMode)
    {
        Animator animator = gameObject.GetComponentInChildren<Animator>();
        animator.updateMode = updateMode;
        animator.Play(stateName);
    }

    /// <summary>
    /// Plays a state once on the Animator in the object's children, then calls completion.
    /// </summary>
    public static void PlayOneShotAnimation(this GameObject gameObject, string stateName, AnimatorUpdateMode updateMode, Action completion)
    {
        gameObject.PlayLoopingAnimation(stateName, updateMode);
        TimingHelper.PerformActionAfterRealTimeDelay(oneShotAnimationDuration, completion);
    }
}
