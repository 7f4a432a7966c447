using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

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
        /// Milliseconds of the game's clock, for timing what the player does.
        /// </summary>
        public static long Tick
        {
            get { return (long)(Time.realtimeSinceStartup * 1000); }
        }

        /// <summary>
        /// The server's clock in seconds.
        /// </summary>
        public static long GetTimeStamp()
        {
            return GetServerNowTime() / 1000;
        }

        /// <summary>
        /// The server's clock in milliseconds.
        /// </summary>
        public static long GetServerNowTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Turns the point about the pivot by the angle in radians, anticlockwise.
        /// </summary>
        public static void Rotate(ref Vector2 point, Vector2 pivot, float radians)
        {
            float cos = Mathf.Cos(radians);
            float sin = Mathf.Sin(radians);
            Vector2 d = point - pivot;
            point = pivot + new Vector2(d.x * cos - d.y * sin, d.x * sin + d.y * cos);
        }

        private static double roomTimeOffset;

        /// <summary>
        /// Sets the room's clock (seconds) as the server gives it; the game's clock runs it on.
        /// </summary>
        public static void SetServerTime(double seconds)
        {
            roomTimeOffset = seconds - Time.time;
        }

        /// <summary>
        /// The room's clock in seconds, less the seconds the fish spent frozen: on it, a fish's
        /// time on its path is this minus the time it entered.
        /// </summary>
        public static double GetServerTimeElapse(double frozenTime)
        {
            return roomTimeOffset + Time.time - frozenTime;
        }

        /// <summary>
        /// A count as shown: below 10000 as it is, above in units of 万 with one decimal, e.g.
        /// 15300 gives "1.5万".
        /// </summary>
        public static string AbbrWan(long count)
        {
            if (count < 10000)
            {
                return count.ToString();
            }
            return (count / 1000 / 10.0).ToString("0.#") + "万";
        }

        /// <summary>
        /// The item a server name ("user:chip", "item:13101" ...) stands for, or null.
        /// </summary>
        public static Config.Item GetItem(string name)
        {
            return Config.GetItem(Config.GetItemId(name));
        }

        /// <summary>
        /// A gain as shown, in 万 above 10000.
        /// </summary>
        public static string GetGainNumberString(long count)
        {
            return AbbrWan(count);
        }

        /// <summary>
        /// Greys a graphic out, as for a button that can't be used; with children, the graphics
        /// under it too.
        /// </summary>
        public static void SetGray(UnityEngine.UI.Graphic graphic, bool children = false)
        {
            SetColor(graphic, children, Color.gray);
        }

        public static void SetNormal(UnityEngine.UI.Graphic graphic, bool children = false)
        {
            SetColor(graphic, children, Color.white);
        }

        private static void SetColor(UnityEngine.UI.Graphic graphic, bool children, Color color)
        {
            UnityEngine.UI.Graphic[] graphics = children ? graphic.GetComponentsInChildren<UnityEngine.UI.Graphic>() : new[] { graphic };
            foreach (UnityEngine.UI.Graphic g in graphics)
            {
                g.color = color;
            }
        }

        /// <summary>
        /// An amount in at most maxLength characters: as it is, else in 万, else in 亿.
        /// </summary>
        public static string MoneyFormat(long count, int maxLength)
        {
            string text = count.ToString();
            if (text.Length <= maxLength)
            {
                return text;
            }
            text = (count / 10000) + "万";
            if (text.Length <= maxLength)
            {
                return text;
            }
            return (count / 100000000) + "亿";
        }

        /// <summary>
        /// Destroys every child of the node (at the end of the frame).
        /// </summary>
        public static void ClearChildren(Transform node)
        {
            foreach (Transform child in node)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        private static HttpClient http = new HttpClient();

        /// <summary>
        /// Downloads the share picture to the sandbox (beauty_share.png), where the SDK's picture
        /// share reads it.
        /// </summary>
        public static void HttpImgPngToNative(string url)
        {
            string path = System.IO.Path.Combine(Application.persistentDataPath, "beauty_share.png");
            http.GetByteArrayAsync(url).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Debug.LogWarning("Share picture not downloaded: " + task.Exception.GetBaseException().Message);
                    return;
                }
                File.WriteAllBytes(path, task.Result);
            });
        }
    }
}
