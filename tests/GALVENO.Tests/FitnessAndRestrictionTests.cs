/*
 * Runs the fitness functions and simulation restrictions through World's helpers on a few real
 * organisms from the shipped scenarios, then checks energy, lists, registration and heartbeat
 * counts. Each test loads a scenario, builds a host, swaps in one fitness function or restriction,
 * places organisms at chosen locations and runs a set number of heartbeats. The tests share the
 * SimEnv singleton and Globals, which Dispose puts back after each test. Locations and energies
 * are set by hand between runs to steer what the next heartbeat sees.
 */
using System.Linq;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia;
using GALVENO.Organism;
using Xunit;

namespace GALVENO.Tests
{
    /// <summary>
    /// The fitness functions and simulation restrictions that the scenarios name, run by the host's
    /// main loop on the scenarios' own organisms.
    /// </summary>
    public class FitnessAndRestrictionTests : System.IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so this resets the
        /// shared SimEnv and Globals before the next test starts.
        /// </summary>
        public void Dispose()
        {
            World.Reset();
        }

        [Fact]
        public void CollisionGivesTheStrongerTheWeakersEnergyAndEatsUpTheDead()
        {
            var scenario = World.LoadScenario("survival of the fattest");
            var host = World.Host(scenario);
            host.FitnessFunction = new CollisionDetection();
            // With sizes of 0.25, the robot at (1,0,1) overlaps amoeba[0] at (1.2,0,1), while
            // amoeba[1] at (-1,0,-1) touches nothing.
            var robot = World.Place<iRobot>(scenario, host, new Location(1, 0, 1, 0.25f, 0.25f, 0.25f))[0];
            var amoebas = World.Place<Amoeba>(scenario, host, new Location(1.2f, 0, 1, 0.25f, 0.25f, 0.25f),
                new Location(-1, 0, -1, 0.25f, 0.25f, 0.25f));

            World.Run(host, 1);

            // One heartbeat costs the robot 1 and gives each amoeba 1. The overlap also moves CIET
            // from amoeba[0] to the robot, while the untouched amoeba[1] only gains its 1.
            Assert.Equal(robot.InitEnergy - 1 + robot.CIET, robot.Energy);
            Assert.Equal(amoebas[0].InitEnergy + 1 - robot.CIET, amoebas[0].Energy);
            Assert.Equal(amoebas[1].InitEnergy + 1, amoebas[1].Energy);

            // A dead amoeba with no reserve left is eaten: it becomes inactive and leaves the world
            amoebas[1].Energy = 0;
            // Setting Energy to 0 is enough to put the amoeba on the Dead list, before any
            // heartbeat runs.
            Assert.Contains(amoebas[1], host.Organisms.Dead);
            // Moving the robot onto the dead amoeba's spot lets the next heartbeat's collision
            // consume it.
            host.HostingEnvironmentPhysical.SetLocation(robot, new Location(-1.2f, 0, -1, 0.25f, 0.25f, 0.25f));
            World.Run(host, 1);

            Assert.Contains(amoebas[1], host.Organisms.Inactive);
            Assert.Equal(ActiveState.Inactive, amoebas[1].ActiveState);
            Assert.False(host.HostingEnvironmentPhysical.Registered(amoebas[1]));
        }

        [Fact]
        public void NewGroundFeedsARobotAndABumpCostsItOnce()
        {
            var scenario = World.LoadScenario("clean my house");
            var host = World.Host(scenario);
            host.FitnessFunction = new MNTABHD();
            var robot = World.Place<iRobot>(scenario, host, new Location(1, 0, 1, 0.25f, 0.25f, 0.25f))[0];
            // The cast drops any fractional part of the product, so a product of 7.5 would pay 7.
            long newGround = (long)(MNTABHD.NewLocationMultiplier * robot.CIET);

            World.Run(host, 1);
            Assert.Equal(robot.InitEnergy - 1 + newGround, robot.Energy);

            long energy = robot.Energy;
            // Each move goes to a corner not visited before, so every heartbeat earns the
            // new-ground reward again.
            host.HostingEnvironmentPhysical.SetLocation(robot, new Location(-1, 0, -1, 0.25f, 0.25f, 0.25f));
            World.Run(host, 1);
            Assert.Equal(energy - 1 + newGround, robot.Energy);

            energy = robot.Energy;
            SynapseIO bumper = robot.GetSynapseIO(Globals.IROBOTLEFTFRONTBUMPER);
            // Firing the bumper with 100 before the heartbeat makes that heartbeat cost CIET once
            // on top of the usual 1.
            bumper.FireInput(100);
            host.HostingEnvironmentPhysical.SetLocation(robot, new Location(1, 0, -1, 0.25f, 0.25f, 0.25f));
            World.Run(host, 1);
            Assert.Equal(energy - 1 + newGround - robot.CIET, robot.Energy);

            // The bumper's neuron processed again, on other input, pays nothing more
            energy = robot.Energy;
            // Single needs exactly one processed neuron with an input synapse sourced from the
            // bumper, and it throws if there are none or several.
            INeuron bumped = robot.NeuralSystem.ProcessedNeuronList.Single(n => n.InputSynapse.Any(s => s.SourceNotification == bumper));
            // Re-queuing the neuron makes it run again on the next heartbeat, this time with no
            // new bumper input.
            robot.NeuralSystem.AddToWaitingList(bumped);
            host.HostingEnvironmentPhysical.SetLocation(robot, new Location(-1, 0, 1, 0.25f, 0.25f, 0.25f));
            World.Run(host, 1);
            Assert.Contains(bumped, robot.NeuralSystem.ProcessedNeuronList);
            Assert.Equal(energy - 1 + newGround, robot.Energy);
        }

