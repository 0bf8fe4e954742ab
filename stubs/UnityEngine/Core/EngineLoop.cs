// Stand-in only (no Unity counterpart): the player loop the engine runs each frame, and the reset between tests.
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static bool inFrame;

        // One frame: Start for new scripts, FixedUpdate in fixed steps (each followed by the trigger check), Update,
        // coroutines, LateUpdate, then the destroys and a scene load asked for in the frame.
        public static void Frame(float seconds)
        {
            inFrame = true;
            try
            {
                Time.Advance(seconds);
                Input.AdvanceFrame();
                Coroutines.FinishOperations();
                RunStarts();
                while (Time.fixedTimeValue + Time.fixedDeltaTime <= Time.timeValue + 1e-9)
                {
                    Time.fixedTimeValue += Time.fixedDeltaTime;
                    Time.inFixedUpdate = true;
                    try
                    {
                        Call(Phase.FixedUpdate);
                        Physics.RunTriggers();
                    }
                    finally
                    {
                        Time.inFixedUpdate = false;
                    }
                }
                RunStarts();
                Call(Phase.Update);
                Coroutines.Run();
                Call(Phase.LateUpdate);
                World.RunDestroyQueue();
                SceneManager.RunPendingLoad();
                World.Compact();
            }
            finally
            {
                inFrame = false;
            }
        }

        // Destroys every object (DontDestroyOnLoad ones too) and clears time, input, resources, scenes,
        // PlayerPrefs in memory (read again from the file on next use) and the service stand-ins.
        public static void Reset()
        {
            World.Clear();
            Coroutines.Clear();
            Physics.Clear();
            Time.Clear();
            Input.Clear();
            Resources.Clear();
            SceneManager.Clear();
            PlayerPrefs.Clear();
            Application.Clear();
            StandInStore.Reset();
            Advertisement.StandInReset();
        }

        private enum Phase
        {
            FixedUpdate,
            Update,
            LateUpdate,
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in World.behaviours.ToArray())
            {
                if (behaviour.live && !behaviour.startCalled && !behaviour.destroyed)
                {
                    behaviour.startCalled = true;
                    Messages.Send(behaviour, Messages.For(behaviour).Start);
                }
            }
        }

        private static void Call(Phase phase)
        {
            foreach (MonoBehaviour behaviour in World.behaviours.ToArray())
            {
                if (!behaviour.live || !behaviour.startCalled || behaviour.destroyed)
                {
                    continue;
                }
                Messages.Set messages = Messages.For(behaviour);
                switch (phase)
                {
                    case Phase.FixedUpdate:
                        Messages.Send(behaviour, messages.FixedUpdate);
                        break;
                    case Phase.Update:
                        Messages.Send(behaviour, messages.Update);
                        break;
                    case Phase.LateUpdate:
                        Messages.Send(behaviour, messages.LateUpdate);
                        break;
                }
            }
        }
    }
}
