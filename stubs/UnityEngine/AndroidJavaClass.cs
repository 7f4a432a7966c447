// Stand-in for the Unity engine (UnityEngine): the bridge to the phone's native (Java) classes. There
// is no phone here: each static call is kept, as "Class.method(arg, ...)"; a call that returns a
// value answers what answers holds for its method (the phone's settings: notifications allowed),
// else the type's default.
using System.Collections.Generic;
using System.Linq;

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

        private string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            calls.Add(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            object answer;
            return answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
        }
    }
}
