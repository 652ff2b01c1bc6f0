// Stand-in for the studio's web server behind AdRequest's version check (CheckNewVersionAndroid):
// a small HTTP server on 127.0.0.1 that answers every request with
// "version#network#refresh#banner" from its own settings, the environment variables
// STUDIO_VERSION (latest game version, 2), STUDIO_AD_NETWORK (2 = Unity, else Google; 1),
// STUDIO_BANNER_REFRESH (seconds, 600), STUDIO_BANNER (-1 = no banner; 1) and STUDIO_SERVER_PORT
// (8642; 0 picks a free port). The game reaches it through the http_proxy setting.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Studio
{
    public class StudioServer
    {
        private readonly TcpListener listener;
        private readonly string answer;

        public StudioServer()
        {
            listener = new TcpListener(IPAddress.Loopback, int.Parse(Setting("STUDIO_SERVER_PORT", "8642")));
            answer = Setting("STUDIO_VERSION", "2") + "#" + Setting("STUDIO_AD_NETWORK", "1") + "#" + Setting("STUDIO_BANNER_REFRESH", "600") + "#" + Setting("STUDIO_BANNER", "1");
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Console.WriteLine("studio server on 127.0.0.1:" + Port + " answers " + answer);
        }

        public void Stop()
        {
            listener.Stop();
        }

        private static string Setting(string name, string fallback)
        {
            return Environment.GetEnvironmentVariable(name) ?? fallback;
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    // The request's line and headers end at an empty line; it has no body.
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                    }
                    byte[] body = Encoding.ASCII.GetBytes(answer);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }
    }
}
