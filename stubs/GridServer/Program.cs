/*
 * Stand-in for the grid web service, the maker's server (IInbound, IInboundLogs), which cannot be
 * had: the program that serves one GridService (see GridService.cs) through a WCF ServiceHost
 * whose endpoints, on this machine, come from GridServer.exe.config (App.config).
 * Usage: mono GridServer.exe <scenario folder> [<log folder>]
 */
using System;
using System.ServiceModel;
using System.Threading;

namespace GridServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: GridServer.exe <scenario folder> [<log folder>]");
                return 1;
            }

            var service = new GridService(args[0], args.Length > 1 ? args[1] : "Logs");
            var host = new ServiceHost(service);
            host.Open();
            foreach (var endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("Grid stand-in: {0} at {1}", endpoint.Contract.Name, endpoint.Address);
            }
            Console.WriteLine("Preferred scenario: {0}. Enter stops the server.", service.PreferredScenario);

            // Without a console to read (started in the background) it serves until killed
            if (Console.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            host.Close();
            return 0;
        }
    }
}
