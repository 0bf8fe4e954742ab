using DG.Tweening;

public static class TweenExtensions
{
    /// <summary>
    /// Runs the tween on unscaled time, so it keeps moving while the time scale is slowed or 0.
    /// </summary>
    public static T IgnoreTimeScale<T>(this T tween) where T : Tween
    {
        return tween.SetUpdate(true);
    }
}
