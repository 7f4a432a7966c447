using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Fish.Tests
{
    /// <summary>
    /// The tests' game server and BI collector on this machine: the client is connected to it, and
    /// the requests and BI reports it receives can be read in order.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;
        private HttpListener bi = new HttpListener();
        private BlockingCollection<JObject> reports = new BlockingCollection<JObject>();

        public TestServer()
        {
            listener.Start();
            NetCenter.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            client = listener.AcceptTcpClient();
            client.ReceiveTimeout = 2000;
            reader = new StreamReader(client.GetStream());
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            // Until the client's writer is set, a request would be dropped.
            Thread.Sleep(100);
            bi.Prefixes.Add(new Uri(Config.BIReportUrl()).GetLeftPart(UriPartial.Authority) + "/");
            bi.Start();
            new Thread(CollectReports) { IsBackground = true }.Start();
        }

        private void CollectReports()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = bi.GetContext();
                    reports.Add(JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd()));
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// The next request the client sent.
        /// </summary>
        public JObject Request()
        {
            return JObject.Parse(reader.ReadLine());
        }

        /// <summary>
        /// The next request of that action, passing over others.
        /// </summary>
        public JObject Request(string action)
        {
            JObject request;
            do
            {
                request = Request();
            }
            while ((string)request["params"]["action"] != action);
            return request;
        }

        /// <summary>
        /// Sends the client a message line (single quotes stand for double quotes).
        /// </summary>
        public void Send(string json)
        {
            writer.WriteLine(json.Replace('\'', '"'));
        }

        /// <summary>
        /// The next BI report, or null when none comes within two seconds.
        /// </summary>
        public JObject Report()
        {
            JObject report;
            reports.TryTake(out report, 2000);
            return report;
        }

        /// <summary>
        /// The next BI report of that event, passing over others (a report sent by an earlier
        /// test may arrive late), or null.
        /// </summary>
        public JObject Report(int eventId)
        {
            JObject report;
            do
            {
                report = Report();
            }
            while (report != null && (int)report["event"] != eventId);
            return report;
        }

        public void Dispose()
        {
            bi.Close();
            client.Close();
            listener.Stop();
        }
    }
}
