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
        private static float m_TimeScale = 1f;
        private static float m_FixedDeltaTime = 0.02f;
        private static int m_FrameCount;

        // During FixedUpdate, the fixed step's time and length, as in Unity.
        public static float time
        {
            get { return (float)(inFixedUpdate ? fixedTimeValue : timeValue); }
        }

        public static float deltaTime
        {
            get { return inFixedUpdate ? m_FixedDeltaTime : deltaTimeValue; }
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
            get { return (float)realtimeValue; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(timeValue - levelLoadTimeValue); }
        }

        public static float fixedDeltaTime
        {
            get { return m_FixedDeltaTime; }
            set { m_FixedDeltaTime = value; }
        }

        public static float timeScale
        {
            get { return m_TimeScale; }
            // A negative scale is ignored, as the engine does.
            set
            {
                if (value >= 0f)
                {
                    m_TimeScale = value;
                }
            }
        }

        public static int frameCount
        {
            get { return m_FrameCount; }
        }

        internal static void Advance(float seconds)
        {
            m_FrameCount++;
            unscaledDeltaTimeValue = seconds;
            deltaTimeValue = seconds * m_TimeScale;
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
            m_TimeScale = 1f;
            m_FixedDeltaTime = 0.02f;
            m_FrameCount = 0;
        }
    }
}
