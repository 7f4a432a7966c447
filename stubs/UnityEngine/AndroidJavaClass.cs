// Stand-in for the Unity engine (UnityEngine): the bridge to the phone's native (Java) classes. There
// is no phone here: each static call is kept, as "Class.method(arg, ...)"; a call that returns a
// value answers what answers holds for its method (the phone's settings: notifications allowed),
// else the type's default. A share is answered when its share sheet closes, in the next frame, as
// the SDK does: it sends the game object "Framework4Unity" an OnSdkEvent message (UnitySendMessage)
// naming the event, what answers holds for the share method, else weixin_share_success_ret.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        /// <summary>
        /// Every native call made, in order.
        /// </summary>
        public static List<string> calls = new List<string>();

        /// <summary>
        /// The answers of the native methods, by method name; the host or a test may change them.
        /// </summary>
        public static Dictionary<string, object> answers = new Dictionary<string, object>() { { "isAllowedNotification", 1 } };

        private static readonly string[] s_ShareMethods = { "shareUrl", "shareVideo", "sharePic" };

        // The answers sent by the native side, delivered at the next frame.
        internal static readonly List<string> s_Messages = new List<string>();

        private string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            calls.Add(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
            if (s_ShareMethods.Contains(methodName))
            {
                object answer;
                s_Messages.Add(answers.TryGetValue(methodName, out answer) ? (string)answer : "weixin_share_success_ret");
            }
        }

        // Not a Unity API: the frame loop hands the receiver what the native side sent.
        internal static void DeliverMessages()
        {
            string[] due = s_Messages.ToArray();
            s_Messages.Clear();
            GameObject receiver = GameObject.Find("Framework4Unity");
            if (receiver == null)
            {
                return;
            }
            foreach (string message in due)
            {
                foreach (MonoBehaviour mb in receiver.GetComponents<MonoBehaviour>())
                {
                    MethodInfo method = mb.GetType().GetMethod("OnSdkEvent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                    try
                    {
                        method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new object[] { message }, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            object answer;
            return answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
        }
    }
}
