// A small working stand-in for the DOTween tween library (DG.Tweening): the DOTween entry points (To, Sequence).
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>Creates tweens that are not tied to an engine object.</summary>
    public static class DOTween
    {
        /// <summary>Tweens a value from startValue to endValue over duration seconds, handing each new value to the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var tweener = new ValueTween<float>(null, () => startValue, x => setter(x), Lerp.Float, endValue, duration);
            tweener.startValue = startValue;
            tweener.startGiven = true;
            return tweener;
        }

        /// <summary>An empty Sequence, ready for Append, Join, AppendInterval and AppendCallback.</summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
