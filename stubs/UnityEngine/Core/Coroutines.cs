// Stand-in for Unity's coroutines and what they can wait on: Coroutine, WaitForSeconds, WaitForSecondsRealtime, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Waits the given seconds of scaled time.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Waits the given seconds of real (unscaled) time: a nested routine that goes on once per frame until then.
    public class WaitForSecondsRealtime : IEnumerator
    {
        /// <summary>
        /// Unity's WaitForSecondsRealtime derives from CustomYieldInstruction and exposes waitTime
        /// and keepWaiting, while this stub implements IEnumerator directly and has neither.
        /// </summary>
        private readonly double waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            waitUntil = Time.realtimeValue + time;
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return Time.realtimeValue + 1e-6 < waitUntil;
        }

        void IEnumerator.Reset()
        {
        }
    }

    // Something the engine finishes later; here on the frame after it was started.
    public class AsyncOperation
    {
        internal int doneOnFrame;
        /// <summary>
        /// In this stub isDone is internal and there is no progress or completed event, whereas
        /// Unity's AsyncOperation exposes all three publicly.
        /// </summary>
        internal bool isDone;

        internal AsyncOperation()
        {
            doneOnFrame = Time.frameCount + 1;
            Coroutines.pendingOperations.Add(this);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object assetValue;

        internal ResourceRequest(Object asset)
        {
            assetValue = asset;
        }

        public Object asset
        {
            get { return assetValue; }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        // The routine and the nested routines it is waiting for, innermost last.
        private readonly List<IEnumerator> stack = new List<IEnumerator>();
        private object waitingFor;
        private int yieldedOnFrame;
        private double resumeAtTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Add(routine);
        }

        internal void Stop()
        {
            done = true;
        }

        // Whether the thing it waits for is over.
        internal bool IsReady()
        {
            if (waitingFor is Coroutine)
            {
                return ((Coroutine)waitingFor).done;
            }
            if (waitingFor is AsyncOperation)
            {
                return ((AsyncOperation)waitingFor).isDone;
            }
            if (Time.frameCount <= yieldedOnFrame)
            {
                return false;
            }
            if (waitingFor is WaitForSeconds)
            {
                return Time.timeValue + 1e-6 >= resumeAtTime;
            }
            return true;
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack[stack.Count - 1];
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.RemoveAt(stack.Count - 1);
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Add(nested);
                    continue;
                }
                waitingFor = current;
                yieldedOnFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    resumeAtTime = Time.timeValue + ((WaitForSeconds)current).seconds;
                }
                return;
            }
            done = true;
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutine.Step();
            if (!coroutine.done)
            {
                running.Add(coroutine);
            }
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in running)
            {
                if (ReferenceEquals(coroutine.owner, owner) && ReferenceEquals(coroutine.routine, routine))
                {
                    coroutine.Stop();
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in running)
            {
                if (ReferenceEquals(coroutine.owner, owner))
                {
                    coroutine.Stop();
                }
            }
        }

        // After Update.
        internal static void Run()
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.done)
                {
                    continue;
                }
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.Stop();
                    continue;
                }
                if (coroutine.IsReady())
                {
                    coroutine.Step();
                }
            }
            running.RemoveAll(c => c.done);
        }

        // At the start of a frame: operations started on an earlier frame are done.
        internal static void FinishOperations()
        {
            foreach (AsyncOperation operation in pendingOperations.ToArray())
            {
                if (Time.frameCount >= operation.doneOnFrame)
                {
                    operation.isDone = true;
                    pendingOperations.Remove(operation);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine coroutine in running)
            {
                coroutine.Stop();
            }
            running.Clear();
            pendingOperations.Clear();
        }
    }
}
