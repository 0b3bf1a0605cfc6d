using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
    /// <summary>
    /// The hosting environment of a scenario pass: it holds the organisms and runs the main loop,
    /// a heartbeat of every alive organism and its neural system, then the fitness function and
    /// the simulation restrictions, until the pass is broken off.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType("GetKnownTypes")]
    public class MSRBHost : IHostingEnvironment
    {
        private readonly SimEnv _simEnv = SimEnv.Instance;
        private const int PauseSleep = 200;
        private uint _systemHeartBeat;

        public MSRBHost(IHostingEnvironmentPhysical hostingEnvironmentPhysical, IScenario scenario)
        {
            HostingEnvironmentPhysical = hostingEnvironmentPhysical;
            EnvironmentScenario = scenario;
            new OrganismCollection().hostEnvironment = this;
        }

        [DataMember]
        public IOrganismCollection Organisms { get; set; }

        public ISimulationRestrictions Simulation { get; set; }

        public IFitnessFunction FitnessFunction { get; set; }

        public TimeSpan HBOrganismCollectionMin { get; set; }

        public IScenario EnvironmentScenario { get; set; }

        public string ProcessingState { get; set; }

        public IHostingEnvironmentPhysical HostingEnvironmentPhysical { get; set; }

        public TimeSpan LagTime { get; private set; }

        public uint SystemHeartBeat
        {
            get { return _systemHeartBeat; }
        }

        public DateTime StartTime { get; private set; }

        public string VersionInformation
        {
            get { return typeof(MSRBHost).Assembly.GetName().Version.ToString(); }
        }

        public static Type[] GetKnownTypes()
        {
            return Scenario.GetKnownTypes();
        }

        /// <summary>
        /// An organism out of the scenario's boundary is put back on it.
        /// </summary>
        /// <returns>true when the organism was out of bounds</returns>
        public bool BoundsChecking(IOrganism organism)
        {
            ILocation location = organism.Location;
            float x = Clip(location.XAxis, EnvironmentScenario.BoundryXRadiusMax);
            float y = Clip(location.YAxis, EnvironmentScenario.BoundryYRadiusMax);
            float z = Clip(location.ZAxis, EnvironmentScenario.BoundryZRadiusMax);
            if (x == location.XAxis && y == location.YAxis && z == location.ZAxis) return false;

            HostingEnvironmentPhysical.SetLocation(organism,
                new Location(x, y, z, location.XRadius, location.YRadius, location.ZRadius));
            return true;
        }

        private static float Clip(float axis, float radiusMax)
        {
            // A boundary of 0 leaves that axis open
            if (radiusMax <= 0) return axis;
            return Math.Max(-radiusMax, Math.Min(radiusMax, axis));
        }

        /// <summary>
        /// A physical cell that is linked is placed in the physical environment (taken into action on
        /// hardware) and its synapses bound; one that is unlinked, deleted or inactive is removed.
        /// </summary>
        public void RegisterPhysicalCell(ICell cell, ActionType actionType)
        {
            if (actionType == ActionType.LinkCell)
            {
                if (HostingEnvironmentPhysical.Registered(cell.Organism)) return;
                if (HostingEnvironmentPhysical.RegisterCell(cell, _simEnv.UsingHW ? ActionType.Action : ActionType.AddCell))
                {
                    HostingEnvironmentPhysical.BindSynapseIO(cell.Organism);
                }
                return;
            }

            if (HostingEnvironmentPhysical.Registered(cell.Organism))
            {
                HostingEnvironmentPhysical.RegisterCell(cell, ActionType.RemoveCell);
            }
        }

        public void Start()
        {
            StartTime = DateTime.Now;
            _simEnv.MainLoopStart();
            _simEnv.TraceLogger.LogWarn(string.Format("Main loop start : {0} organisms alive", Organisms.Alive.Count));

            while (!_simEnv.BreakExit)
            {
                if (_simEnv.PauseState)
                {
                    Thread.Sleep(PauseSleep);
                    continue;
                }

                DateTime heartbeatStart = DateTime.Now;
                _systemHeartBeat++;

                foreach (IOrganism organism in new List<IOrganism>(Organisms.Alive))
                {
                    if (organism.ActiveState != ActiveState.Process || !Organisms.Alive.Contains(organism)) continue;
                    organism.Heartbeat();
                    if (organism.NeuralSystem != null) organism.NeuralSystem.Evaluate();
                }

                if (FitnessFunction != null) FitnessFunction.UpdateOrganisms(Organisms);
                if (Simulation != null) Simulation.RestrictionChecking(this);

                HostingEnvironmentPhysical.SanityCheck();
                HostingEnvironmentPhysical.WaitForIdle();

                LagTime = DateTime.Now - heartbeatStart;
                if (LagTime < HBOrganismCollectionMin) Thread.Sleep(HBOrganismCollectionMin - LagTime);
            }

            _simEnv.TraceLogger.LogWarn(string.Format("Main loop end at heartbeat {0} : {1} alive, {2} dead, {3} inactive",
                _systemHeartBeat, Organisms.Alive.Count, Organisms.Dead.Count, Organisms.Inactive.Count));
            _simEnv.MainLoopEnd();
        }
    }
}
