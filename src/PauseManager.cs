using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses and resumes gameplay through TimeScaleManager's timeDependentPause and tells every
/// IPauseListener in the scene.
/// </summary>
public static class PauseManager
{
    /// <summary>
    /// The flag is not used: no pause menu exists.
    /// </summary>
    public static void Pause(bool showMenu)
    {
        TimeScaleManager.Instance.timeDependentPause = true;

        foreach (IPauseListener listener in PauseListeners())
        {
            listener.OnPause();
            ITimeScaleIndepedentPausable pausable = listener as ITimeScaleIndepedentPausable;
            if (pausable != null)
            {
                pausable.UpdatePaused();
            }
        }
    }

    /// <summary>
    /// Does nothing when the game is not paused, so resuming without a pause is harmless.
    /// </summary>
    public static void Resume()
    {
        if (!TimeScaleManager.Instance.timeDependentPause)
        {
            return;
        }

        TimeScaleManager.Instance.timeDependentPause = false;

        foreach (IPauseListener listener in PauseListeners())
        {
            listener.OnResume();
            ITimeScaleIndepedentPausable pausable = listener as ITimeScaleIndepedentPausable;
            if (pausable != null)
            {
                pausable.UpdateResumed();
            }
        }
    }

    public static void TogglePause()
    {
        if (TimeScaleManager.Instance.timeDependentPause)
        {
            Resume();
        }
        else
        {
            Pause(true);
        }
    }

    // Nothing registers with the manager, so the listeners are looked up in the scene each time.
    static List<IPauseListener> PauseListeners()
    {
        List<IPauseListener> listeners = new List<IPauseListener>();
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            IPauseListener listener = behaviour as IPauseListener;
            if (listener != null)
            {
                listeners.Add(listener);
            }
        }
        return listeners;
    }
}
