// Stand-in for the Unity engine (UnityEngine.Apple.ReplayKit): the phone's screen recorder. This
// device has no recording service: each call is kept, nothing records and the calls answer false.
using System.Collections.Generic;

namespace UnityEngine.Apple.ReplayKit
{
    public static class ReplayKit
    {
        /// <summary>
        /// Not a Unity API: every call made, in order.
        /// </summary>
        public static List<string> calls = new List<string>();

        public static bool APIAvailable
        {
            get { return false; }
        }

        public static bool isRecording
        {
            get { return false; }
        }

        public static string lastError
        {
            get { return "ReplayKit is not available on this device"; }
        }

        public static bool StartRecording(bool enableMicrophone = false, bool enableCamera = false)
        {
            calls.Add("StartRecording");
            return false;
        }

        public static bool StopRecording()
        {
            calls.Add("StopRecording");
            return false;
        }
    }
}
