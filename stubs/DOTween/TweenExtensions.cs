// A small working stand-in for the DOTween tween library (DG.Tweening): control and queries on a tween (Kill, IsActive, PlayForward, ...).
namespace DG.Tweening
{
    /// <summary>Controls a created tween. A tween inside a Sequence is controlled through the sequence.</summary>
    public static class TweenExtensions
    {
        /// <summary>Stops the tween for good, without firing OnComplete.</summary>
        public static void Kill(this Tween t)
        {
            if (t != null && t.active && !t.inSequence) t.Stop();
        }

        /// <summary>False once the tween was killed (also by completing with auto-kill on).</summary>
        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>True while the tween runs (its delay included), false when paused, finished or killed.</summary>
        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.playing;
        }

        /// <summary>True once the tween reached its end going forward, until it moves back from it.</summary>
        public static bool IsComplete(this Tween t)
        {
            return t != null && t.active && t.complete;
        }

        /// <summary>Length of all loops (infinity for endless ones); the delay is not counted.</summary>
        public static float Duration(this Tween t)
        {
            return t != null && t.active ? t.FullDuration : 0f;
        }

        /// <summary>Plays the tween forward from where it is; does nothing once it is complete.</summary>
        public static void PlayForward(this Tween t)
        {
            if (t == null || !t.active || t.inSequence) return;
            t.backwards = false;
            if (!t.complete) t.playing = true;
        }

        /// <summary>Plays the tween backward from where it is to its start, where it pauses.</summary>
        public static void PlayBackwards(this Tween t)
        {
            if (t == null || !t.active || t.inSequence) return;
            t.backwards = true;
            if (t.position > 0f) t.playing = true;
        }
    }
}
