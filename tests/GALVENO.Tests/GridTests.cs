/*
 * Hosts a GridService in this process over WCF and checks how the scenario factory, the DAL
 * factory and error logging behave with the grid up, down or silent. StartGrid writes a renamed
 * copy of a shipped scenario into a private temp folder and opens a ServiceHost on the service
 * object. The clients then reach it through the configured port. Dispose closes the host, removes
 * the folder, deletes the scenario file the client archived and resets SimEnv.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using GALVENO.DAL;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia;
using GALVENO.Mesopotamia.Dal;
using GALVENO.Misc;
using GALVENO.Utils;
using GridServer;
using Xunit;

namespace GALVENO.Tests
{
    /// <summary>
    /// The grid clients against the grid stand-in hosted in this process, on the port the test
    /// App.config points the clients at.
    /// </summary>
    public class GridTests : IDisposable
    {
        // The port the test App.config points the clients at
        private const int GridPort = 8739;

        // A scenario only the grid keeps: the shipped "clean my house" under another name
        private const string GridScenario = "grid house";

        /// <summary>
        /// A GUID in the folder name gives each test instance its own grid files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "grid-" + Guid.NewGuid());
        private GridService _grid;
        private ServiceHost _host;

        public void Dispose()
        {
            // Only tests that called StartGrid have a host to close and a folder to delete.
            if (_host != null)
            {
                _host.Close();
                Directory.Delete(_folder, true);
            }
            // ScenarioGrid.Load archives what the grid sent into the resource folder
            File.Delete(Path.Combine(ResourceFolders.UsersResourceFolder(), GridScenario + ".scenario.xml"));
            World.Reset();
        }

        private void StartGrid()
        {
            var scenario = World.LoadScenario("clean my house");
            // The shipped scenario is renamed so the grid is the only place that holds this name.
            // It is then serialized as ScenarioLocalXML into the folder handed to GridService.
            scenario.ScenarioName = GridScenario;
            Directory.CreateDirectory(_folder);
            using (Stream stream = File.Create(Path.Combine(_folder, GridScenario + ".scenario.xml")))
            {
                new DataContractSerializer(typeof(ScenarioLocalXML)).WriteObject(stream, scenario);
            }
            _grid = new GridService(_folder, Path.Combine(_folder, "Logs"));
            // Building the ServiceHost on this instance lets the test query the same _grid object
            // that the clients write to.
            _host = new ServiceHost(_grid);
            _host.Open();
        }

        [Fact]
        public void WithTheGridOnlineTheScenarioComesFromItAndAPassSavesOrganismsThereThatTheNextPassLoads()
        {
            StartGrid();
            var factory = new ScenarioFactory();

            // While the grid answers, the factory returns a ScenarioGrid, and the preferred name
            // it reports is the grid's scenario.
            var scenario = factory.GetScenario();
            scenario.ScenarioName = factory.GetPreferredScenarioName();
            scenario.Load();

            Assert.IsType<ScenarioGrid>(scenario);
            Assert.Equal(GridScenario, scenario.ScenarioName);
            Assert.NotEmpty(scenario.FallBackOrganisms);
            Assert.IsType<GridWSDAL>(DalFactory.GetDalSave());

            // A one-second BreakTime bounds the pass, and the mock fitness function is chosen by
            // name.
            Globals.BreakTime = TimeSpan.FromSeconds(1);
            scenario.FitnessFunction = "CI.Misc.MockFitnessFunction";
            new ScenarioHostBootstrap().Start(new MockHostingEnvironmentPhysical(), scenario, new List<Guid>());
            // The break flag left by the first pass is cleared so that the second pass is not
            // ended at once.
            SimEnv.Instance.ClearBreakFlag();

            // The organisms the grid now holds are compared by sorted GUID with the fallback set,
            // and no local organisms file may exist.
            var saved = _grid.GetScenarioOrganisms(GridScenario, 0, 99).Organisms.Select(o => o.Guid).OrderBy(g => g).ToList();
            Assert.Equal(scenario.FallBackOrganisms.Select(o => o.Guid).OrderBy(g => g), saved);
            Assert.False(File.Exists(World.DalFile(GridScenario)));

            scenario.Load();
            scenario.FitnessFunction = "CI.Misc.MockFitnessFunction";
            var second = new ScenarioHostBootstrap();
            second.Start(new MockHostingEnvironmentPhysical(), scenario, new List<Guid>());

            var alive = second.HostingEnvironment.Organisms.Alive;
            // The second pass's organisms are new objects with the saved GUIDs, so they were
            // loaded from the grid rather than taken from the fallback list.
            Assert.All(alive, o => Assert.DoesNotContain(o, scenario.FallBackOrganisms));
            Assert.Equal(saved, alive.Select(o => o.Guid).OrderBy(g => g));
        }

        [Fact]
        public void AnErrorUploadsTheLogToTheGrid()
        {
            StartGrid();

            SimEnv.Instance.ExceptionLogger(new Exception("grid test failure"));

            // Single requires exactly one Error.* file in the grid's log folder.
            var log = Directory.GetFiles(Path.Combine(_folder, "Logs"), "Error.*").Single();
            Assert.Contains("grid test failure", File.ReadAllText(log));
        }

        [Fact]
        public void WithTheGridDownGridOnlineIsFalseAtOnceAndTheLocalStoresServe()
        {
            var local = World.LoadScenario("clean my house");
            // The local organisms file is deleted before the grid checks.
            File.Delete(World.DalFile("clean my house"));

            var watch = Stopwatch.StartNew();
            // With nothing listening on the port, GridOnline must answer false within 5 seconds.
            Assert.False(ScenarioGrid.GridOnline());
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));

            Assert.IsType<ScenarioLocalXML>(new ScenarioFactory().GetScenario());
            Assert.IsType<XMLDAL>(DalFactory.GetDalSave());
            Assert.IsType<TestDAL>(DalFactory.GetDalLoad("clean my house", World.Host(local)));
        }

        [Fact]
        public void AGridThatNeverAnswersIsOfflineOnceTheFiveSecondTimeoutsRunOut()
        {
            var silent = new TcpListener(IPAddress.Loopback, GridPort);
            // The listener is started but never accepts, so connections open and nothing ever
            // replies. The bound here is 15 seconds.
            silent.Start();
            try
            {
                var watch = Stopwatch.StartNew();
                Assert.False(ScenarioGrid.GridOnline());
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15));
            }
            finally
            {
                // The port is released in finally even when an assertion fails.
                silent.Stop();
            }
        }
    }
}
