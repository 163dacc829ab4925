// Stand-in for a Connection server's port status output, for trying the monitor without such a
// server. It listens on 127.0.0.1 at the status output port, sends every client the lines of a
// feed file one at a time, then keeps the connection open until the client goes.
// Usage: PortStatusServer.exe FEEDFILE [DELAY_MS] [--refuse]
// --refuse closes each connection at once, as a server does that does not list the client.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PortStatusServer
{
    public static class Program
    {
        private const int StatusOutputPort = 5000;

        public static void Main(string[] args)
        {
            string[] lines = File.ReadAllLines(args[0]);
            int delayMs = args.Skip(1).Where(a => a != "--refuse").Select(int.Parse).FirstOrDefault();
            bool refuse = args.Contains("--refuse");

            var listener = new TcpListener(IPAddress.Loopback, StatusOutputPort);
            listener.Start();
            Console.WriteLine("Serving " + args[0] + " on 127.0.0.1:" + StatusOutputPort + (refuse ? " (refusing every client)" : ""));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                if (refuse)
                {
                    client.Close();
                    continue;
                }
                new Thread(() => Serve(client, lines, delayMs)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, string[] lines, int delayMs)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    foreach (string line in lines)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
                        stream.Write(bytes, 0, bytes.Length);
                        Thread.Sleep(delayMs);
                    }
                    // The client never sends anything; a read of 0 bytes means it has gone.
                    while (stream.Read(new byte[256], 0, 256) > 0)
                    {
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
