// A small working stand-in for the DOTween tween library (DG.Tweening): the Ease, LoopType, RotateMode and UpdateType values.
namespace DG.Tweening
{
    /// <summary>The easing curves. OutQuad comes first: a tween or setting given no ease uses it.</summary>
    public enum Ease
    {
        OutQuad,
        Linear,
        InQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InExpo
    }

    /// <summary>How a looping tween starts its next loop.</summary>
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Loops go forward and backward in turn.</summary>
        Yoyo,
        /// <summary>Each loop continues from where the last one ended, adding the same change again.</summary>
        Incremental
    }

    /// <summary>How rotation tweens reach their end angles.</summary>
    public enum RotateMode
    {
        /// <summary>The shortest way, never more than 360 degrees.</summary>
        Fast,
        /// <summary>Straight from the start angles to the given ones, even past 360 degrees.</summary>
        FastBeyond360
    }

    /// <summary>Which engine step advances a tween.</summary>
    public enum UpdateType
    {
        /// <summary>Every frame's Update.</summary>
        Normal,
        /// <summary>Every fixed step.</summary>
        Fixed
    }
}
