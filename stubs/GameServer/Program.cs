// Plain stand-in for the game's server: command line entry point.
// Usage: dotnet run --project stubs/GameServer -- PORT   (listens on http://127.0.0.1:PORT/ until killed)
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int iPort;
            if (args.Length < 1 || !int.TryParse(args[0], out iPort) || iPort < 1 || iPort > 65535)
            {
                Console.Error.WriteLine("usage: GameServer PORT");
                return 1;
            }

            Server server = new Server(iPort);
            server.Start();
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + iPort + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
