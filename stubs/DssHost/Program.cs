/*
 * Stand-in for the DSS host program dsshost32.exe of Microsoft Robotics Developer Studio (not
 * served by any registry): "dsshost32 /p:<httpPort> /t:<tcpPort> /m:<manifest>" starts the DSS
 * runtime stand-in with the manifest(s) and runs until the runtime shuts down or the process is
 * ended. Its build also copies it into the robotics folder layout that RoboticsConfig looks for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Dss.Core;
using Microsoft.Dss.Hosting;

namespace DssHost
{
    /// <summary>
    /// Command-line host of the DSS runtime stand-in.
    /// </summary>
    internal static class Program
    {
        private const string Usage = "usage: dsshost32 /p:<httpPort> /t:<tcpPort> /m:<manifest> [/m:<manifest> ...]";

        private static int Main(string[] args)
        {
            DssRuntimeConfiguration config = new DssRuntimeConfiguration();
            config.HostRootDir = AppDomain.CurrentDomain.BaseDirectory;
            List<string> manifests = new List<string>();
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                string option = colon < 0 ? arg : arg.Substring(0, colon).ToLowerInvariant();
                string value = colon < 0 ? "" : arg.Substring(colon + 1);
                int port;
                if ((option == "/p" || option == "-p") && int.TryParse(value, out port))
                    config.PublicHttpPort = port;
                else if ((option == "/t" || option == "-t") && int.TryParse(value, out port))
                    config.PublicTcpPort = port;
                else if ((option == "/m" || option == "-m") && value.Length > 0)
                    manifests.Add(Path.GetFullPath(value));
                else
                {
                    Console.Error.WriteLine("Unknown argument: " + arg);
                    Console.Error.WriteLine(Usage);
                    return 1;
                }
            }

            try
            {
                DssEnvironment.Initialize(config, manifests.ToArray());
            }
            catch (InvalidOperationException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine("dsshost32: running on HTTP port " + config.PublicHttpPort + ", TCP port " + config.PublicTcpPort);
            DssEnvironment.WaitForShutdown();
            return 0;
        }
    }
}
