// A small working stand-in for the DOTween tween library (DG.Tweening): the tween timeline (delay, loops, play direction, callbacks, kill).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A timeline: an optional delay, then 'loops' runs of 'duration' seconds. Top-level tweens are advanced by
    /// the hidden updater; tweens inside a Sequence are moved by the sequence instead.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Speed multiplier of this tween (2 = twice as fast).</summary>
        public float timeScale = 1f;

        internal float duration;                 // one loop, in seconds
        internal int loops = 1;                  // -1 = for ever
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal double delayElapsed;
        internal Ease easeType;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal bool active = true;             // false once killed
        internal bool isPlaying = true;
        internal bool isBackwards;
        internal bool isComplete;
        internal bool startupDone;
        internal bool isSequenced;               // owned and moved by a Sequence
        internal double position;                // on the whole timeline (all loops), delay excluded; double so frame sums don't drift

        // Positions this close to the end (or to the end of a delay) count as there, so a 1 s tween run by
        // sixty 1/60 s frames is complete on the sixtieth.
        internal const double Epsilon = 1e-5;

        internal Tween(Ease defaultEase)
        {
            easeType = defaultEase;
            TweenManager.Add(this);
        }

        /// <summary>The engine object the tween changes; once it is destroyed the tween is killed silently.</summary>
        internal virtual UnityEngine.Object Target => null;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);

        /// <summary>Runs once, when the tween first moves (after its delay): shortcut tweens read their start value here.</summary>
        internal abstract void Startup();

        /// <summary>Moves the timeline from 'from' to 'to' (both whole-timeline positions) and applies the result.</summary>
        internal abstract void Apply(double from, double to);

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object target = Target;
                return (object)target != null && target == null;
            }
        }

        /// <summary>Splits a whole-timeline position into a loop number and the time inside that loop.</summary>
        internal void Split(double full, out int loop, out float local)
        {
            int loopCount = Math.Max(loops, 1);
            if (duration <= 0f)
            {
                loop = loops < 0 ? 0 : loopCount - 1;
                local = 0f;
                return;
            }
            if (loops >= 0 && full >= (double)duration * loopCount - Epsilon)
            {
                loop = loopCount - 1;
                local = duration;
                return;
            }
            double l = Math.Floor(full / duration);
            loop = l > int.MaxValue - 1 ? int.MaxValue - 1 : (int)l;
            local = (float)(full - l * duration);
            if (local < 0f) local = 0f;
            if (local > duration) local = duration;
        }

        /// <summary>Moves to a whole-timeline position, applies it and fires OnUpdate and (once at the end) OnComplete.</summary>
        internal void MoveTo(double newPosition)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float total = FullDuration;
            if (newPosition < Epsilon) newPosition = 0;
            if (newPosition > total - Epsilon) newPosition = total;
            double previous = position;
            position = newPosition;
            Apply(previous, newPosition);
            if (!active) return;
            if (position < total) isComplete = false;
            TweenManager.Invoke(onUpdate);
            if (!active) return;
            if (!isComplete && position >= total)
            {
                isComplete = true;
                if (!isSequenced) isPlaying = false;
                TweenManager.Invoke(onComplete);
                if (active && autoKill && !isSequenced) DoKill();
            }
        }

        /// <summary>One step of the updater, 'deltaTime' already chosen (scaled, unscaled or fixed).</summary>
        internal void Tick(float deltaTime)
        {
            if (!active || !isPlaying || isSequenced) return;
            if (TargetDestroyed)
            {
                DoKill();
                return;
            }
            deltaTime *= timeScale;
            if (!isBackwards)
            {
                if (delayElapsed < delay)
                {
                    delayElapsed += deltaTime;
                    if (delayElapsed < delay - Epsilon) return;
                    double rest = Math.Max(0.0, delayElapsed - delay);
                    delayElapsed = delay;
                    MoveTo(position + rest);
                    return;
                }
                MoveTo(position + deltaTime);
            }
            else
            {
                MoveTo(position - deltaTime);
                if (active && position <= 0f) isPlaying = false;
            }
        }

        internal virtual void DoKill()
        {
            active = false;
            isPlaying = false;
        }
    }

    /// <summary>A tween that changes one value from a start to an end.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener() : base(EaseCurves.DefaultTweenerEase)
        {
        }

        /// <summary>Turns the tween around: the given value becomes the start (applied at once), the current one the end.</summary>
        internal abstract void MakeFrom();
    }

    /// <summary>The one kind of Tweener: a value of type T read by a getter and written by a setter.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;      // unclamped linear interpolation
        readonly UnityEngine.Object target;

        internal T startValue;
        internal T endValue;
        internal bool startGiven;                // DOTween.To and From() fix the start; shortcuts read it at startup

        /// <summary>Optional: adjusts the end once the start is known (shortest-way rotations).</summary>
        internal Func<T, T, T> fixEnd;
        /// <summary>Optional: replaces the plain lerp, e.g. shakes and jumps (start, end, eased progress).</summary>
        internal Func<T, T, float, T> evaluate;
        /// <summary>Optional: called at startup after the start value is known (shakes draw their offsets here).</summary>
        internal Action<T> onStartup;

        internal TweenerCore(UnityEngine.Object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override UnityEngine.Object Target => target;

        internal override void Startup()
        {
            if (!startGiven) startValue = getter();
            if (fixEnd != null) endValue = fixEnd(startValue, endValue);
            onStartup?.Invoke(startValue);
        }

        internal override void MakeFrom()
        {
            if (startGiven)
            {
                T given = endValue;
                endValue = startValue;
                startValue = given;
            }
            else
            {
                startValue = endValue;
                endValue = getter();
                startGiven = true;
            }
            setter(startValue);
        }

        internal override void Apply(double from, double to)
        {
            Split(to, out int loop, out float local);
            float progress = duration > 0f ? local / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) progress = 1f - progress;
            float eased = duration > 0f ? EaseCurves.Evaluate(easeType, progress) : progress;
            if (loopType == LoopType.Incremental) eased += loop;
            T value = evaluate != null ? evaluate(startValue, endValue, eased) : lerp(startValue, endValue, eased);
            setter(value);
        }
    }
}
