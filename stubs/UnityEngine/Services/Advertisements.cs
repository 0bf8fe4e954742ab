// Plain stand-in for Unity's ads service (UnityEngine.Advertisements): no ad is ever ready, unless a test sets the stand-in's knobs.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Stand-in only: whether an ad is ready (default: none) and how a shown ad ends. Only tests set them.
        public static bool StandInAdReady;
        public static ShowResult StandInResult = ShowResult.Skipped;

        // Stand-in only: back to no ad; called by EngineLoop.Reset().
        public static void StandInReset()
        {
            StandInAdReady = false;
            StandInResult = ShowResult.Skipped;
        }

        public static bool IsReady(string placementId) => StandInAdReady;

        // Answers at once: StandInResult when an ad is ready, else Failed.
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = StandInAdReady ? StandInResult : ShowResult.Failed;
            options?.resultCallback?.Invoke(result);
        }
    }
}
