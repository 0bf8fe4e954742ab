// Stand-in for UnityEngine.Time: the clock that EngineLoop.Frame advances (scaled, unscaled and fixed-step times).
namespace UnityEngine
{
    public static class Time
    {
        // Kept in double so long runs don't drift; the engine's API gives floats.
        internal static double timeValue;
        internal static double unscaledTimeValue;
        internal static double realtimeValue;
        internal static double fixedTimeValue;
        internal static double levelLoadTimeValue;
        internal static float deltaTimeValue;
        internal static float unscaledDeltaTimeValue;
        internal static bool inFixedUpdate;
        internal static int frameCount;
        /// <summary>
        /// Fixed at Unity's default of 0.02 s, while in Unity fixedDeltaTime is a public property
        /// that scripts can set.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        private static float timeScaleValue = 1f;

        // During FixedUpdate, the fixed step's time and length, as in Unity.
        public static float time
        {
            get { return (float)(inFixedUpdate ? fixedTimeValue : timeValue); }
        }

        public static float deltaTime
        {
            get { return inFixedUpdate ? fixedDeltaTime : deltaTimeValue; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledTimeValue; }
        }

        public static float unscaledDeltaTime
        {
            get { return unscaledDeltaTimeValue; }
        }

        public static float realtimeSinceStartup
        {
            // Sums only the seconds given to Advance, not real wall-clock time as in Unity.
            get { return (float)realtimeValue; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(timeValue - levelLoadTimeValue); }
        }

        public static float timeScale
        {
            get { return timeScaleValue; }
            // A negative scale is ignored, as the engine does.
            set
            {
                if (value >= 0f)
                {
                    timeScaleValue = value;
                }
            }
        }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTimeValue = seconds;
            deltaTimeValue = seconds * timeScaleValue;
            timeValue += deltaTimeValue;
            unscaledTimeValue += seconds;
            realtimeValue += seconds;
        }

        internal static void Clear()
        {
            timeValue = 0;
            unscaledTimeValue = 0;
            realtimeValue = 0;
            fixedTimeValue = 0;
            levelLoadTimeValue = 0;
            deltaTimeValue = 0f;
            unscaledDeltaTimeValue = 0f;
            inFixedUpdate = false;
            timeScaleValue = 1f;
            frameCount = 0;
        }
    }
}
