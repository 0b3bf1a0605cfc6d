/*
 * The simulated world's physical host, as the iRobotController service is the hardware one. Start
 * makes it SimEnv's physical host, starts the simulation engine's clock and releases the startup
 * semaphore "MSRB". Each registered organism is a body in the engine: its drive outputs
 * (IROBOTFORWARD, IROBOTTURNLEFT, IROBOTTURNRIGHT) drive and turn the body while they keep coming,
 * and a contact on the body's left or right front fires the organism's bumper input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using GALVENO.Interfaces;
using GALVENO.Organism;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Robotics.Simulation.Engine;

namespace GALVENO.MSRoboticsEnv
{
    [DisplayName("MSRoboticsEnv")]
    [Description("MSRoboticsEnv service (the simulated world of the organisms)")]
    [Contract(Contract.Identifier)]
    public class MSRoboticsEnvService : DsspServiceBase, IHostingEnvironmentPhysical, IView
    {
        /// <summary>
        /// Largest drive output, as on the robot; it moves a body at MaxSpeed.
        /// </summary>
        private const float MaxWheelTorque = 120f;
        private const float MaxSpeed = 0.5f;
        private const float MaxTurnRate = 2f;
        private const int BumperHitValue = 100;
        private const int StepMilliseconds = 50;
        /// <summary>
        /// The round body fits inside the organism's square location, whose edge touches others first.
        /// </summary>
        private const float BodyShare = 0.9f;

        private readonly SimEnv _simEnv = SimEnv.Instance;
        private readonly SimulationEngine _engine = new SimulationEngine(StepMilliseconds);
        private readonly Dictionary<IOrganism, Entity> _entities = new Dictionary<IOrganism, Entity>();
        private UserControl _displayControl;

        [ServiceState]
        private MSRoboticsEnvState _state = new MSRoboticsEnvState();

        [ServicePort("/msroboticsenv", AllowMultipleInstances = false)]
        private MSRoboticsEnvOperations _mainPort = new MSRoboticsEnvOperations();

        /// <summary>
        /// An organism's body and the bumper inputs bound to it
        /// </summary>
        private sealed class Entity
        {
            public Body Body;
            public float YAxis;
            public bool Bound;
            public BumperDelegate LeftBumper;
            public BumperDelegate RightBumper;
        }

        public MSRoboticsEnvService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
        }

        protected override void Start()
        {
            base.Start();
            _simEnv.HostEnvPhysical = this;
            _simEnv.OnPauseEvent += Pause;
            _engine.Start();
            Semaphore.OpenExisting("MSRB").Release();
        }

        private void Pause(bool paused)
        {
            if (paused) _engine.Stop();
            else _engine.Start();
        }

        public ILocation GetLocation(IOrganism organism)
        {
            Entity entity = Find(organism);
            float radius = entity.Body.Radius / BodyShare;
            return new Location(entity.Body.X, entity.YAxis, entity.Body.Z, radius, radius, radius);
        }

        public ILocation SetLocation(IOrganism organism, ILocation location)
        {
            // An organism not yet born has no body: it only takes the location
            Entity entity = Find(organism);
            if (entity != null)
            {
                lock (_engine.SyncRoot)
                {
                    entity.Body.X = location.XAxis;
                    entity.Body.Z = location.ZAxis;
                    entity.YAxis = location.YAxis;
                }
            }
            organism.Location = location;
            return location;
        }

        public bool RegisterCell(ICell cell, ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.AddCell:
                    IScenario scenario = cell.Organism.HostingEnvironment.EnvironmentScenario;
                    _engine.BoxX = scenario.BoundryXRadiusMax;
                    _engine.BoxZ = scenario.BoundryZRadiusMax;
                    ILocation location = cell.Organism.Location;
                    var entity = new Entity { Body = _engine.Insert(location.XAxis, location.ZAxis, location.XRadius * BodyShare), YAxis = location.YAxis };
                    entity.Body.Contact += (left, right) => Bumped(entity, left, right);
                    lock (_entities) _entities[cell.Organism] = entity;
                    return true;

                case ActionType.RemoveCell:
                    Remove(cell.Organism);
                    return true;
            }

            return false;
        }

        public bool Registered(IOrganism organism)
        {
            lock (_entities) return _entities.ContainsKey(organism);
        }

        /// <summary>
        /// The view of the simulated world; PW disposes its DataContext (the service) on exit.
        /// </summary>
        public UserControl DisplayControl
        {
            get { return _displayControl ?? (_displayControl = new UserControl { DataContext = this }); }
        }

        /// <summary>
        /// The organism's zygote registers before its neurons are born: the synapses are taken from its
        /// neuron cells.
        /// </summary>
        public void BindSynapseIO(IOrganism organism)
        {
            Entity entity = Find(organism);
            if (entity == null) return;
            foreach (INeuron neuron in organism.Cells.Neurons())
            {
                foreach (ISynapse synapse in neuron.InputSynapse.Concat(neuron.OutputSynapse))
                {
                    iRobot.BindSynapseIO(synapse, organism, ref entity.LeftBumper, ref entity.RightBumper, OutputBoundServices);
                }
            }
            entity.Bound = true;
        }

        public void UnBindSynapseIO(IOrganism organism)
        {
            Entity entity = Find(organism);
            if (entity == null) return;
            entity.Bound = false;
            entity.LeftBumper = null;
            entity.RightBumper = null;
        }

        private void OutputBoundServices(object sender, long outputValue, string bindingName, string compositeguid)
        {
            Entity entity;
            lock (_entities) entity = _entities.Where(e => e.Key.Guid.ToString() == compositeguid).Select(e => e.Value).FirstOrDefault();
            if (entity == null || !entity.Bound) return;

            float share = Math.Max(0f, Math.Min(outputValue, MaxWheelTorque)) / MaxWheelTorque;
            switch (bindingName)
            {
                case Globals.IROBOTFORWARD:
                    entity.Body.Drive(share * MaxSpeed);
                    break;

                case Globals.IROBOTTURNLEFT:
                    entity.Body.Turn(-share * MaxTurnRate);
                    break;

                case Globals.IROBOTTURNRIGHT:
                    entity.Body.Turn(share * MaxTurnRate);
                    break;
            }
        }

        private static void Bumped(Entity entity, bool left, bool right)
        {
            BumperDelegate leftBumper = entity.LeftBumper, rightBumper = entity.RightBumper;
            if (left && leftBumper != null) leftBumper(BumperHitValue);
            if (right && rightBumper != null) rightBumper(BumperHitValue);
        }

        /// <summary>
        /// Every body leaves the world.
        /// </summary>
        public void CleanUp()
        {
            foreach (IOrganism organism in Organisms()) Remove(organism);
        }

        /// <summary>
        /// Waits for an engine step in progress, so a heartbeat reads settled positions.
        /// </summary>
        public void WaitForIdle()
        {
            lock (_engine.SyncRoot)
            {
            }
        }

        public void ShutDownService()
        {
            _simEnv.OnPauseEvent -= Pause;
            _engine.Stop();
            CleanUp();
        }

        /// <summary>
        /// A body whose organism has left the hosting environment leaves the world.
        /// </summary>
        public void SanityCheck()
        {
            IHostingEnvironment hostEnv = _simEnv.HostEnv;
            if (hostEnv == null) return;
            foreach (IOrganism organism in Organisms().Where(o => !hostEnv.Organisms.Contains(o))) Remove(organism);
        }

        public void Break()
        {
            lock (_entities)
            {
                foreach (Entity entity in _entities.Values) entity.Body.Stop();
            }
        }

        public int MaxEntitysSupported
        {
            get { return 30; }
        }

        public int EntitysConsumed
        {
            get { return _engine.Count; }
        }

        public void HideExternalCameraWindow(bool hide)
        {
            _engine.ExternalWindowVisible = !hide;
        }

        /// <summary>
        /// PW closes the world's view on exit.
        /// </summary>
        public void Dispose()
        {
            _engine.ExternalWindowVisible = false;
        }

        private Entity Find(IOrganism organism)
        {
            Entity entity;
            lock (_entities) _entities.TryGetValue(organism, out entity);
            return entity;
        }

        private IOrganism[] Organisms()
        {
            lock (_entities) return _entities.Keys.ToArray();
        }

        private void Remove(IOrganism organism)
        {
            Entity entity = Find(organism);
            if (entity == null) return;
            _engine.Remove(entity.Body);
            lock (_entities) _entities.Remove(organism);
        }
    }
}
