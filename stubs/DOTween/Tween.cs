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
        internal double waited;
        internal Ease ease;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool ignoresTimeScale;
        internal bool autoKill = true;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal bool active = true;             // false once killed
        internal bool playing = true;
        internal bool backwards;
        internal bool complete;
        internal bool started;
        internal bool inSequence;                // owned and moved by a Sequence
        internal double position;                // on the whole timeline (all loops), delay excluded; double so frame sums don't drift

        // Positions this close to the end (or to the end of a delay) count as there, so a 1 s tween run by
        // sixty 1/60 s frames is complete on the sixtieth.
        internal const double Epsilon = 1e-5;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        /// <summary>The engine object the tween changes; once it is destroyed the tween is killed silently.</summary>
        internal virtual UnityEngine.Object Target => null;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);

        /// <summary>Runs once, when the tween first moves (after its delay): shortcut tweens read their start value here.</summary>
        internal abstract void Begin();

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
            double wholeLoops = Math.Floor(full / duration);
            loop = wholeLoops > int.MaxValue - 1 ? int.MaxValue - 1 : (int)wholeLoops;
            local = (float)(full - wholeLoops * duration);
            if (local < 0f) local = 0f;
            if (local > duration) local = duration;
        }

        /// <summary>Moves to a whole-timeline position, applies it and fires OnUpdate and (once at the end) OnComplete.</summary>
        internal void MoveTo(double newPosition)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            float total = FullDuration;
            if (newPosition < Epsilon) newPosition = 0;
            if (newPosition > total - Epsilon) newPosition = total;
            double previous = position;
            position = newPosition;
            Apply(previous, newPosition);
            if (!active) return;
            if (position < total) complete = false;
            TweenRunner.Invoke(onUpdate);
            if (!active) return;
            if (!complete && position >= total)
            {
                complete = true;
                if (!inSequence) playing = false;
                TweenRunner.Invoke(onComplete);
                if (active && autoKill && !inSequence) Stop();
            }
        }

        /// <summary>One step of the updater, 'deltaTime' already chosen (scaled, unscaled or fixed).</summary>
        internal void Tick(float deltaTime)
        {
            if (!active || !playing || inSequence) return;
            if (TargetDestroyed)
            {
                Stop();
                return;
            }
            deltaTime *= timeScale;
            if (!backwards)
            {
                if (waited < delay)
                {
                    waited += deltaTime;
                    if (waited < delay - Epsilon) return;
                    double rest = Math.Max(0.0, waited - delay);
                    waited = delay;
                    MoveTo(position + rest);
                    return;
                }
                MoveTo(position + deltaTime);
            }
            else
            {
                MoveTo(position - deltaTime);
                if (active && position <= 0f) playing = false;
            }
        }

        internal virtual void Stop()
        {
            active = false;
            playing = false;
        }
    }

    /// <summary>A tween that changes one value from a start to an end.</summary>
    public abstract class Tweener : Tween
    {
        /// <summary>Turns the tween around: the given value becomes the start (applied at once), the current one the end.</summary>
        internal abstract void MakeFrom();
    }

    /// <summary>The one kind of Tweener: a value of type T read by a getter and written by a setter.</summary>
    internal sealed class ValueTween<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;      // unclamped linear interpolation
        readonly UnityEngine.Object target;

        internal T startValue;
        internal T endValue;
        internal bool startGiven;                // DOTween.To and From() fix the start; shortcuts read it when they begin

        /// <summary>Optional: adjusts the end once the start is known (shortest-way rotations).</summary>
        internal Func<T, T, T> fixEnd;
        /// <summary>Optional: replaces the plain lerp, e.g. shakes and jumps (start, end, eased progress).</summary>
        internal Func<T, T, float, T> evaluate;
        /// <summary>Optional: called on beginning, once the start value is known (shakes draw their offsets here).</summary>
        internal Action<T> onBegin;

        internal ValueTween(UnityEngine.Object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override UnityEngine.Object Target => target;

        internal override void Begin()
        {
            if (!startGiven) startValue = getter();
            if (fixEnd != null) endValue = fixEnd(startValue, endValue);
            onBegin?.Invoke(startValue);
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
            float eased = duration > 0f ? EaseCurves.Evaluate(ease, progress) : progress;
            if (loopType == LoopType.Incremental) eased += loop;
            T value = evaluate != null ? evaluate(startValue, endValue, eased) : lerp(startValue, endValue, eased);
            setter(value);
        }
    }
}