        [Fact]
        public void GenesisFeedsEveryOrganismToBreedAndRanksNoneFitAtItsFirstLevel()
        {
            var scenario = World.LoadScenario("genesis clean my house");
            var host = World.Host(scenario);
            host.FitnessFunction = new GenesisMNTABHD();
            var robot = World.Place<iRobot>(scenario, host, new Location(1, 0, 1, 0.25f, 0.25f, 0.25f))[0];

            World.Run(host, 2);

            // Each heartbeat nets InitCIET - 1, so an InitCIET of 5 over two heartbeats adds 8.
            Assert.Equal(robot.InitEnergy + 2 * (robot.InitCIET - 1), robot.Energy);
            Assert.Equal(0, host.FitnessFunction.EvaluateFitnessAndUpdateInternalFitnessValue(robot));
            Assert.Contains("Movement samples counted : 0", new LetThemBreed().ToString(robot));
        }

        [Fact]
        public void SurvivalOfTheFattestEndsThePassWhenOnlyRobotsAreAlive()
        {
            var scenario = World.LoadScenario("survival of the fattest");
            var host = World.Host(scenario);
            host.Simulation = new SurvivalFattest();
            World.Place<iRobot>(scenario, host, new Location(1, 0, 1, 0.25f, 0.25f, 0.25f));

            // Five heartbeats are asked for but SystemHeartBeat reads 1, so the restriction ends
            // the pass after the first heartbeat when only the robot is alive.
            World.Run(host, 5);

            Assert.Equal(1u, host.SystemHeartBeat);
        }

        /// <summary>
        /// The mock physical host with no room at all
        /// </summary>
        private class FullWorld : Misc.MockHostingEnvironmentPhysical, IHostingEnvironmentPhysical
        {
            /// <summary>
            /// Because FullWorld lists IHostingEnvironmentPhysical again, interface mapping picks
            /// this hiding property, and a host reading through the interface sees room for 0
            /// entities.
            /// </summary>
            public new int MaxEntitysSupported { get { return 0; } }
        }

        [Fact]
        public void AnOverfullWorldFreesItsBornOrganismsWhereverTheyStandInTheList()
        {
            var scenario = World.LoadScenario("survival of the fattest");
            var host = World.Host(scenario);
            host.HostingEnvironmentPhysical = new FullWorld();
            var born = World.Place<Amoeba>(scenario, host, new Location(1, 0, 1))[0];
            // One heartbeat is enough for the first amoeba to count as Born.
            World.Run(host, 1);
            // A separate scenario load yields new organism objects that never ran, so all four
            // stay unborn. They are added, with a robot, after the born amoeba.
            var seeds = World.Place<Amoeba>(World.LoadScenario("survival of the fattest"), host,
                new Location(2, 0, 2), new Location(-2, 0, 2), new Location(2, 0, -2), new Location(-2, 0, -2));
            World.Place<iRobot>(scenario, host, new Location(-1, 0, -1));
            Assert.True(born.Born);
            Assert.Equal(4, seeds.Count(s => !s.Born));

            // The cull runs on a worker task so that, if it never returns, the test fails after 5
            // seconds instead of blocking.
            var cull = System.Threading.Tasks.Task.Run(() => new SimpleSimulationRestrictions().CullOrganismsIfOverMaxEntitysSupported(host));

            Assert.True(cull.Wait(5000));
            Assert.Contains(born, host.Organisms.Inactive);
        }

        [Fact]
        public void APassWithOnlySeedsLeftEndsAfterTenHeartbeats()
        {
            var scenario = World.LoadScenario("clean my house");
            var host = World.Host(scenario);
            host.Simulation = new SimpleSimulationRestrictions();
            var seed = World.Place<iRobot>(scenario, host, new Location(1, 0, 1, 0.25f, 0.25f, 0.25f))[0];
            // With its chromosomes cleared, the robot is treated by this test as a seed.
            seed.DNA.Chromosomes.Clear();

            World.Run(host, 20);

            // Of the 20 heartbeats asked for, the pass stops at 11 and the seed is no longer
            // registered with the physical host.
            Assert.Equal(11u, host.SystemHeartBeat);
            Assert.False(host.HostingEnvironmentPhysical.Registered(seed));
        }
    }
}
