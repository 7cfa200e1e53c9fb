// Stand-in for the JAS1 gateway server: console entry point.
// Usage: mono JAS1Server.exe <ini file> [orders file]
// Listens on [Order] Host/Port of the ini that FIXOMS reads (ini/<svrID>.ini); Host must be a
// loopback address. Runs the orders file's lines, then each line typed on the console, as
// commands (see Jas1Server.Command); it serves until it is stopped.
using System;
using System.IO;
using System.Net;
using NuDotNet;

namespace JAS1Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: JAS1Server.exe <ini file> [orders file]");
                return 2;
            }
            NuIniFile ini = new NuIniFile();
            ini.Open(args[0]);
            ini.Load();
            string host = ini.GetValue("Order", "Host");
            int port = int.Parse(ini.GetValue("Order", "Port"));
            IPAddress addr;
            if (host != "localhost" && !(IPAddress.TryParse(host, out addr) && IPAddress.IsLoopback(addr)))
            {
                Console.Error.WriteLine("[Order] Host must be 127.0.0.1 (is " + host + ")");
                return 2;
            }
            Jas1Server server = new Jas1Server(port);
            server.Log = Console.Out;
            server.Start();
            Console.WriteLine("JAS1 stand-in listening on 127.0.0.1:" + server.Port);
            if (args.Length > 1)
                foreach (string line in File.ReadAllLines(args[1]))
                    Console.WriteLine(server.Command(line));
            string cmd;
            while ((cmd = Console.ReadLine()) != null)
                Console.WriteLine(server.Command(cmd));
            // Without a console (started in the background) it serves until it is stopped.
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
