/*
 * Starts the MSRoboticsEnv service through the DSS runtime on a free port and waits on the named
 * semaphore "MSRB" before using the physical host it installs in SimEnv. One test runs a whole
 * pass with ScenarioHostBootstrap and checks that every fallback robot stayed registered, left its
 * start and gained energy. The other drives a placed robot toward the wall and waits for a bumper
 * activation. Dispose shuts the service down before the runtime, then clears SimEnv.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia;
using GALVENO.MSRoboticsEnv;
using GALVENO.Organism;
using Microsoft.Dss.Core;
using Microsoft.Dss.Hosting;
using Xunit;

namespace GALVENO.Tests
{
    /// <summary>
    /// Passes on the simulated world: the MSRoboticsEnv service started by contract through the DSS
    /// runtime with the InABox manifest, as the command line starts it.
    /// </summary>
    public class MSRoboticsEnvTests : IDisposable
    {
        /// <summary>
        /// This is a system-wide named semaphore that starts at 0 with a maximum of 1. Each test
        /// waits on it until the service releases it.
        /// </summary>
        private readonly Semaphore _msrb = new Semaphore(0, 1, "MSRB");

        public MSRoboticsEnvTests()
        {
            string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "InABox.Manifest.xml");
            var config = new DssRuntimeConfiguration { PublicTcpPort = World.FreePort(), HostRootDir = AppDomain.CurrentDomain.BaseDirectory };
            DssEnvironment.Initialize(config, new[] { manifest });
            DssEnvironment.CreateService(Globals.MSRoboticEnvContract);
        }

        public void Dispose()
        {
            // The service is shut down before the DSS runtime, and only if one was installed.
            if (SimEnv.Instance.HostEnvPhysical != null) SimEnv.Instance.HostEnvPhysical.ShutDownService();
            DssEnvironment.Shutdown();
            SimEnv.Instance.HostEnvPhysical = null;
            World.Reset();
            _msrb.Dispose();
        }

        [Fact]
        public void APassMovesTheRobotsAcrossTheWorldAndFeedsThemForNewGround()
        {
            // The test fails if the service has not released "MSRB" within 10 seconds.
            Assert.True(_msrb.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.IsType<MSRoboticsEnvService>(SimEnv.Instance.HostEnvPhysical);
            var scenario = World.LoadScenario("clean my house");
            var starts = scenario.RequiredOrganisms.SelectMany(r => r.Locations).ToList();
            // Any organisms file saved earlier for the scenario is removed before the pass.
            File.Delete(World.DalFile("clean my house"));
            Globals.BreakTime = TimeSpan.FromSeconds(1.5);
            var robots = scenario.FallBackOrganisms;
            var fed = new HashSet<IOrganism>();
            // Only positive energy changes count. The lock guards the HashSet in case the event is
            // raised off the test thread.
            foreach (var robot in robots) robot.EnergyChangeEvent += change => { if (change > 0) lock (fed) fed.Add(robot); };

            var pass = new ScenarioHostBootstrap();
            pass.Start(SimEnv.Instance.HostEnvPhysical, scenario, new List<Guid>());

            Assert.Equal(starts.Count, robots.Count);
            Assert.All(robots, robot => Assert.True(SimEnv.Instance.HostEnvPhysical.Registered(robot)));
            // No robot's location may still match any start location under CompareAxis with 1.
            Assert.All(robots, robot => Assert.DoesNotContain(starts, start => start.CompareAxis(robot.Location, 1)));
            Assert.Equal(robots.Count, fed.Count);
        }

        [Fact]
        public void ARobotDrivingIntoTheWallFeelsItOnItsBumpers()
        {
            Assert.True(_msrb.WaitOne(TimeSpan.FromSeconds(10)));
            var scenario = World.LoadScenario("clean my house");
            var host = World.Host(scenario);
            host.HostingEnvironmentPhysical = SimEnv.Instance.HostEnvPhysical;
            // The robot starts at z = 2.7, near the wall.
            var robot = World.Place<iRobot>(scenario, host, new Location(0, 0, 2.7f, 0.25f, 0.25f, 0.25f))[0];
            var bumps = new List<long>();
            robot.GetSynapseIO(Globals.IROBOTLEFTFRONTBUMPER).ActivationEvent += bumps.Add;
            robot.GetSynapseIO(Globals.IROBOTRIGHTFRONTBUMPER).ActivationEvent += bumps.Add;

            World.Run(host, 5);

            // Bumps may arrive after Run returns, so the test allows up to 5 more seconds.
            Assert.True(SpinWait.SpinUntil(() => bumps.Count > 0, TimeSpan.FromSeconds(5)));
            Assert.True(robot.Location.ZAxis < scenario.BoundryZRadiusMax);
        }
    }
}
