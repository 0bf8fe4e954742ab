// A small working stand-in for the DOTween tween library (DG.Tweening): settings set while a tween is built (SetEase, SetLoops, OnComplete, Append, ...).
namespace DG.Tweening
{
    /// <summary>Chained settings; each returns the tween so the chain keeps its type.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>Waits this many seconds before the tween starts (and reads its start value).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.inSequence) t.delay = delay;
            return t;
        }

        /// <summary>Runs the tween 'loops' times (-1 = for ever).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.inSequence)
            {
                t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        /// <summary>Chooses the engine step that advances the tween (Normal or Fixed).</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            if (t != null) t.updateType = updateType;
            return t;
        }

        /// <summary>True: the tween runs on unscaled time, so it goes on while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool ignoreTimeScale) where T : Tween
        {
            if (t != null)
            {
                t.updateType = UpdateType.Normal;
                t.ignoresTimeScale = ignoreTimeScale;
            }
            return t;
        }

        /// <summary>False keeps the tween alive after it completes, so it can be played again (backward or forward).</summary>
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
        {
            if (t != null) t.autoKill = autoKill;
            return t;
        }

        /// <summary>Makes the tween run from the given value (applied at once) to the target's current value.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            if (t != null && t.active && !t.started) t.MakeFrom();
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        /// <summary>Fires once when the tween reaches its end (after all loops); never for killed or endless tweens.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>Adds a tween after everything in the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s?.Add(t, false);
            return s;
        }

        /// <summary>Adds a tween that starts together with the last appended or joined one.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s?.Add(t, true);
            return s;
        }

        /// <summary>Adds a pause at the end of the sequence.</summary>
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && s.active && !s.started) s.duration += interval;
            return s;
        }

        /// <summary>Adds a callback at the end of the sequence; it fires when the sequence passes that time.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && callback != null && s.active && !s.started) s.AddCallback(callback);
            return s;
        }
    }
}
