// Stand-in for the game server: listens on this machine at the port of assets/settings/net.json (or
// the port given), prints each line a client sends, and sends the newest client each line typed on
// standard input (one JSON message a line).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class Program
{
    private static TextWriter client;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0])
            : JsonDocument.Parse(File.ReadAllText("assets/settings/net.json")).RootElement.GetProperty("port").GetInt32();
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Error.WriteLine("game server stand-in on 127.0.0.1:" + port);
        Thread accept = new Thread(() =>
        {
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                Console.Error.WriteLine("client connected");
                client = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                new Thread(() => Print(tcp)) { IsBackground = true }.Start();
            }
        });
        accept.IsBackground = true;
        accept.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (client == null)
            {
                Console.Error.WriteLine("no client yet, line dropped");
                continue;
            }
            try
            {
                client.WriteLine(line);
            }
            catch (IOException e)
            {
                Console.Error.WriteLine("not sent: " + e.Message);
            }
        }
    }

    private static void Print(TcpClient tcp)
    {
        try
        {
            using (StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Console.WriteLine(line);
                }
            }
        }
        catch (IOException)
        {
        }
        Console.Error.WriteLine("client disconnected");
    }
}
