// Stand-in for the Unity engine (UnityEngine): Time, a game clock that advances 1/30 s (or 1/Application.targetFrameRate) per frame.
namespace UnityEngine
{
    // Every clock here is the game's own, driven by PlayerLoop, so runs repeat exactly.
    public static class Time
    {
        internal static double Step
        {
            get { return 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        internal static double s_Time;          // scaled game time
        private static double s_UnscaledTime;
        private static float s_DeltaTime = (float)Step;
        private static float s_TimeScale = 1f;

        public static float deltaTime
        {
            get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return (float)Step; }
        }

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float unscaledTime
        {
            get { return (float)s_UnscaledTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_UnscaledTime; }
        }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        // FixedUpdate runs on this step of game time, as many times as a frame's time holds;
        // deltaTime is this step during FixedUpdate.
        public static float fixedDeltaTime { get; set; } = 0.02f;
        private static double s_FixedTime;
        private static bool s_InFixedStep;

        // Not a Unity API: true while another fixed step fits in the game time reached.
        internal static bool NextFixedStep()
        {
            s_InFixedStep = s_FixedTime + fixedDeltaTime <= s_Time + 1e-6;
            if (s_InFixedStep)
            {
                s_FixedTime += fixedDeltaTime;
            }
            return s_InFixedStep;
        }

        internal static void Advance()
        {
            frameCount++;
            s_UnscaledTime += Step;
            s_DeltaTime = (float)(Step * s_TimeScale);
            s_Time += Step * s_TimeScale;
        }

        internal static void Reset()
        {
            frameCount = 0;
            s_Time = 0;
            s_UnscaledTime = 0;
            s_TimeScale = 1f;
            s_DeltaTime = (float)Step;
            fixedDeltaTime = 0.02f;
            s_FixedTime = 0;
        }
    }
}
