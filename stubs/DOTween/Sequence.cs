// A small working stand-in for the DOTween tween library (DG.Tweening): Sequence, a timeline of tweens, intervals and callbacks.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Holds tweens and callbacks at fixed times on its own timeline and moves them itself; the tweens inside do
    /// not run on their own.
    /// </summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            internal float time;
            internal Tween tween;               // null for a callback
            internal TweenCallback callback;
            internal bool fired;
        }

        readonly List<Item> items = new List<Item>();
        float joinTime;                         // where the last appended or joined tween starts

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        /// <summary>Adds a tween at the end, or with join at the start of the last added one.</summary>
        internal void Add(Tween tween, bool join)
        {
            if (tween == null || !active || !tween.active || tween.inSequence || started) return;
            float time = join ? joinTime : duration;
            tween.inSequence = true;
            tween.playing = false;
            if (tween.loops < 0) tween.loops = 1;
            items.Add(new Item { time = time, tween = tween });
            duration = Math.Max(duration, time + tween.delay + tween.FullDuration);
            joinTime = time;
        }

        internal void AddCallback(TweenCallback callback)
        {
            items.Add(new Item { time = duration, callback = callback });
        }

        internal override void Begin()
        {
        }

        internal override void Apply(double from, double to)
        {
            Split(from, out int fromLoop, out float fromLocal);
            Split(to, out int toLoop, out float toLocal);
            if (to >= from)
            {
                // A frame longer than several loops only needs the last one or two played out.
                int first = toLoop - fromLoop > 2 ? toLoop - 1 : fromLoop;
                for (int loop = first; loop <= toLoop && active; loop++)
                {
                    if (loop != fromLoop) StartLoop(loop);
                    Drive(loop, loop == toLoop ? toLocal : duration, true);
                }
            }
            else
            {
                for (int loop = fromLoop; loop >= toLoop && active; loop--)
                {
                    Drive(loop, loop == toLoop ? toLocal : 0f, false);
                }
            }
        }

        // A new loop begins: after a Restart the contents go back to their start and the callbacks fire again.
        void StartLoop(int loop)
        {
            if (loopType == LoopType.Yoyo) return;
            Drive(loop, 0f, false);
            foreach (Item item in items) item.fired = false;
        }

        // Brings every tween to the sequence time 'local' of the given loop and fires the callbacks passed on the way.
        void Drive(int loop, float local, bool forward)
        {
            float t = local;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = duration - t;
                forward = !forward;
            }
            if (ease != Ease.Linear && duration > 0f) t = duration * EaseCurves.Evaluate(ease, t / duration);

            if (forward)
            {
                for (int i = 0; i < items.Count && active; i++) DriveItem(items[i], t, true);
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--) DriveItem(items[i], t, false);
            }
        }

        void DriveItem(Item item, float t, bool forward)
        {
            if (item.tween == null)
            {
                if (forward && !item.fired && item.time <= t + Epsilon)
                {
                    item.fired = true;
                    TweenRunner.Invoke(item.callback);
                }
                else if (!forward && item.fired && item.time >= t)
                {
                    item.fired = false;
                }
                return;
            }

            Tween tween = item.tween;
            if (!tween.active || tween.TargetDestroyed) return;
            double childPosition = t - item.time - tween.delay;
            if (!tween.started && childPosition < -Epsilon) return;
            if (childPosition < 0) childPosition = 0;
            float childTotal = tween.FullDuration;
            if (childPosition > childTotal - Epsilon) childPosition = childTotal;
            bool unchanged = tween.started && childPosition == tween.position
                && (tween.complete || childPosition < childTotal);
            if (unchanged) return;
            tween.backwards = childPosition < tween.position;
            tween.MoveTo(childPosition);
        }

        internal override void Stop()
        {
            base.Stop();
            foreach (Item item in items)
            {
                if (item.tween != null) item.tween.Stop();
            }
        }
    }
}
