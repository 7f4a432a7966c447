/*
 * Connects NetCenter to a loopback TcpListener on a port the OS picks and plays the server side by
 * hand. Replies are written as one JSON line each, and the client's requests are read back line by
 * line. The test resets the bag and the worn wing and sends an item update. It then pumps
 * PlayerLoop frames until the item shows up, because received replies are handled on the main
 * loop.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class NetTests
    {
        [Fact]
        public void RepliesArriveOnTheMainLoopAndRequestsGoOutAsLines()
        {
            Boot.Start();
            // With an empty bag and no worn wing, the 13901 item in the update is handled as a new
            // wing.
            Bag.inst.SetBagInfo(new MsgItemList(JObject.Parse("{'result':{'tabs':[{'items':[]}]}}".Replace('\'', '"'))));
            Wing.inst.dressedWingId = 0;
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            NetCenter.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient server = listener.AcceptTcpClient())
            {
                StreamReader reader = new StreamReader(server.GetStream());
                StreamWriter writer = new StreamWriter(server.GetStream()) { AutoFlush = true };
                writer.WriteLine("{'msgId':1002,'result':{'userId':0,'itm':{'item:13111':4,'item:13901':1}}}".Replace('\'', '"'));
                // Waits up to 300 frames 10 ms apart, about 3 s, for the reply to be read and
                // handled.
                for (int i = 0; i < 300 && Bag.inst.GetItemInfoById(3111) == null; i++)
                {
                    Thread.Sleep(10);
                    PlayerLoop.RunFrame();
                }
                // item:13111 lands in the bag under id 3111.
                Assert.Equal(4, Bag.inst.GetItemInfoById(3111).count);
                // The wing item is not kept in the bag: it is worn, and the wing info asked for.
                Assert.Null(Bag.inst.GetItemInfoById(3901));
                // Requests arrive in order: first the dress, then the wing info.
                JObject dress = JObject.Parse(reader.ReadLine());
                Assert.Equal("game", (string)dress["cmd"]);
                Assert.Equal("dress_wing", (string)dress["params"]["action"]);
                Assert.Equal(13901, (int)dress["params"]["wingId"]);
                Assert.Equal("wing_info", (string)JObject.Parse(reader.ReadLine())["params"]["action"]);
            }
            listener.Stop();
        }
    }
}
