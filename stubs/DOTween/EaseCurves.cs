// A small working stand-in for the DOTween tween library (DG.Tweening): the easing curves, from the standard easing equations.
using System;

namespace DG.Tweening
{
    /// <summary>Maps a tween's linear progress (0..1) to its eased progress, one curve per Ease value.</summary>
    internal static class EaseCurves
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return 1f - Pow(1f - t, 2);
                case Ease.InQuad: return Pow(t, 2);
                case Ease.InCubic: return Pow(t, 3);
                case Ease.OutCubic: return 1f - Pow(1f - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? Pow(2f * t, 3) / 2f : 1f - Pow(2f - 2f * t, 3) / 2f;
                case Ease.InExpo: return t <= 0f ? 0f : Pow(2, 10 * t - 10);
                default: return t;
            }
        }

        static float Pow(double x, double p) => (float)Math.Pow(x, p);
    }
}
