// Stand-in for Unity's coroutines and what they can wait on: Coroutine, YieldInstruction, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits the given seconds of scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Resumes at the end of the frame, after LateUpdate.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A wait the coroutine checks once per frame until keepWaiting turns false.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    // Waits the given seconds of real (unscaled) time.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly double waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            waitUntil = Time.realtimeValue + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeValue + 1e-6 < waitUntil; }
        }
    }

    // Something the engine finishes later; here on the frame after it was started.
    public class AsyncOperation : YieldInstruction
    {
        internal int doneOnFrame;
        private bool m_IsDone;

        internal AsyncOperation()
        {
            doneOnFrame = Time.frameCount + 1;
            Coroutines.pendingOperations.Add(this);
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        internal void Finish()
        {
            m_IsDone = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_Asset;

        internal ResourceRequest(Object asset)
        {
            m_Asset = asset;
        }

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        // The routine and the nested routines it is waiting for, innermost last.
        private readonly List<IEnumerator> stack = new List<IEnumerator>();
        private object waitingFor;
        private int yieldedOnFrame;
        private bool yieldedAtEndOfFrame;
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

        // Whether the thing it waits for is over, in this part of the frame.
        internal bool IsReady(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame)
            {
                return endOfFrame && (Time.frameCount > yieldedOnFrame || !yieldedAtEndOfFrame);
            }
            if (endOfFrame)
            {
                return false;
            }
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
        internal void Step(bool endOfFrame)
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
                yieldedAtEndOfFrame = endOfFrame;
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
            coroutine.Step(false);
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

        // After Update (endOfFrame false) or after LateUpdate (endOfFrame true).
        internal static void Run(bool endOfFrame)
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
                if (coroutine.IsReady(endOfFrame))
                {
                    coroutine.Step(endOfFrame);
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
                    operation.Finish();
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
