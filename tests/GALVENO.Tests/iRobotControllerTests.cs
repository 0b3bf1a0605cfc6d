using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia;
using GALVENO.Organism;
using iRobotController;
using IRobotStandIn;
using Microsoft.Dss.Core;
using Microsoft.Dss.Hosting;
using Microsoft.Robotics.Services.IRobot.Roomba.Proxy;
using Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy;
using Xunit;

namespace GALVENO.Tests
{
    /// <summary>
    /// The iRobotController service started by contract through the DSS runtime, on the Roomba
    /// device stand-in, with one organism bound to it.
    /// </summary>
    public class iRobotControllerTests
    {
        /// <summary>
        /// This 10-second timeout serves both the semaphore wait and every WaitUntil poll.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void ForwardOutputOfTheOrganismDrivesTheRoomba()
        {
            using (var run = new RobotRun())
            {
                Assert.True(run.Start());
                var robot = new BoundOrganism();

                // An activation of 80 on the neuron must reach the device as a drive with velocity
                // 80 and radius 0.
                robot.Neuron.ActivationEventNotifier(80);

                Assert.True(WaitUntil(() => Device.Drives.Any(d => d.Velocity == 80 && d.Radius == 0)));
            }
        }

        [Fact]
        public void BumpUpdateReachesTheOrganismsBumperInput()
        {
            using (var run = new RobotRun())
            {
                Assert.True(run.Start());
                var robot = new BoundOrganism();

                Device.PostBumps(new BumpsCliffsAndWalls { BumpsWheeldrops = BumpsWheeldrops.BumpLeft });

                // A left bump sets the bumper synapse's input to 100 and queues the neuron for
                // processing.
                Assert.True(WaitUntil(() => robot.Organism.NeuralSystem.WaitingNeuralList.Contains(robot.Neuron)));
                Assert.Equal(100, robot.FromBumper.InputValue);
            }
        }

        [Fact]
        public void CliffStopsTheDriveAndPausesTheRun()
        {
            using (var run = new RobotRun())
            {
                Assert.True(run.Start());
                var robot = new BoundOrganism();
                robot.Neuron.ActivationEventNotifier(80);
                Assert.True(WaitUntil(() => Device.Drives.Any(d => d.Velocity == 80)));

                // The host's main loop runs on its own thread so the test can watch it pause.
                var pass = new Thread(robot.Host.Start);
                pass.Start();
                try
                {
                    Device.PostBumps(new BumpsCliffsAndWalls { CliffLeft = true });

                    Assert.True(WaitUntil(() => SimEnv.Instance.PauseState));
                    // The cliff must zero the last drive command and the cleaning motors.
                    Assert.True(WaitUntil(() => Device.Drives.Last().Velocity == 0 && Device.CleaningMotors == 0));
                    // An activation sent while paused must not turn into a drive command, and 300
                    // ms gives it time to show up if it did.
                    robot.Neuron.ActivationEventNotifier(90);
                    Thread.Sleep(300);
                    Assert.DoesNotContain(Device.Drives, d => d.Velocity == 90);
                    // The main loop, paused, leaves the reason standing
                    Assert.Equal("Check : Left Cliff detected", SimEnv.Instance.HostEnv.ProcessingState);
                }
                finally
                {
                    // Triggering a restart ends the loop thread, which is joined before the break
                    // flag is cleared.
                    SimEnv.Instance.TriggerScenarioRestart("test");
                    pass.Join();
                    SimEnv.Instance.ClearBreakFlag();
                }
            }
        }

        [Fact]
        public void LowBatteryStopsTheDrivePausesTheRunAndSeeksTheDock()
        {
            using (var run = new RobotRun())
            {
                Assert.True(run.Start());
                var robot = new BoundOrganism();
                robot.Neuron.ActivationEventNotifier(80);
                Assert.True(WaitUntil(() => Device.Drives.Any(d => d.Velocity == 80)));

                // A charge of 1200 against a capacity of 3000 while not charging must make the
                // device seek the dock and pause the run with the drive stopped.
                Device.PostPower(new Power { Charge = 1200, Capacity = 3000, ChargingState = ChargingState.NotCharging });

                Assert.True(WaitUntil(() => Device.SeekingDock));
                Assert.True(SimEnv.Instance.PauseState);
                Assert.Equal(0, Device.Drives.Last().Velocity);
            }
        }

        [Fact]
        public void AnOvercurrentStopsTheDriveOnlyOnceItHasLastedTheToleranceTime()
        {
            using (var run = new RobotRun())
            {
                Assert.True(run.Start());
                var robot = new BoundOrganism();
                robot.Neuron.ActivationEventNotifier(80);
                Assert.True(WaitUntil(() => Device.Drives.Any(d => d.Velocity == 80)));
                var overcurrent = new BumpsCliffsAndWalls { MotorOvercurrents = MotorOvercurrents.LeftWheel };

                // A gap longer than the reset time starts the span again
                Device.PostBumps(overcurrent);
                Thread.Sleep(600);
                // The overcurrent span is timed from this second packet.
                DateTime start = DateTime.Now;
                Device.PostBumps(overcurrent);
                Thread.Sleep(100);
                Assert.False(SimEnv.Instance.PauseState);

                Assert.True(WaitUntil(() =>
                {
                    // The packet is reposted every 50 ms until the run pauses, so the overcurrent
                    // stays continuous.
                    Device.PostBumps(overcurrent);
                    Thread.Sleep(50);
                    return SimEnv.Instance.PauseState;
                }));
                // The pause must come no sooner than 250 ms after the span began.
                Assert.True(DateTime.Now - start >= TimeSpan.FromMilliseconds(250));
                Assert.Equal("Check : LeftWheel", SimEnv.Instance.HostEnv.ProcessingState);
                Assert.Equal(0, Device.Drives.Last().Velocity);
            }
        }

