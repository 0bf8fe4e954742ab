// A small working stand-in for the DOTween tween library (DG.Tweening): the callback and setter delegates.
namespace DG.Tweening
{
    /// <summary>A callback a tween fires (OnUpdate, OnComplete, a Sequence's AppendCallback).</summary>
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    /// <summary>Receives each new value of a DOTween.To tween.</summary>
    public delegate void DOSetter<in T>(T value);
}
