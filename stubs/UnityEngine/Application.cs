// Stand-in for the Unity engine (UnityEngine): Application (paths, platform, quit, log event).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // Raised for every Debug log line.
        public static event LogCallback logMessageReceived;

        private static string s_PersistentDataPath;
        private static string s_StreamingAssetsPath;
        private static string s_CreatedPath;

        // Settable by the host (null = default: "persistent" beside the program, created on demand).
        public static string persistentDataPath
        {
            get
            {
                string path = s_PersistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "persistent");
                if (path != s_CreatedPath)
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                        s_CreatedPath = path;
                    }
                    catch (Exception)
                    {
                        // left to whoever writes there
                    }
                }
                return path;
            }
            set { s_PersistentDataPath = value; }
        }

        // Settable by the host (null = default: "assets" beside the program).
        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? Path.Combine(AppContext.BaseDirectory, "assets"); }
            set { s_StreamingAssetsPath = value; }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        // Sets PlayerLoop.QuitRequested and calls OnApplicationQuit; the host ends the program.
        public static void Quit()
        {
            PlayerLoop.Quit();
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }
    }
}
