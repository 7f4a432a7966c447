// Stand-in for the MotionFramework library (MotionFramework.IO): string-to-value conversion, the only member the game calls.
using System;
using System.Collections.Generic;

namespace MotionFramework.IO
{
    public static class StringConvert
    {
        /// <summary>
        /// Splits the text on the separator, skips empty parts and converts each part to T with the
        /// current culture.
        /// </summary>
        public static List<T> StringToValueList<T>(string str, char separator)
        {
            List<T> result = new List<T>();
            if (string.IsNullOrEmpty(str))
            {
                return result;
            }
            foreach (string part in str.Split(separator))
            {
                if (part.Length > 0)
                {
                    result.Add((T)Convert.ChangeType(part, typeof(T)));
                }
            }
            return result;
        }
    }
}