        private static bool WaitUntil(Func<bool> condition)
        {
            // Returns false on timeout rather than throwing, so each call site asserts on the
            // result.
            return SpinWait.SpinUntil(condition, Wait);
        }

        /// <summary>
        /// The DSS runtime with the robot's manifest, the device reporting Safe mode and the named
        /// semaphore "MSRB" as BootStrap makes it; Dispose shuts the service and the runtime down and
        /// puts SimEnv back.
        /// </summary>
        private sealed class RobotRun : IDisposable
        {
            /// <summary>
            /// The fields hold the SimEnv values that Dispose puts back.
            /// </summary>
            private readonly SimEnv _simEnv = SimEnv.Instance;
            private readonly IHostingEnvironmentPhysical _physical;
            private readonly IHostingEnvironment _host;
            private readonly bool _usingHW;
            private readonly Semaphore _msrb = new Semaphore(0, 1, "MSRB");

            public RobotRun()
            {
                _physical = _simEnv.HostEnvPhysical;
                _host = _simEnv.HostEnv;
                _usingHW = _simEnv.UsingHW;
                // The physical host is cleared so that the one present after Start comes from the
                // service.
                _simEnv.HostEnvPhysical = null;
                Device.Reset();
                Device.Mode = RoombaMode.Safe;
            }

            /// <summary>
            /// True once the service has released "MSRB".
            /// </summary>
            public bool Start()
            {
                string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "iRobotController.manifest.xml");
                DssEnvironment.Initialize(new DssRuntimeConfiguration { PublicTcpPort = World.FreePort(), HostRootDir = AppDomain.CurrentDomain.BaseDirectory }, new[] { manifest });
                DssEnvironment.CreateService(Globals.IRobotControllerContract);
                // This is false if "MSRB" is not released within Wait.
                return _msrb.WaitOne(Wait);
            }

            public void Dispose()
            {
                // The service is shut down before the DSS runtime, then pause, physical host,
                // hosting environment and UsingHW are restored.
                if (_simEnv.HostEnvPhysical != null) _simEnv.HostEnvPhysical.ShutDownService();
                DssEnvironment.Shutdown();
                _simEnv.UsingHW = _usingHW;
                _simEnv.SetPause(false);
                _simEnv.HostEnvPhysical = _physical;
                _simEnv.HostEnv = _host;
                _msrb.Dispose();
            }
        }

        /// <summary>
        /// An organism born on the running service: an iRobot zygote and one step neuron, fed by the
        /// left bumper and driving the robot forward.
        /// </summary>
        private sealed class BoundOrganism
        {
            public readonly MSRBHost Host;
            public readonly Organism.Organism Organism;
            public readonly StepNeuron Neuron;
            public readonly SimpleSynapse FromBumper;

            public BoundOrganism()
            {
                var simEnv = SimEnv.Instance;
                // The host has no scenario and is installed in SimEnv with UsingHW set to true.
                var host = Host = new MSRBHost(simEnv.HostEnvPhysical, null);
                simEnv.HostEnv = host;
                simEnv.UsingHW = true;
                Organism = new Organism.Organism(host, Guid.NewGuid(), 1000, 1000);
                // An empty chromosome collection gives the organism DNA without genes, so its only
                // cells are those built here.
                Organism.DNA = new DNA { Chromosomes = new ChromosomeCollection() };
                Organism.NeuralSystem = new SimpleNeuralSystem(Organism);
                var zygote = new iRobot(Organism, Guid.NewGuid());
                Neuron = new StepNeuron(Organism, Guid.NewGuid());

                // The wiring is left bumper output, then FromBumper, then Neuron, then toForward,
                // then the forward output. Each synapse is also listed on the neuron's input or
                // output.
                FromBumper = new SimpleSynapse(Guid.NewGuid(), Organism.NeuralSystem);
                FromBumper.AddSynapticConnectionSource(zygote.GetSynapseIO(Globals.IROBOTLEFTFRONTBUMPER));
                FromBumper.AddSynapticConnectionTarget(Neuron);
                Neuron.InputSynapse.Add(FromBumper);
                var toForward = new SimpleSynapse(Guid.NewGuid(), Organism.NeuralSystem);
                toForward.AddSynapticConnectionSource(Neuron);
                toForward.AddSynapticConnectionTarget(zygote.GetSynapseIO(Globals.IROBOTFORWARD));
                Neuron.OutputSynapse.Add(toForward);

                host.Organisms.AliveAdd(Organism);
                // The cells are added only after the wiring is complete, and the organism must
                // then be registered with the service's physical host.
                zygote.AddCell();
                Neuron.AddCell();
                Assert.True(simEnv.HostEnvPhysical.Registered(Organism));
            }
        }
    }
}
