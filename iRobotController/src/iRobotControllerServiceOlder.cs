/*
 * Runs a DSS service that connects a GALVENO neural organism to a physical iRobot Roomba. Start
 * registers the service as SimEnv's physical host and spawns StartRoomba, which waits for a mode
 * report before it enables bump handling and signals readiness through a named semaphore. Bump
 * notifications are passed to the left and right bumper delegates, which BindSynapseIO can
 * replace. Neural outputs come back through OutputBoundServices and become drive commands. The
 * bump flags are shared between the notification handler and the evaluation-start handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Services.SubscriptionManager;

using W3C.Soap;
using xml = System.Xml;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using generic = System.Collections.Generic;
using GALVENO.Interfaces;

using roombaCreate = Microsoft.Robotics.Services.IRobot.Roomba.Proxy;
using roombaProxy = Microsoft.Robotics.Services.IRobot.Roomba.Proxy;
using updateProxy = Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy;
using createProxy = Microsoft.Robotics.Services.IRobot.Create.Proxy;

namespace iRobotController
{
    /// <summary>
    /// Implementation class for iRobotController
    /// </summary>
    [DisplayName("iRobotController")]
    [Description("iRobotController service (Controls the Roomba)")]
    [Contract(Contract.Identifier)]
    [ActivationSettings(ShareDispatcher = false, ExecutionUnitsPerDispatcher = 3)]
    public class iRobotControllerService : DsspServiceBase, GALVENO.Interfaces.IHostingEnvironmentPhysical
    {
        /// <summary>
        /// Upper limit for drive values in OutputBoundServices; a larger output is clamped to this
        /// before it is sent to the Roomba.
        /// </summary>
        protected const float IROBOTMAXWHEELTORQUE = 15;
        /// <summary>
        /// Value passed to the bumper delegates whenever a bump is reported or replayed.
        /// </summary>
        private const int BUMPERHITVALUE = 100;
        [ServiceState]
        private iRobotControllerState _state = new iRobotControllerState();
        [ServicePort("/iRobotController", AllowMultipleInstances = false)]
        private iRobotControllerOperations _mainPort = new iRobotControllerOperations();

        [Partner("iRobotSensorUpdates", Contract = Microsoft.Robotics.Services.IRobot.Lite.Proxy.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExisting, Optional = false)]
        Microsoft.Robotics.Services.IRobot.Lite.Proxy.IRobotLiteOperations _iRobotLitePort = new Microsoft.Robotics.Services.IRobot.Lite.Proxy.IRobotLiteOperations();
        /// <summary>
        /// Notification port for the subscription; sensor updates sent by the lite service are
        /// received here.
        /// </summary>
        Microsoft.Robotics.Services.IRobot.Lite.Proxy.IRobotLiteOperations _iRobotSensorUpdates = new Microsoft.Robotics.Services.IRobot.Lite.Proxy.IRobotLiteOperations();

        [Partner("roomba", Contract = roombaProxy.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate, Optional = false)]
        roombaProxy.RoombaOperations _roombaPort = new roombaProxy.RoombaOperations();

        [Partner("create", Contract = createProxy.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExisting, Optional = false)]
        createProxy.CreateOperations _createPort = new createProxy.CreateOperations();

        [Partner("SubMgr", Contract = Microsoft.Dss.Services.SubscriptionManager.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        submgr.SubscriptionManagerPort _subMgrPort = new submgr.SubscriptionManagerPort();
        
        /// <summary>
        /// Becomes true once the Roomba reports a usable mode, which ends the startup loop.
        /// </summary>
        protected bool _ready = false;
        /// <summary>
        /// Set only when the startup subscription fails; while it is non-null the startup loop does
        /// not run.
        /// </summary>
        protected W3C.Soap.Fault fault;
        protected GALVENO.Interfaces.IOrganism _thisHWOrganism;
        protected GALVENO.SimEnv _simEnv = GALVENO.SimEnv.Instance;

        /// <summary>
        /// The bumper delegates do nothing until BindSynapseIO replaces them through its ref
        /// parameters.
        /// </summary>
        protected GALVENO.BumperDelegate _leftBumperHandler = delegate(long e) { return; };
        protected GALVENO.BumperDelegate _rightBumperHandler = delegate(long e) { return; };
        /// <summary>
        /// Holds the last BumpsWheeldrops value handled, or -1 after a repeated value was skipped.
        /// </summary>
        private int _lastBump = -1;
        private bool _leftBump = false;
        private bool _righBump = false;

        public iRobotControllerService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
        }

        /// <summary>
        /// Order matters: SimEnv must point at this host before StartRoomba can complete
        /// initialisation and release waiting code.
        /// </summary>
        protected override void Start()
        {
            base.Start();
   
            _simEnv.HostEnvPhysical = this;
            _iRobotLitePort.Subscribe(_iRobotSensorUpdates);

            SpawnIterator(StartRoomba);
        }

        /// <summary>
        /// The receiver is persistent and the dispatcher has three execution units, so the lock
        /// keeps the bump flags and _lastBump consistent across concurrent updates.
        /// </summary>
        private void UpdateBumpsHandler(updateProxy.UpdateBumpsCliffsAndWalls update)
        {
             lock (this)
            {
                
                //HotFix
                if((int)update.Body.BumpsWheeldrops == _lastBump)
                {
                    // A value equal to the previous one is dropped once. For example, Left, Left,
                    // Left gives handled, skipped (reset to -1), handled.
                    _lastBump = -1;
                    return;
                }

                // Only left-only, right-only and no-bump values change the flags; any other
                // non-zero combination leaves them as they were.
                _lastBump = (int)update.Body.BumpsWheeldrops;

                if (update.Body.BumpsWheeldrops != roombaProxy.BumpsWheeldrops.NoBump)
                {
                    if (update.Body.BumpsWheeldrops == roombaProxy.BumpsWheeldrops.BumpLeft)
                    {
                        _leftBumperHandler(BUMPERHITVALUE);
                        _leftBump = true;
                        return;
                    }
                    else if (update.Body.BumpsWheeldrops == roombaProxy.BumpsWheeldrops.BumpRight)
                    {
                        _rightBumperHandler(BUMPERHITVALUE);
                        _righBump = true;
                        return;
                    }
                    else if (update.Body.BumpsWheeldrops == (roombaProxy.BumpsWheeldrops.BumpLeft | roombaProxy.BumpsWheeldrops.BumpRight))
                    {
                        _rightBumperHandler(BUMPERHITVALUE);
                        _righBump = true;
                    }
                }
                else
                {
                    // NoBump clears both flags so the evaluation-start replay stops sending bumps.
                    _leftBump = false;
                    _righBump = false;
                }
            }
        }

        //roomba startup
        IEnumerator<ITask> StartRoomba()
        {
            //This will subscribe the respective operation ports
            yield return Arbiter.Choice(
                _iRobotLitePort.Subscribe(_iRobotSensorUpdates),
                new Handler<SubscribeResponseType>(this.StartupSubscribeResponseSuccess),
                new Handler<Fault>(this.StartupSubscribeResponseFailure));

            // Counts loop passes. With only timeouts, startup gives up after 60 one-second waits.
            int count = 0;
            _ready = false;
            // _ready is reset after the subscribe choice, so only a usable mode report can end the
            // loop before the count limit.
            while (fault == null)
            {
                //Receiving Value from the roomba
                yield return Arbiter.Choice(
                   Arbiter.Receive<updateProxy.UpdateMode>(false, _iRobotSensorUpdates, this.StartupSensorUpdates),

                    //Wait for 1 second
                   Arbiter.Receive(false, TimeoutPort(1000), this.StartupSensorWaitNotify));

                count++;

                // A mode update and a timeout both count as one pass.
                if (_ready || count >= 60)
                {
                    break;
                }

            }

        }

        private void StartupSubscribeResponseSuccess(SubscribeResponseType response)
        {
            _ready = true;
        }

        /// <summary>
        /// The first fault reason is logged when one exists; otherwise a default message is used.
        /// </summary>
        private void StartupSubscribeResponseFailure(W3C.Soap.Fault f)
        {
            fault = f;

            string failureReason = (fault.Reason == null || fault.Reason.Length < 1) ?
                "Failure subscribing to iRobot Roomba" : fault.Reason[0].Value;

            GALVENO.TraceLogger.LogException("Exception starting roomba", new Exception(failureReason));
        }

        /// <summary>
        /// Only the Create, Passive, Safe and Full modes count as ready. Any other mode is logged,
        /// and the loop keeps waiting.
        /// </summary>
        private void StartupSensorUpdates(updateProxy.UpdateMode notification)
        {
            Console.WriteLine(string.Format("Startup event {0}", notification.Body));
            switch (notification.Body.RoombaMode)
            {
                case roombaProxy.RoombaMode.Create:
                case roombaProxy.RoombaMode.Passive:
                case roombaProxy.RoombaMode.Safe:
                case roombaProxy.RoombaMode.Full:
                    {
                        _ready = true;

                        // The bump receiver is activated only after a usable mode has been seen,
                        // so earlier bump updates are not handled.
                        Activate(
                           Arbiter.Receive<updateProxy.UpdateBumpsCliffsAndWalls>(true, _iRobotSensorUpdates, this.UpdateBumpsHandler)
                        );


                        _roombaPort.RoombaPlaySong(2);

                        RobotInitCompleted();

                        break;
                    }
                default:
                    {
                        Console.WriteLine(string.Format("Startup got {0}", notification.Body));
                        break;
                    }
            }
        }

        /// <summary>
        /// Releases one count on an existing named semaphore so a waiter elsewhere knows the robot
        /// is ready. OpenExisting throws if no semaphore with this name exists.
        /// </summary>
        private void RobotInitCompleted()
        {
            string key = "MSRB";
            Semaphore sem = Semaphore.OpenExisting(key);

            sem.Release(1);
        }

        private void StartupSensorWaitNotify(DateTime timeout)
        {
        }

        #region Host hardware
        public GALVENO.Interfaces.ILocation GetLocation(IOrganism organism)
        {
            throw new NotImplementedException();
        }

        public GALVENO.Interfaces.ILocation SetLocation(IOrganism organism, ILocation location)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Registers the set of cell with this physical roomba device
        /// </summary>
        /// <param name="cell">Input cell, must be part of main composite cell</param>
        /// <returns>Sucess or failure</returns>
        public bool RegisterCell(ICell cell, ActionType actionType)
        {
            // Only Create stores the organism and hooks evaluation start. A later Create replaces
            // the stored organism, and every other action returns false.
            if (actionType == ActionType.Create)
            {
                _thisHWOrganism = cell.Organism;
                _thisHWOrganism.NeuralSystem.NotifyEvaluationStart += new EventHandler(NeuralSystem_NotifyEvaluationStart);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Replays bumps still held at the start of each evaluation so the network sees a bumper
        /// that stayed pressed.
        /// </summary>
        void NeuralSystem_NotifyEvaluationStart(object sender, EventArgs e)
        {
            if (_leftBump)
                _leftBumperHandler(BUMPERHITVALUE);
            if (_righBump)
                _rightBumperHandler(BUMPERHITVALUE);
        }

        /// <summary>
        /// Tests whether the given organism is associated with this environment
        /// </summary>
        /// <param name="organism">Organism to test</param>
        /// <returns>Yes or No</returns>
        public bool Registered(IOrganism organism)
        {
            // Plain reference comparison with the single organism registered through RegisterCell.
            return organism == _thisHWOrganism ? true : false;
        }

        public void BindSynapseIO(ISynapse synapse, IOrganism organism)
        {
            // The bumper delegates are passed by ref so the binder can swap in handlers that feed
            // the synapse. OutputBoundServices is handed over as the output callback.
            GALVENO.Organism.iRobot.BindSynapseIO(synapse, organism, ref _leftBumperHandler, ref _rightBumperHandler, OutputBoundServices);
        }

        public void UnBindSynapseIO(ISynapse synapse, IOrganism organism)
        {
            throw new NotImplementedException();
        }

        public void CleanUp()
        {
            RoombaStop();
        }

        private void RoombaStop()
        {
            // A zero first argument stops the drive.
            _roombaPort.RoombaDrive(0, 0);
        }

        public void WaitForIdle()
        {
            // Restores the organism's energy to its initial value between runs.
            if (_thisHWOrganism != null)
                _thisHWOrganism.Energy = _thisHWOrganism.InitEnergy;
        }

        public void SanityCheck()
        {

        }

        public void Break()
        {
            RoombaStop();
        }
        /// <summary>
        /// One physical robot hosts at most one organism.
        /// </summary>
        public int MaxEntitysSupported
        {
            get { return 1; }
        }

        /// <summary>
        /// Reports 1 while an organism is registered and 0 otherwise.
        /// </summary>
        public int EntitysConsumed
        {
            get 
            {
                if (_thisHWOrganism == null)
                    return 0;
                else
                    return 1;
                      
            }
        }

        public int EntitysTolerence
        {
            get { return 0; }
        }

        public void HideExternalCameraWindow(bool hide)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Output gates
        /// <summary>
        /// Maps a neural output binding onto a single Roomba drive command; binding names not
        /// listed are ignored.
        /// </summary>
        public void OutputBoundServices(object sender, long outputValue, string bindingName, string compositeguid)
        {
           

            // Only the upper bound is clamped: 40 becomes 15, while negative values pass
            // unchanged.
            if (outputValue > IROBOTMAXWHEELTORQUE)
                outputValue = (long)IROBOTMAXWHEELTORQUE;

            // All three cases send the clamped value as the first argument, and the second
            // argument (0, 1 or -1) is the only difference between them.
            switch (bindingName)
            {
                case "IROBOTFORWARD":
                    {
                        _roombaPort.RoombaDrive(((int)outputValue), 0);
                        break;
                    }
                case "IROBOTTURNLEFT":
                    {
                        _roombaPort.RoombaDrive(((int)outputValue), 1);
                        break;
                    }
                case "IROBOTTURNRIGHT":
                    {
                        _roombaPort.RoombaDrive(((int)outputValue), -1);
                        break;
                    }

            }

        }

        #endregion
    }
}
