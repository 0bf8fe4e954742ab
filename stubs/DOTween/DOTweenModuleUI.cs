// A small working stand-in for the DOTween tween library (DG.Tweening): the UI shortcut tweens (Image.DOColor, CanvasGroup.DOFade).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Tweens that change UI components. Each reads its start value when it starts (after its delay).</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new ValueTween<Color>(target, () => target.color, c => target.color = c, Lerp.Colour, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new ValueTween<float>(target, () => target.alpha, a => target.alpha = a, Lerp.Float, endValue, duration);
        }
    }
}
