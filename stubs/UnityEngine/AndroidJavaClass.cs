// Stand-in for the Unity engine (UnityEngine): the bridge to the phone's native (Java) classes. There
// is no phone here: each static call is kept, as "Class.method(arg, ...)", and answers the type's
// default.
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

        private string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            calls.Add(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
        }
    }
}
