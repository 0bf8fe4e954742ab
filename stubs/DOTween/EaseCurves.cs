// A small working stand-in for the DOTween tween library (DG.Tweening): the easing curves, from the standard easing equations.
using System;

namespace DG.Tweening
{
    /// <summary>Maps a tween's linear progress (0..1) to its eased progress, one curve per Ease value.</summary>
    internal static class EaseCurves
    {
        // Ease for tweens whose ease was never set (or set to Unset).
        internal const Ease DefaultTweenerEase = Ease.OutQuad;

        const float BackOvershoot = 1.70158f;
        const int FlashCount = 3;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Unset: return Evaluate(DefaultTweenerEase, t);
                case Ease.Linear: return t;

                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;

                case Ease.InQuad: return InPower(t, 2);
                case Ease.OutQuad: return OutPower(t, 2);
                case Ease.InOutQuad: return InOutPower(t, 2);
                case Ease.InCubic: return InPower(t, 3);
                case Ease.OutCubic: return OutPower(t, 3);
                case Ease.InOutCubic: return InOutPower(t, 3);
                case Ease.InQuart: return InPower(t, 4);
                case Ease.OutQuart: return OutPower(t, 4);
                case Ease.InOutQuart: return InOutPower(t, 4);
                case Ease.InQuint: return InPower(t, 5);
                case Ease.OutQuint: return OutPower(t, 5);
                case Ease.InOutQuint: return InOutPower(t, 5);

                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return t < 0.5f
                        ? (float)Math.Pow(2, 20 * t - 10) / 2f
                        : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;

                case Ease.InCirc: return 1f - Sqrt(1f - t * t);
                case Ease.OutCirc: return Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - Sqrt(1f - 4f * t * t)) / 2f
                        : (Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;

                case Ease.InElastic: return InElastic(t);
                case Ease.OutElastic: return 1f - InElastic(1f - t);
                case Ease.InOutElastic:
                    return t < 0.5f ? InElastic(2f * t, 0.45f) / 2f : 1f - InElastic(2f - 2f * t, 0.45f) / 2f;

                case Ease.InBack: return InBack(t, BackOvershoot);
                case Ease.OutBack: return 1f - InBack(1f - t, BackOvershoot);
                case Ease.InOutBack:
                {
                    const float s = BackOvershoot * 1.525f;
                    return t < 0.5f ? InBack(2f * t, s) / 2f : 1f - InBack(2f - 2f * t, s) / 2f;
                }

                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;

                case Ease.Flash: return Flash(t, t);
                case Ease.InFlash: return Flash(t, InPower(t, 2));
                case Ease.OutFlash: return Flash(t, OutPower(t, 2));
                case Ease.InOutFlash: return Flash(t, InOutPower(t, 2));

                // A zero-length tween is at its end at once.
                case Ease.INTERNAL_Zero: return 1f;
                // No custom curve can be set here, so a custom ease runs straight.
                case Ease.INTERNAL_Custom: return t;

                default: return t;
            }
        }

        static float Sqrt(float v) => (float)Math.Sqrt(Math.Max(0f, v));

        static float InPower(float t, int p) => (float)Math.Pow(t, p);

        static float OutPower(float t, int p) => 1f - (float)Math.Pow(1f - t, p);

        static float InOutPower(float t, int p)
        {
            return t < 0.5f
                ? (float)Math.Pow(2f * t, p) / 2f
                : 1f - (float)Math.Pow(2f - 2f * t, p) / 2f;
        }

        // Overshoots below zero first, then accelerates to one: t^2 * ((s + 1) t - s).
        static float InBack(float t, float s) => t * t * ((s + 1f) * t - s);

        // A sine wave growing exponentially towards the end; 'period' in units of the whole duration.
        static float InElastic(float t, float period = 0.3f)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            float shift = period / 4f;
            float u = t - 1f;
            return -(float)(Math.Pow(2, 10 * u) * Math.Sin((u - shift) * (2 * Math.PI) / period));
        }

        // A ball dropped onto the floor: one long fall then three shrinking bounces.
        static float OutBounce(float t)
        {
            const float k = 7.5625f;
            if (t < 1f / 2.75f) return k * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return k * t * t + 0.984375f;
        }

        // Blinks between the start and the underlying curve a few times, ending on the curve's end.
        static float Flash(float t, float curve)
        {
            float blink = 0.5f + 0.5f * (float)Math.Cos(2 * Math.PI * FlashCount * t);
            return curve * blink;
        }
    }
}
