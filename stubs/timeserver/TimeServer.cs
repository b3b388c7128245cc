// Stand-in for the web time service src/Nettime.cs asks: an HTTP server on 127.0.0.1 answering any
// GET with "0=" and the current Unix time in seconds, so characters 2..11 are the seconds.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
    // Starts serving in the background (port 0: a free one) and returns the URL to ask.
    public static string Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        stream.ReadTimeout = 2000;
                        var request = new StringBuilder();
                        var buffer = new byte[1024];
                        int read;
                        while (!request.ToString().Contains("\r\n\r\n") && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                        string body = "0=" + DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: "
                            + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (Exception) { } // a client that hangs up early does not stop the server
            }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
    }

    public static void Main(string[] args)
    {
        Console.WriteLine(Start(args.Length > 0 ? int.Parse(args[0]) : 8123));
        Thread.Sleep(Timeout.Infinite);
    }
}
