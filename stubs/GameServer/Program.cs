// Stand-in for the game's servers: runs the HTTP side and the game socket on 127.0.0.1
// until it is stopped. Usage: GameServer [httpPort] [socketPort]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 8181;
            int socketPort = args.Length > 1 ? int.Parse(args[1]) : 8182;
            Server server = new Server(httpPort, socketPort);
            server.Start();
            Console.WriteLine("Stand-in server: http://127.0.0.1:" + httpPort + "/, game socket 127.0.0.1:" + socketPort);
            Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
