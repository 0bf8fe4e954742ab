// A small working stand-in for the DOTween tween library (DG.Tweening): the list of running tweens and the hidden object that advances them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Keeps the running top-level tweens and advances them from the hidden updater.</summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenUpdater updater;

        internal static void Add(Tween tween)
        {
            EnsureUpdater();
            tweens.Add(tween);
        }

        // The updater lives on a hidden object kept across scene loads. If something destroyed it (the world was
        // cleared), the tweens it drove belong to that old world and are dropped.
        static void EnsureUpdater()
        {
            if ((object)updater != null && updater != null) return;
            if ((object)updater != null) tweens.Clear();
            GameObject holder = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(holder);
            updater = holder.AddComponent<TweenUpdater>();
        }

        /// <summary>Advances the tweens of one update type; those ignoring the time scale on unscaled time.</summary>
        internal static void Update(UpdateType updateType, float deltaTime, float unscaledDeltaTime)
        {
            // Tweens created during this pass (e.g. in an OnComplete) start with the next one.
            int count = tweens.Count;
            for (int i = 0; i < count && i < tweens.Count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.active || tween.inSequence || tween.updateType != updateType) continue;
                try
                {
                    tween.Tick(tween.ignoresTimeScale ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    // A tween whose setter fails (its target is gone) is dropped.
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e);
                    tween.Stop();
                }
            }
            tweens.RemoveAll(t => !t.active || t.inSequence);
        }

        /// <summary>Runs a tween callback; an exception in it is logged and the tween goes on.</summary>
        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an exception in a tween callback was caught: " + e);
            }
        }
    }

    /// <summary>The hidden component that advances the tweens in the engine's Update and FixedUpdate.</summary>
    internal sealed class TweenUpdater : MonoBehaviour
    {
        void Update()
        {
            TweenRunner.Update(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime);
        }

        void FixedUpdate()
        {
            // Inside FixedUpdate the engine reports the fixed step as deltaTime.
            TweenRunner.Update(UpdateType.Fixed, Time.deltaTime, Time.deltaTime);
        }
    }
}
