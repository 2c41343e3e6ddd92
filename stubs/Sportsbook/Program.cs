// Entry point of the GarreRia backend replacement: listens on the port of GARRERIA_SERVER (default http://127.0.0.1:5080).
using System;
using System.IO;
using System.Threading;

namespace Sportsbook
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = Environment.GetEnvironmentVariable("GARRERIA_SERVER");
            var port = string.IsNullOrEmpty(address) ? 5080 : new Uri(address).Port;
            using (var server = new SportsbookServer(Store.Load(AppContext.BaseDirectory)))
            {
                server.Start("http://127.0.0.1:" + port + "/");
                Console.WriteLine("Sportsbook listening on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
