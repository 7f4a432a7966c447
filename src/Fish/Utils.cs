using System;

namespace Fish
{
    public static class Utils
    {
        public static int[] StrArr2IntArr(string[] arr)
        {
            int[] result = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                result[i] = int.Parse(arr[i]);
            }
            return result;
        }

        /// <summary>
        /// The server's clock in milliseconds.
        /// </summary>
        public static long GetServerNowTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
