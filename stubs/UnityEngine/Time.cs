// Stand-in for Unity's Time: follows the frames of PlayerLoop (1/60 s each).
namespace UnityEngine
{
    public static class Time
    {
        static float s_time, s_unscaledTime, s_deltaTime, s_unscaledDeltaTime;
        static int s_frameCount;
        static float s_fixedDeltaTime = 0.02f;

        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        /// <summary>
        /// Counts summed frame times here, not wall-clock time as in Unity, so it only advances in
        /// BeginFrame.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_unscaledTime; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float fixedDeltaTime { get { return s_fixedDeltaTime; } set { s_fixedDeltaTime = value; } }

        internal static void BeginFrame(float frameTime)
        {
            s_frameCount++;
            s_unscaledDeltaTime = frameTime;
            s_unscaledTime += frameTime;
            s_deltaTime = frameTime;
            s_time += s_deltaTime;
        }
        internal static void Reset()
        {
            s_time = s_unscaledTime = s_deltaTime = s_unscaledDeltaTime = 0f;
            s_frameCount = 0;
            s_fixedDeltaTime = 0.02f;
        }
    }
}
