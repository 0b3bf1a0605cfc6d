/*
 * Tests that load named scenarios, host them and place organisms through World, then check how
 * organisms are born, beat and drive the robot, how asexual reproduction splits energy and wires a
 * child to its own cells, how scenarios compare and save, how an open enumeration holds off new
 * organisms, and how one bootstrap pass saves the fittest for the next. The tests share World's
 * static state, so each one starts from a fresh load and is torn down by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia;
using GALVENO.Misc;
using GALVENO.Organism;
using Xunit;

namespace GALVENO.Tests
{
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so World.Reset
        /// runs after every test and no test sees the world another one left behind.
        /// </summary>
        public void Dispose()
        {
            World.Reset();
        }

        [Fact]
        public void ScenarioOrganismIsBornAndItsNeuronDrivesTheRobotForward()
        {
            var scenario = World.LoadScenario("clean my house");
            var host = World.Host(scenario);
            var robot = World.Place<iRobot>(scenario, host, new Location(1, 0, 1))[0];
            var forward = new List<long>();
            // Each activation value of the forward synapse is collected, and the last one must be
            // positive after two heartbeats.
            robot.GetSynapseIO(Globals.IROBOTFORWARD).ActivationEvent += forward.Add;

            World.Run(host, 2);

            Assert.True(robot.Born);
            Assert.True(host.HostingEnvironmentPhysical.Registered(robot));
            Assert.Equal(2u, robot.HeartbeatCount);
            Assert.NotEmpty(forward);
            Assert.True(forward.Last() > 0);
        }

        [Fact]
        public void ReproductionGivesAMutatedChildWiredToItsOwnCellsAndMakesTheParentFittest()
        {
            var scenario = World.LoadScenario("clean my house");
            var host = World.Host(scenario);
            var parent = World.Place<iRobot>(scenario, host, new Location(1, 0, 1))[0];
            // One heartbeat runs first, so the parent is born before its gene reproduces.
            World.Run(host, 1);
            var gene = parent.DNA.Chromosomes.SelectMany(c => c.Genes).OfType<GeneReproductionAsexual>().Single();
            // A mutation rate of 1 makes the child's DNA differ from the parent's, as the check on
            // child.DNA below requires.
            gene.MutationRate = 1;
            // With the energy doubled, reproduction leaves parent and child with InitEnergy each:
            // 2 × InitEnergy becomes InitEnergy + InitEnergy.
            parent.Energy = parent.InitEnergy * 2;
            var announced = new List<IOrganism>();
            host.Organisms.OnAliveAddEvent += announced.Add;

            gene.Action();

            var child = host.Organisms.Alive.Single(o => o != parent);
            Assert.Equal(new[] { child }, announced);
            Assert.Contains(parent, child.ParentOrganisms);
            Assert.Equal(parent.InitEnergy, child.Energy);
            Assert.Equal(parent.InitEnergy, parent.Energy);
            Assert.False(child.DNA.EqualsValueTypes(parent.DNA));
            // Every synapse end of the child's gene neurons must be null or one of these objects,
            // the child's own cells and IO manifest, so none of them reaches a cell of the parent.
            var childEnds = new HashSet<object>(child.Cells.Cast<object>().Concat(child.GetIOManifest()));
            var geneNeurons = child.DNA.Chromosomes.SelectMany(c => c.Genes).OfType<GeneCellular>().Select(g => g.Cell).OfType<INeuron>();
            foreach (var synapse in geneNeurons.SelectMany(n => n.InputSynapse.Concat(n.OutputSynapse)))
            {
                Assert.True(synapse.SourceNotification == null || childEnds.Contains(synapse.SourceNotification));
                Assert.True(synapse.TargetNotification == null || childEnds.Contains(synapse.TargetNotification));
            }

            var fittest = new CollisionDetection().Fittest(host.Organisms);
            Assert.Same(parent, fittest[0]);
            // The parent ranks first with a fitness equal to the child's InitEnergy, while the
            // newborn child has a fitness of 0.
            Assert.Equal(child.InitEnergy, parent.FitnessValue);
            Assert.Equal(0, child.FitnessValue);

            // Bred without mutation, the child keeps its parent's requirement on its inputs
            gene.MutationRate = 0;
            parent.Energy = parent.InitEnergy * 2;
            gene.Action();
            var twin = host.Organisms.Alive.Single(o => o != parent && o != child);
            // An IO requirement is compared as its binding name joined with its comparison type.
            Func<IOrganism, IEnumerable<string>> ioRequirements = o => o.DNA.Chromosomes.SelectMany(c => c.Genes)
                .SelectMany(g => g.Requirements).OfType<IOSynapseValue>().Select(r => r.BindingName + r.ComparisonType);
            Assert.NotEmpty(ioRequirements(parent));
            Assert.Equal(ioRequirements(parent), ioRequirements(twin));
        }

        [Fact]
        public void AnUnwiredSynapseInAChildWithOneNeuronIsWiredToIt()
        {
            var scenario = World.LoadScenario("clean my house");
            var child = World.Place<iRobot>(scenario, World.Host(scenario), new Location(1, 0, 1))[0];
            var neurons = child.Cells.OfType<INeuron>().ToList();
            // Only the first neuron is kept, so the one neuron the new synapse can be wired to is
            // neurons[0].
            foreach (var neuron in neurons.Skip(1)) child.Cells.Remove(neuron);

            // Mutate runs on a task with a 5 second wait, so a mutation that never ends fails the
            // test instead of hanging it.
            var wiring = System.Threading.Tasks.Task.Run(() => new SimpleSynapse(Guid.NewGuid(), child.NeuralSystem).Mutate(0, child));

            Assert.True(wiring.Wait(5000));
            Assert.Same(neurons[0], wiring.Result.TargetNotification);
        }

        [Fact]
        public void ScenariosCompareByValueEvenWithoutAPhysicalHostAndAFailedSaveIsAnError()
        {
            var scenario = World.LoadScenario("clean my house");
            var copy = World.LoadScenario("clean my house");
            foreach (var loaded in new[] { scenario, copy })
            {
                // The host gets no physical environment, and both scenarios must still compare
                // equal by value.
                var host = new MSRBHost(null, loaded);
                foreach (var organism in loaded.FallBackOrganisms)
                {
                    organism.HostingEnvironment = host;
                    organism.Organisms = host.Organisms;
                }
            }
            Assert.True(scenario.EqualsValueTypes(copy));
            Assert.All(scenario.FallBackOrganisms, o => Assert.Null(o.HostingEnvironment.HostingEnvironmentPhysical));

            // A different fitness function alone is enough to make the scenarios unequal.
            copy.FitnessFunction = "NOFITNESSFUNCTION";
            Assert.False(scenario.EqualsValueTypes(copy));

            copy.ScenarioName = Path.Combine("no such folder", "clean my house");
            // ThrowsAny also accepts the IOException subclass raised for the missing folder.
            Assert.ThrowsAny<IOException>(() => copy.Save());
        }

        [Fact]
        public void AnEnumerationHoldsOffNewOrganismsAndACollectionReadBackRebuildsItsDirtyLocations()
        {
            var scenario = World.LoadScenario("survival of the fattest");
            var host = World.Host(scenario);
            World.Place<Amoeba>(scenario, host, new Location(1, 0, 1), new Location(-1, 0, -1));
            // The latecomer is a fallback organism that was not placed, so adding it is a real
            // change to the collection.
            var latecomer = scenario.FallBackOrganisms.First(o => !host.Organisms.Alive.Contains(o));

            using (var organisms = host.Organisms.GetEnumerator())
            {
                Assert.True(organisms.MoveNext());
                var add = System.Threading.Tasks.Task.Run(() => host.Organisms.AliveAdd(latecomer));
                // While the enumerator is open, AliveAdd must still be waiting after 200 ms; it
                // must finish within 2 s once the enumerator has been run out and disposed.
                Assert.False(add.Wait(200));
                while (organisms.MoveNext()) { }
                organisms.Dispose();
                Assert.True(add.Wait(2000));
            }
            Assert.Contains(latecomer, host.Organisms.Alive);

            // A collection read back from its data contract rebuilds its dirty locations too
            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(OrganismCollection), MSRBHost.GetKnownTypes());
            var stream = new MemoryStream();
            serializer.WriteObject(stream, host.Organisms);
            stream.Position = 0;
            var copy = (OrganismCollection)serializer.ReadObject(stream);
            copy.DirtyLocationsRebuild();
            Assert.Empty(copy.DirtyLocations);
        }

        [Fact]
        public void APassRunsSavesTheFittestAndTheNextPassLoadsThem()
        {
            var scenario = World.LoadScenario("clean my house");
            // The saved file is deleted, so the first pass starts with nothing saved for this
            // scenario.
            File.Delete(World.DalFile("clean my house"));
            Globals.BreakTime = TimeSpan.FromSeconds(1);

            scenario.FitnessFunction = "CI.Misc.MockFitnessFunction";
            var first = new ScenarioHostBootstrap();
            first.Start(new MockHostingEnvironmentPhysical(), scenario, new List<Guid>());
            SimEnv.Instance.ClearBreakFlag();

            Assert.True(first.HostingEnvironment.SystemHeartBeat > 0);
            // Under the mock fitness function, each alive organism's fitness equals its InitCIET.
            Assert.All(first.HostingEnvironment.Organisms.Alive, o => Assert.Equal(o.InitCIET, o.FitnessValue));
            Assert.True(File.Exists(World.DalFile("clean my house")));

            // Load reads the scenario back from disk, so the fitness function is set again before
            // the second pass.
            scenario.Load();
            scenario.FitnessFunction = "CI.Misc.MockFitnessFunction";
            var second = new ScenarioHostBootstrap();
            second.Start(new MockHostingEnvironmentPhysical(), scenario, new List<Guid>());

            var alive = second.HostingEnvironment.Organisms.Alive;
            Assert.Equal(scenario.FallBackOrganisms.Count, alive.Count);
            // The second pass holds new instances carrying the same Guids as the fallback
            // organisms, not the fallback objects themselves.
            Assert.All(alive, o => Assert.DoesNotContain(o, scenario.FallBackOrganisms));
            Assert.Equal(scenario.FallBackOrganisms.Select(o => o.Guid).OrderBy(g => g),
                alive.Select(o => o.Guid).OrderBy(g => g));
        }
    }
}
