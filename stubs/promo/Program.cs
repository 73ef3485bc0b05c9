// Stand-in for the game's promo server (an ad service, not rebuilt): answers the config path and a blank picture on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PromoServer
{
    public static class Server
    {
        private static readonly byte[] BlankPng =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
            0x89, 0x00, 0x00, 0x00, 0x0A, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x00, 0x01, 0x00, 0x00,
            0x05, 0x00, 0x01, 0x0D, 0x0A, 0x2D, 0xB4, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE,
            0x42, 0x60, 0x82
        };

        public static TcpListener Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(() => Accept(listener));
            return listener;
        }

        private static void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Task.Run(() => Serve(client));
                }
            }
            catch (Exception)
            {
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] parts = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                string path = parts.Length > 1 ? parts[1] : "/";
                int scheme = path.IndexOf("://", StringComparison.Ordinal);
                if (scheme >= 0)
                {
                    int slash = path.IndexOf('/', scheme + 3);
                    path = slash >= 0 ? path.Substring(slash) : "/";
                }
                path = path.Split('?')[0];
                bool config = path.StartsWith("/adz/_call.php", StringComparison.Ordinal);
                bool png = !config && path.EndsWith(".png", StringComparison.Ordinal);
                byte[] body = config ? File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "config.txt"))
                    : png ? BlankPng : Encoding.ASCII.GetBytes("not found");
                string head = "HTTP/1.1 " + (config || png ? "200 OK" : "404 Not Found") + "\r\nContent-Type: "
                    + (png ? "image/png" : "text/plain") + "\r\nContent-Length: " + body.Length
                    + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            Start(port);
            Console.WriteLine("promo stand-in on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
