// Stand-in for the game's server: a small HTTP server on this machine that answers the routes the
// client calls, with its state in memory and its catalogue from catalogue.json. Not the real server.
using System;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            Server server = new Server(Catalogue.Load(Catalogue.DefaultPath));
            server.Start(prefix);
            Console.WriteLine("Game server stand-in listening on " + prefix);
            server.WaitForShutdown();
        }
    }
}
