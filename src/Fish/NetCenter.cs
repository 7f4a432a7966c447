using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The connection to the game server: one JSON object a line each way.
    /// </summary>
    public static class NetCenter
    {
        private static System.IO.TextWriter writer;

        public static void Send(JObject msg)
        {
            if (writer == null)
            {
                Debug.LogWarning("Not connected, request dropped: " + msg.ToString(Formatting.None));
                return;
            }
            lock (writer)
            {
                writer.WriteLine(msg.ToString(Formatting.None));
                writer.Flush();
            }
        }
    }
}
