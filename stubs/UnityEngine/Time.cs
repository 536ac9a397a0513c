// Stand-in for UnityEngine.Time: a clock that moves only when Engine steps a frame, never with the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime
        {
            get => Engine.FixedStep;
            set => Engine.FixedStep = value;
        }

        public static float fixedTime => time;

        public static float smoothDeltaTime => deltaTime;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup => unscaledTime;

        public static float timeSinceLevelLoad => time - levelLoadTime;

        private static float levelLoadTime;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void MarkLevelLoad() => levelLoadTime = time;

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
