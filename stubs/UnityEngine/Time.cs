// Stand-in for the Unity engine: Time, advanced by EngineHost.Step (1/60 s of real time a frame, scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, fixedNow, real;
        internal static bool inFixed;
        static float dt;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Defaults to the host's frame time rather than Unity's 0.02 s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = EngineHost.FrameTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        /// <summary>
        /// Gives the unsmoothed frame step, while Unity averages recent deltaTime values.
        /// </summary>
        public static float smoothDeltaTime => dt;
        public static float time => (float)(inFixed ? fixedNow : now);
        public static float fixedTime => (float)fixedNow;
        public static float realtimeSinceStartup => (float)real;

        internal static void Reset() { now = fixedNow = real = 0; dt = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = EngineHost.FrameTime; inFixed = false; }
        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = EngineHost.FrameTime;
            real += unscaledDeltaTime;
            dt = unscaledDeltaTime * timeScale;
            now += dt;
        }
        internal static bool NextFixedStep()
        {
            inFixed = fixedDeltaTime > 0f && fixedNow + fixedDeltaTime <= now + 1e-7;
            if (inFixed) fixedNow += fixedDeltaTime;
            return inFixed;
        }
    }
}
