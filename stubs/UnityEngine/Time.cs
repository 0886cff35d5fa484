// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Time advances with each FrameDriver.Step; realtimeSinceStartup is the wall clock since the start.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static float s_levelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static int renderedFrameCount { get { return frameCount; } }
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int captureFramerate { get; set; }
        public static float timeSinceLevelLoad { get { return time - s_levelLoadTime; } }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

        internal static void BeginFrame(float unscaled)
        {
            unscaledDeltaTime = unscaled;
            unscaledTime += unscaled;
            deltaTime = System.Math.Min(unscaled, maximumDeltaTime) * timeScale;
            time += deltaTime;
            smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = smoothDeltaTime = 0f;
            frameCount = 0;
            s_levelLoadTime = 0f;
        }
    }
}
