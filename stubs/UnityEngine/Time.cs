// Stand-in for UnityEngine.Time (Unity engine): frame time advanced by a fixed step each frame the host runs.
namespace UnityEngine
{
    public static class Time
    {
        static float levelLoadTime;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void Advance()
        {
            float step = EngineLoop.FrameStep;
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            // Steps with frames here; Unity's follows the real clock.
            realtimeSinceStartup += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }
    }
}
