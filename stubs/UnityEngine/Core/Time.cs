// Stand-in for UnityEngine's Time (Unity engine is not served by any registry): counted in frames of EngineLoop.FrameTime,
// never the wall clock; deltaTime and time are scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static double scaledTime;
        private static double unscaledTimeTotal;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get; private set; } = EngineLoop.FrameTime;
        public static float unscaledDeltaTime { get { return EngineLoop.FrameTime; } }
        public static float time { get { return (float)scaledTime; } }
        public static float unscaledTime { get { return (float)unscaledTimeTotal; } }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeTotal; } }
        public static int frameCount { get; private set; }

        internal static double ScaledTime { get { return scaledTime; } }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = EngineLoop.FrameTime * timeScale;
            unscaledTimeTotal += EngineLoop.FrameTime;
            scaledTime += (double)EngineLoop.FrameTime * timeScale;
        }

        internal static void Reset()
        {
            scaledTime = 0;
            unscaledTimeTotal = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            deltaTime = EngineLoop.FrameTime;
        }
    }
}
