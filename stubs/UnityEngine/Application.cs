// Stand-in for the Unity engine (UnityEngine): Application (paths, the target frame rate, the log event,
// opening an address and quitting). There is no browser here: an address opened is kept.
using System;
using System.IO;

namespace UnityEngine
{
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

        // The frames a second the frame loop keeps (Time's step); -1, as in Unity, is the platform's
        // default, 30.
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The address last opened (OpenURL), or null.
        /// </summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }

        // Ends the host's frame loop (PlayerLoop.QuitRequested).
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
