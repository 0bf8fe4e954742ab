using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

// Always use this manager when changing the timeScale.
// This makes sure they know what they're doing.
public class TimeScaleManager : Singleton<TimeScaleManager>
{
    
    /// <summary>
    /// The base scale set by gameplay code and slow motion, before debug and speed-up multipliers
    /// are applied.
    /// </summary>
    private float gameplayTimeScale = 1.0f;
    
    // When the screen is touched repeatedly, you might want to pause the game.
    // This causes problems if you try to unpause the game after a delay because
    // the delay is calculated with the timescale. Use this for single-frame
    // pauses instead
    private bool sleepingFrame;
    
    private Tweener gameplayAnimationTimeScaleTween;

    /// <summary>
    /// While set, the scale is forced to 0 every frame.
    /// </summary>
    public bool timeDependentPause;

    private float timeScale;
    private bool hasSetTimeScale = false;
    
    /// <summary>
    /// Cancels any animated change first so the tween doesn't overwrite this value on its next
    /// step.
    /// </summary>
    public static void SetGameplayTimeScale(float timeScale)
    {
        Instance.CancelTween();
        Instance.gameplayTimeScale = timeScale;
    }

    public static void SetGameplayTimeScale(float timeScale, float afterDelay)
    {
        // Uses real time because a scaled delay would stall while the scale is 0.
        TimingHelper.PerformActionAfterRealTimeDelay(afterDelay, () => {
            TimeScaleManager.SetGameplayTimeScale(timeScale);
        });
    }
    
    
    // A slo-mo effect is handled through the time scale
    public static void EnterSlowMo(float timeScale, float duration, TweenCallback onComplete = null)
    {
        AnimateGameplayTimeScale(timeScale, duration, Ease.Linear, onComplete);
    }

    // Use the tweening library to mix time dilation and other things together
    public static void AnimateGameplayTimeScale(float timeScale, float duration, Ease ease, TweenCallback onComplete = null)
    {
        Instance.CancelTween();

        // IgnoreTimeScale keeps the tween running on real time, since it is animating the very
        // scale that would otherwise slow it.
        Instance.gameplayAnimationTimeScaleTween = DOTween.To((x) =>
        {
            Instance.gameplayTimeScale = x;
        }, Instance.gameplayTimeScale, timeScale, duration)
            .SetEase(ease)
            .IgnoreTimeScale()
            .OnComplete(onComplete);
    }

    public float TimeScale()
    {
        return timeScale;
    }

    public float CalculateTimeScale()
    {
        // A pause wins over every multiplier.
        if(timeDependentPause || sleepingFrame)
        {
            return 0f;
        }

        // Game variables and debugging adjustments
        float gameModifier = Debugging.Instance.gameplayModifiers.timeScale;
        
        float speedModifier = PlayerController.Instance().GetSpeedUpController().GetSpeedModifier();

        // For example, 0.5 base, 1 debug and 1.4 speed-up give 0.7.
        return gameplayTimeScale * gameModifier * speedModifier;
    }

    /// <summary>
    /// Checks before writing, so an outside change made since the last frame gets reported first.
    /// </summary>
    void Update()
    {
        ValidateTimeScale();
        SetTimeScale(CalculateTimeScale());
    }

    private void CancelTween()
    {
        if (gameplayAnimationTimeScaleTween != null && gameplayAnimationTimeScaleTween.IsActive())
        {
            gameplayAnimationTimeScaleTween.Kill();
            gameplayAnimationTimeScaleTween = null;
        }
    }
    
    // Throw a warning if a target's time scale is not what it should be. 
    private void ValidateTimeScale()
    {
        // Skipped until this manager has written once, so the startup value doesn't trigger the
        // warning.
        if(timeScale != Time.timeScale && hasSetTimeScale)
        {
            Debug.LogWarning($"A script other than TimeScaleManager has modified the timeScale");
        }
    }

    // Called from TimeScaleManager whenever its time scale changes
    private void SetTimeScale(float timeScale)
    {
        this.timeScale = timeScale;
        Time.timeScale = timeScale;
        hasSetTimeScale = true;
    }

    /// <summary>
    /// Extra calls while a sleep is already running are ignored and don't extend it.
    /// </summary>
    public static void SleepFrame(float duration)
    {
        if(Instance.sleepingFrame)
        {
            return;
        }
        
        Instance.sleepingFrame = true;

        // Real time is needed here because the scale is 0 during the sleep.
        TimingHelper.PerformActionAfterRealTimeDelay(duration, () =>
        {
            Instance.sleepingFrame = false;
        });
    }
}
