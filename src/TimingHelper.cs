/*
 * Runs an action once after a delay. Each call creates its own GameObject, attaches a TimingHelper
 * and runs a coroutine on it. That object is destroyed once the wait ends. Cancel only suppresses
 * the action: the wait still runs to the end, IsWaitingToFire stays true until then, and the
 * object is destroyed as usual.
 */
using System;
using System.Collections;
using UnityEngine;

// Schedules the execution of an action after a certain delay.
// Call Cancel() to cease execution of a delayed call.
// Can be used with Timescale = 0, since it measures real time.
public class TimingHelper : MonoBehaviour
{
    private bool waitingToFire;
    private bool cancelled;

    public void Cancel()
    {
        cancelled = true;
    }

    public bool IsWaitingToFire()
    {
        return waitingToFire;
    }

    public static TimingHelper PerformAction(float delay, bool realtime, Action action)
    {
        // The new object belongs to the active scene, so loading a scene that removes it stops the
        // coroutine and the action never runs.
        GameObject gameObject = new GameObject();
        gameObject.name = "Timing Helper";
        TimingHelper timingHelper = gameObject.AddComponent<TimingHelper>();

        timingHelper.StartCoroutine(timingHelper.PerformAction(action, delay, realtime));
        return timingHelper;
    }

    public static TimingHelper PerformActionAfterDelay(float delay, Action action)
    {
        return PerformAction(delay, false, action);
    }

    public static TimingHelper PerformActionAfterRealTimeDelay(float delay, Action action)
    {
        return PerformAction(delay, true, action);
    }

    private IEnumerator PerformAction(Action action, float delay, bool realtime)
    {
        waitingToFire = true;
        
        if (realtime)
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        else
        {
            // Scaled time: at timeScale 0 this wait never ends.
            yield return new WaitForSeconds(delay);
        }

        // Calling Cancel after the action has already run has no effect.
        if (!cancelled)
        {
            action();
        }
        
        waitingToFire = false;
        Destroy(gameObject);
    }
}
