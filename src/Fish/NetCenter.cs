using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The connection to the game server: one JSON object a line each way. Lines are received on a
    /// thread of their own and dispatched on the main loop (Update). A lost or refused connection
    /// is reported and tried again every few seconds.
    /// </summary>
    public static class NetCenter
    {
        private const int RetryMs = 3000;

        private static TextWriter writer;
        private static ConcurrentQueue<string> received = new ConcurrentQueue<string>();
        /// <summary>
        /// Counts the connects; a receive thread of an earlier connect stops.
        /// </summary>
        private static int generation;

        /// <summary>
        /// Connects to the host and port of the net settings (assets/settings/net.json).
        /// </summary>
        public static void Connect()
        {
            JObject settings = JObject.Parse(Asset.LoadText("net", "settings"));
            Connect((string)settings["host"], (int)settings["port"]);
        }

        public static void Connect(string host, int port)
        {
            int gen = Interlocked.Increment(ref generation);
            writer = null;
            Thread thread = new Thread(() => Receive(host, port, gen));
            thread.IsBackground = true;
            thread.Start();
        }

        private static void Receive(string host, int port, int gen)
        {
            while (gen == generation)
            {
                try
                {
                    using (TcpClient client = new TcpClient(host, port))
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                    {
                        if (gen != generation)
                        {
                            break;
                        }
                        writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                        Debug.Log("Connected to the game server " + host + ":" + port);
                        string line;
                        while ((line = reader.ReadLine()) != null && gen == generation)
                        {
                            received.Enqueue(line);
                        }
                    }
                    Debug.LogWarning("The game server closed the connection");
                }
                catch (IOException e)
                {
                    Debug.LogWarning("Connection to the game server lost: " + e.Message);
                }
                catch (SocketException e)
                {
                    Debug.LogWarning("No connection to the game server " + host + ":" + port + ": " + e.Message);
                }
                if (gen == generation)
                {
                    writer = null;
                    Thread.Sleep(RetryMs);
                }
            }
        }

        public static void Send(JObject msg)
        {
            TextWriter w = writer;
            if (w == null)
            {
                Debug.LogWarning("Not connected, request dropped: " + msg.ToString(Formatting.None));
                return;
            }
            try
            {
                lock (w)
                {
                    w.WriteLine(msg.ToString(Formatting.None));
                    w.Flush();
                }
            }
            catch (IOException e)
            {
                Debug.LogWarning("Request not sent: " + e.Message);
            }
        }

        /// <summary>
        /// Dispatches what has arrived since the last frame, in order.
        /// </summary>
        public static void Update()
        {
            string line;
            while (received.TryDequeue(out line))
            {
                MsgDispatcher.Dispatch(line);
            }
        }
    }
}
