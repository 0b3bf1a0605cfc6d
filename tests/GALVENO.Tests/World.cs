/*
 * Test helpers that load shipped scenario files, build an MSRBHost over the mock physical host and
 * install it in SimEnv. They place fallback organisms at given locations and run the host's main
 * loop for a counted number of heartbeats. Run stops the loop through SimEnv's restart trigger and
 * clears the break flag afterwards, and Reset restores SimEnv and Globals between tests. Tests
 * call LoadScenario, then Host, then Place, before Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia;
using GALVENO.Misc;
using GALVENO.Organism;
using GALVENO.Utils;

namespace GALVENO.Tests
{
    /// <summary>
    /// Organisms of the shipped scenario files, placed on a hosting environment over the mock
    /// physical host.
    /// </summary>
    internal static class World
    {
        public static IScenario LoadScenario(string scenarioName)
        {
            // The working directory is set to the test output folder before the scenario files are
            // deleted and copied afresh.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            RoboticsConfig.DeleteScenarioFiles();
            RoboticsConfig.CopyScenarioFiles();
            var scenario = new ScenarioLocalXML { ScenarioName = scenarioName };
            scenario.Load();
            return scenario;
        }

        public static MSRBHost Host(IScenario scenario)
        {
            var host = new MSRBHost(new MockHostingEnvironmentPhysical(), scenario);
            // Installing the host in SimEnv makes it the host the singleton reports.
            SimEnv.Instance.HostEnv = host;
            return host;
        }

        /// <summary>
        /// The scenario's fallback organisms of a zygote type, alive in the host at the given places
        /// </summary>
        public static Organism.Organism[] Place<TZygote>(IScenario scenario, IHostingEnvironment host, params ILocation[] locations)
        {
            // This takes the first organisms whose zygote is TZygote, one per location. If fewer
            // exist, fewer are returned and the extra locations are ignored.
            var organisms = scenario.FallBackOrganisms.Where(o => o.Zygote() is TZygote).Take(locations.Length)
                .Cast<Organism.Organism>().ToArray();
            for (int i = 0; i < organisms.Length; i++)
            {
                organisms[i].HostingEnvironment = host;
                organisms[i].Organisms = host.Organisms;
                organisms[i].Location = locations[i];
                // Energy and CIET are reset to their initial values, so tests can compute expected
                // energies from Init values.
                organisms[i].Energy = organisms[i].InitEnergy;
                organisms[i].CIET = organisms[i].InitCIET;
                host.Organisms.AliveAdd(organisms[i]);
            }
            return organisms;
        }

        /// <summary>
        /// Runs the host's main loop for the given number of heartbeats (fewer when the pass is
        /// broken off earlier).
        /// </summary>
        public static void Run(IHostingEnvironment host, int heartbeats)
        {
            var simEnv = SimEnv.Instance;
            // Heartbeats are counted on the first alive organism, and First throws if none is
            // alive.
            IOrganism counted = host.Organisms.Alive.First();
            int count = 0;
            // On the Nth heartbeat change, with N = heartbeats, a scenario restart is triggered,
            // which breaks the pass and lets Start return. With heartbeats = 1, the first change
            // stops it.
            Action stopAfter = () => { if (++count == heartbeats) simEnv.TriggerScenarioRestart("test"); };
            counted.HeartbeatChangeEvent += stopAfter;
            host.HBOrganismCollectionMin = TimeSpan.Zero;
            host.Start();
            counted.HeartbeatChangeEvent -= stopAfter;
            // Clearing the break flag left by the restart keeps the next Run or test from stopping
            // at once.
            simEnv.ClearBreakFlag();
        }

        public static int FreePort()
        {
            // Binding to port 0 makes the OS choose a free port, which is read and then released
            // for the DSS runtime.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string DalFile(string scenarioName)
        {
            return Path.Combine(ResourceFolders.UsersResourceFolder(), scenarioName + ".organisms.xml");
        }

        public static void Reset()
        {
            var simEnv = SimEnv.Instance;
            // SimEnv and Globals are restored to the state the tests expect at start.
            simEnv.ClearBreakFlag();
            simEnv.SetPause(false);
            simEnv.HostEnv = null;
            Globals.ContinousRestart = true;
            Globals.BreakTime = new TimeSpan();
        }
    }
}
