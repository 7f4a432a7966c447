// Stand-in for the Unity engine (UnityEngine.Apple.ReplayKit): the phone's screen recorder, a device
// here: it keeps each call and whether it records; nothing is captured.
using System.Collections.Generic;

namespace UnityEngine.Apple.ReplayKit
{
    public static class ReplayKit
    {
        /// <summary>
        /// Not a Unity API: every call made, in order.
        /// </summary>
        public static List<string> calls = new List<string>();

        private static bool s_Recording;
        private static bool s_RecordingAvailable;
        private static string s_LastError = "";

        public static bool APIAvailable
        {
            get { return true; }
        }

        public static bool isRecording
        {
            get { return s_Recording; }
        }

        // A stopped recording is kept until the next one starts.
        public static bool recordingAvailable
        {
            get { return s_RecordingAvailable; }
        }

        public static string lastError
        {
            get { return s_LastError; }
        }

        public static bool StartRecording(bool enableMicrophone = false, bool enableCamera = false)
        {
            calls.Add("StartRecording");
            if (s_Recording)
            {
                s_LastError = "A recording is already in progress";
                return false;
            }
            s_Recording = true;
            s_RecordingAvailable = false;
            return true;
        }

        public static bool StopRecording()
        {
            calls.Add("StopRecording");
            if (!s_Recording)
            {
                s_LastError = "No recording in progress";
                return false;
            }
            s_Recording = false;
            s_RecordingAvailable = true;
            return true;
        }
    }
}
