// Stand-in for the game's HTTP server: a small in-memory replacement, not the real server.
// Usage: GameServer [port] [versionCode]   (defaults: 7080 "1.000")
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 7080;
            string versionCode = "1.000";
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer [port] [versionCode]");
                return 2;
            }
            if (args.Length > 1)
                versionCode = args[1];

            var server = new Server(port, versionCode);
            server.Start();
            Console.WriteLine("GameServer stand-in listening on " + server.BaseUrl + " (version_code " + versionCode + ")");

            // Run until stdin closes (or the process is killed). A shell starts `cmd &` with
            // stdin = /dev/null, which is "closed" at once, so then just wait to be killed.
            string stdin = null;
            try { stdin = new FileInfo("/proc/self/fd/0").LinkTarget; } catch (Exception) { }
            if (stdin == "/dev/null")
                Thread.Sleep(Timeout.Infinite);
            while (Console.In.ReadLine() != null) { }
            server.Stop();
            return 0;
        }
    }
}
