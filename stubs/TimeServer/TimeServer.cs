// Stand-in for the two time services the game asks (servers, not rebuilt): a small HTTP server on this machine, reached
// as an HTTP proxy (http_proxy=http://127.0.0.1:<port>), that answers from this machine's clock, shifted by a setting:
//   .../ServerTime.php   a JSON list with Year, Month, Day, Hour, Min, Sec (read by GameRunningData, GameLifeTimeCounter)
//   .../timeflash.asp    an XML document ntsc/time/year, month, day, hour, minute, second (read by Test)
// Usage: dotnet run --project stubs/TimeServer -- [port, default 8079] [minutes to shift the clock, default 0]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8079;
        double shift = args.Length > 1 ? double.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 0;
        Start(port, TimeSpan.FromMinutes(shift));
        Console.WriteLine("time server on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>Serves on the loopback port (0 picks a free one) in the background; returns the port.</summary>
    public static int Start(int port, TimeSpan shift)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client, shift));
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Serve(TcpClient client, TimeSpan shift)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string request = reader.ReadLine() ?? string.Empty;
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            DateTime t = DateTime.Now + shift;
            string target = request.Split(' ').Length > 1 ? request.Split(' ')[1] : string.Empty;
            string status = "200 OK", type = "text/plain", body;
            if (target.Contains("ServerTime.php"))
            {
                type = "application/json";
                body = "[{\"Year\":\"" + t.Year + "\",\"Month\":\"" + t.Month + "\",\"Day\":\"" + t.Day + "\",\"Hour\":\"" + t.Hour
                    + "\",\"Min\":\"" + t.Minute + "\",\"Sec\":\"" + t.Second + "\"}]";
            }
            else if (target.Contains("timeflash.asp"))
            {
                type = "text/xml";
                body = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ntsc><time><year>" + t.Year + "</year><month>" + t.Month + "</month><day>" + t.Day
                    + "</day><hour>" + t.Hour + "</hour><minute>" + t.Minute + "</minute><second>" + t.Second + "</second></time></ntsc>";
            }
            else
            {
                status = "404 Not Found";
                body = "not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
