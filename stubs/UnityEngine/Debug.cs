// Stand-in for the Unity engine (UnityEngine): Debug logging to the console.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    // Lines go to Console.Out as "[Log] ...", "[Warning] ..." or "[Error] ..." (errors, asserts
    // and exceptions), and to Application.logMessageReceived.
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        public static void Log(object message)
        {
            Write(LogType.Log, Text(message), "");
        }

        /// <summary>
        /// The context argument is dropped here and in the other overloads that take one; in Unity
        /// it lets the editor console select that object when the message is clicked.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, Text(message), "");
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, Text(message), "");
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, Format(format, args), "");
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, Format(format, args), "");
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, Format(format, args), "");
        }

        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            string condition = exception.GetType().Name + ": " + exception.Message;
            string stackTrace = exception.StackTrace ?? "";
            Write(LogType.Exception, condition, stackTrace, exception.ToString());
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        /// <summary>
        /// Always checked in this stub, whereas Unity marks Debug.Assert conditional on
        /// UNITY_ASSERTIONS, so its calls vanish from builds without that symbol.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed", "");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write(LogType.Assert, Text(message), "");
            }
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static string Format(string format, object[] args)
        {
            // A malformed format string logs the raw format here, while Unity's LogFormat lets the
            // FormatException reach the caller.
            try
            {
                return string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                return format;
            }
        }

        private static void Write(LogType type, string condition, string stackTrace, string consoleText = null)
        {
            string prefix = type == LogType.Log ? "[Log] " : type == LogType.Warning ? "[Warning] " : "[Error] ";
            lock (s_Lock)
            {
                Console.Out.WriteLine(prefix + (consoleText ?? condition));
                try
                {
                    Application.RaiseLog(condition, stackTrace, type);
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("[Error] a log handler threw: " + e);
                }
            }
        }
    }
}
