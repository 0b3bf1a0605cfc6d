/*
 * Connects one hardware-bound organism to a real robot through DSS ports. Start registers the
 * service as the simulation's physical host and spawns StartRoomba. StartRoomba subscribes to
 * sensor notifications, waits up to about a minute for a mode report, then arms the bump, power
 * and mode receivers and releases a named startup semaphore. Bump updates pass through one locked
 * handler that sets the status flags and forwards bumper hits to the organism; on any cliff, wheel
 * drop, virtual wall or lasting overcurrent it stops the drive, turns the cleaning motors off and
 * pauses the run. Drive outputs arrive through OutputBoundServices and are dropped while paused,
 * charging or low on battery, and flag changes are raised on the UI thread captured by
 * DisplayControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;
using GALVENO;
using GALVENO.Interfaces;
using GALVENO.Organism;
using GALVENO.Utils;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Robotics.Services.IRobot.Roomba.Proxy;
using Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy;
using Microsoft.Robotics.Services.IRobot.Lite.Proxy;
using W3C.Soap;

// ReSharper disable CheckNamespace
namespace iRobotController
// ReSharper restore CheckNamespace
{
	/// <summary>
	/// Implementation class for iRobotController
	/// </summary>
	[DisplayName("iRobotController")]
	[Description("iRobotController service (Controls the Roomba)")]
	[Contract(Contract.Identifier)]
	[ActivationSettingsAttribute(ShareDispatcher = false, ExecutionUnitsPerDispatcher = 3)]
	public class iRobotControllerService : DsspServiceBase, IHostingEnvironmentPhysical, INotifyPropertyChanged, IView
	{
		#region Public Members

		/// <summary>
		/// The bound handler fires on every assignment of true, even when the flag is already set,
		/// so each processed bump update keeps sending the hit value. The change notification is
		/// raised only when the value actually flips.
		/// </summary>
		public bool RightBumperHit
		{
			get
			{
				return _rightBumperHit;
			}
			set
			{
				if(_rightBumperHandler != null)
				{
					if (value)
					{
						_rightBumperHandler(BUMPERHITVALUE);
					}
				}

				if (_rightBumperHit == value) return;
				_rightBumperHit = value;
				RaisePropertyChangedUIThread("RightBumperHit");
			}
		}
		/// <summary>
		/// Mirrors RightBumperHit for the left side: the handler fires on every true assignment,
		/// and the notification is raised only on a real change.
		/// </summary>
		public bool LeftBumperHit
		{
			get
			{
				return _leftBumperHit;
			}
			set
			{
				if (_leftBumperHandler != null)
				{
					if (value)
					{
						_leftBumperHandler(BUMPERHITVALUE);
					}
				}

				if (_leftBumperHit == value) return;
				_leftBumperHit = value;
				RaisePropertyChangedUIThread("LeftBumperHit");
			}
		}

		/// <summary>
		/// This setter and the status flags below only store the value and notify the UI on a real
		/// change. They all go through RaisePropertyChangedUIThread, which notifies only once
		/// DisplayControl has been read and has captured the UI dispatcher.
		/// </summary>
		public bool LeftCliffDetected
		{
			get
			{
				return _leftCliffDetected;
			}
			set
			{
				if (_leftCliffDetected == value) return;
				_leftCliffDetected = value;
				RaisePropertyChangedUIThread("LeftCliffDetected");
			}
		}
		public bool RightCliffDetected
		{
			get
			{
				return _rightCliffDetected;
			}
			set
			{
				if (_rightCliffDetected == value) return;
				_rightCliffDetected = value;
				RaisePropertyChangedUIThread("RightCliffDetected");
			}
		}
		
		public bool LeftWheelDrop
		{
			get
			{
				return _leftWheelDrop;
			}
			set
			{
				if (_leftWheelDrop == value) return;
				_leftWheelDrop = value;
				RaisePropertyChangedUIThread("LeftWheelDrop");
			}
		}
		public bool RightWheelDrop
		{
			get
			{
				return _rightWheelDrop;
			}
			set
			{
				if (_rightWheelDrop == value) return;
				_rightWheelDrop = value;
				RaisePropertyChangedUIThread("RightWheelDrop");
			}
		}

		public bool LeftWheelOvercurrent
		{
			get
			{
				return _leftWheelOvercurrent;
			}
			set
			{
				if (_leftWheelOvercurrent == value) return;
				_leftWheelOvercurrent = value;
				RaisePropertyChangedUIThread("LeftWheelOvercurrent");
			}
		}
		public bool RightWheelOvercurrent
		{
			get
			{
				return _rightWheelOvercurrent;
			}
			set
			{
				if (_rightWheelOvercurrent == value) return;
				_rightWheelOvercurrent = value;
				RaisePropertyChangedUIThread("RightWheelOvercurrent");
			}
		}
		public bool SideBrushOvercurrent
		{
			get
			{
				return _sideBrushOvercurrent;
			}
			set
			{
				if (_sideBrushOvercurrent == value) return;
				_sideBrushOvercurrent = value;
				RaisePropertyChangedUIThread("SideBrushOvercurrent");
			}
		}
		public bool VacuumOvercurrent
		{
			get
			{
				return _vacuumOvercurrent;
			}
			set
			{
				if (_vacuumOvercurrent == value) return;
				_vacuumOvercurrent = value;
				RaisePropertyChangedUIThread("VacuumOvercurrent");
			}
		}
		public bool MainBrushOvercurrent
		{
			get
			{
				return _mainBrushOvercurrent;
			}
			set
			{
				if (_mainBrushOvercurrent == value) return;
				_mainBrushOvercurrent = value;
				RaisePropertyChangedUIThread("MainBrushOvercurrent");
			}
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Upper clamp for drive outputs in OutputBoundServices; a larger organism output is sent
		/// as 120.
		/// </summary>
		private const float IROBOTMAXWHEELTORQUE = 120f;
		/// <summary>
		/// Used both as the signal strength passed to the bumper handlers and as the scale that
		/// turns charge/capacity into a percentage.
		/// </summary>
		private const int BUMPERHITVALUE = 100;
		private W3C.Soap.Fault _fault;
		private bool _ready;
		private IOrganism _thisHWOrganism;
		private BumperDelegate _leftBumperHandler;
		private BumperDelegate _rightBumperHandler;
		/// <summary>
		/// Together with _lastBindingName, remembers the last drive command sent so that identical
		/// repeats are not resent; RoombaDriveStop clears both.
		/// </summary>
		private long _lastOutputValue;
		private string _lastBindingName;
		/// <summary>
		/// Percentage of charge below which the run is paused and the robot is sent to its dock.
		/// </summary>
		private static readonly decimal CHARGE_STATE_THRESHOLD = new decimal(50);
		private bool _rightBumperHit;
		private bool _leftBumperHit;
		private bool _leftCliffDetected;
		private bool _rightCliffDetected;
		private bool _leftWheelDrop;
		private bool _rightWheelDrop;
		private bool _leftWheelOvercurrent;
		private bool _rightWheelOvercurrent;
		private bool _sideBrushOvercurrent;
		private bool _vacuumOvercurrent;
		private bool _mainBrushOvercurrent;
		/// <summary>
		/// Set only by Pause from the simulation's pause event, and checked before sending drive
		/// commands.
		/// </summary>
		private bool _paused;
		/// <summary>
		/// While charging or low on battery, RoombaDriveStop and SetVacuumStateOn send nothing, and
		/// OutputBoundServices drops drive outputs.
		/// </summary>
		private bool _isRoombaCharging;
		private bool _batteryLow;
		private HWFaultTolerance _hwDriveFaultTolerance;
		private HWFaultTolerance _hwVacuumFaultTolerance;
		private Dispatcher _uiDispatcher;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		private const bool TESTING_HW = false;
		private System.Windows.Controls.UserControl _displayControl;
		private readonly Action<string> _raiseUINotify;
		#endregion

		#region Service State And Main Port

		[ServiceState]
		private iRobotControllerState _state = new iRobotControllerState();

		[ServicePort("/iRobotController", AllowMultipleInstances = false)]
		private iRobotControllerOperations _mainPort = new iRobotControllerOperations();

		#endregion

		#region Roomba Port Kind

		/// <summary>
		/// Implements the Roomba Continuous Sensor Updates
		/// </summary>
		[Partner("iRobotSensorUpdates",
			Contract = "http://schemas.microsoft.com/robotics/2007/02/irobotlite.html",
			CreationPolicy = PartnerCreationPolicy.CreateAlways,
			Optional = false)]
		private readonly IRobotLiteOperations _iRobotLitePort = new IRobotLiteOperations();

		/// <summary>
		/// Notification port passed to Subscribe; every sensor receiver in this class listens on
		/// it.
		/// </summary>
		private readonly IRobotLiteOperations _iRobotSensorUpdates = new IRobotLiteOperations();
		/// <summary>
		/// REAL ROOMBA SERVICE REFERENCE
		/// </summary>
		[Partner("roomba",
			Contract = "http://schemas.microsoft.com/robotics/2007/01/irobot.html",
			CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate,
			Optional = false)]
		private readonly RoombaOperations _roombaPort = new RoombaOperations();

		#endregion
		// Sim Environment
		private readonly SimEnv _simEnv = SimEnv.Instance;

		#region Hardware Fault Tolerance Setup

		/// <summary>
		/// Last raw bump/wheel-drop value processed; -1 means no value is held, so the next update
		/// is always processed.
		/// </summary>
		private int _lastBump = -1;
		/// <summary>
		/// Tolerance and reset windows handed to HWFaultTolerance; drive motors get 250 ms / 500
		/// ms, and the cleaning motors get the shorter 100 ms / 250 ms below.
		/// </summary>
		private TimeSpan _hwDriveFaultToleranceTime = new TimeSpan(0, 0, 0, 0, 250);
		private TimeSpan _hwDriveFaultToleranceResetTime = new TimeSpan(0, 0, 0, 0, 500);

		private readonly TimeSpan _hwVacuumFaultToleranceTime = new TimeSpan(0, 0, 0, 0, 100);
		private readonly TimeSpan _hwVacuumFaultToleranceResetTime = new TimeSpan(0, 0, 0, 0, 250);

		#endregion

		#region Overrides

		/// <summary>
		/// Service Constructor
		/// </summary>
		public iRobotControllerService(DsspServiceCreationPort creationPort) 
			: base(creationPort)
		{
			// Cached as an Action<string> so Dispatcher.Invoke can call RaisePropertyChanged with
			// the property name as its argument.
			_raiseUINotify = RaisePropertyChanged;
		}
		/// <summary>
		/// Service Start
		/// </summary>
		protected override void Start()
		{
			base.Start();
			// Registers this instance on the shared simulation singleton and routes its pause
			// requests to Pause.
			_simEnv.HostEnvPhysical = this;
			_simEnv.OnPauseEvent += Pause;

			// The tolerance objects must exist before any bump update arrives; the receivers that
			// use them are only activated later, in OnRoombaConnected.
			_hwDriveFaultTolerance = new HWFaultTolerance(_hwDriveFaultToleranceTime, _hwDriveFaultToleranceResetTime);
			_hwVacuumFaultTolerance = new HWFaultTolerance(_hwVacuumFaultToleranceTime, _hwVacuumFaultToleranceResetTime);
			// Subscribe for Bumper events
			_iRobotLitePort.Subscribe(_iRobotSensorUpdates);
			
			// Startup continues asynchronously so Start returns without waiting for the robot.
			SpawnIterator(StartRoomba);
		}
		
		#endregion

		#region Sensor Update Handlers

		/// <summary>
		/// Look for cliffs, bumps, walls, and wheel drops
		/// </summary>
		/// <param name="update"></param>
		private void UpdateBumpsHandler(UpdateBumpsCliffsAndWalls update)
		{
			// The bump receiver is persistent and the dispatcher has three execution units, so the
			// lock keeps overlapping updates from interleaving flag changes and stop commands.
			lock (this)
			{
				IsRoombaSafe(update);
				CheckAndUpdateBumpers(update);
				CheckIsSafeCliff(update);
				CheckIsSafeWheelsDown(update);
				CheckIsSafeVirtualWall(update);
			}
		}

		private void UpdatePowerHandler(UpdatePower updatePower)
		{
			// An implausible reading pauses the run and marks the battery low, which also blocks
			// all later motor commands until a later update clears the flag; it gives no charge.
			if (!IsRoombaBatteryWorking(updatePower))
			{
				_simEnv.SetPause(true);
				_simEnv.HostEnv.ProcessingState = "Battery Fault, try recharging";
				_batteryLow = true;
				return;
			}

			// Charge as a percentage of capacity; for example a charge of 1200 with a capacity of
			// 3000 gives 40.
			decimal chargePercent = ((decimal)updatePower.Body.Charge) / updatePower.Body.Capacity * BUMPERHITVALUE;
			_isRoombaCharging = (updatePower.Body.ChargingState == ChargingState.Charging);

			//if battery state has been changed to sim
			if (_simEnv.PauseState) return;

			// Reached only when the simulation is not already paused. Continuing the example, 40
			// is below the threshold of 50, so the run is paused and a dock search is spawned; a
			// reading at or above 50 clears the low-battery flag.
			if (chargePercent < CHARGE_STATE_THRESHOLD)
			{
				_simEnv.SetPause(true);
				_batteryLow = true;
				SpawnIterator(SeekDock);
			}
			else
			{
				_batteryLow = false;
			}
		}
		/// <summary>
		/// Rejects a zero capacity, a zero charge, or a charge above capacity.
		/// </summary>
		private static bool IsRoombaBatteryWorking(UpdatePower updatePower)
		{
			//Check for abnormals
			//Fix for odd power level on start up!
			if (updatePower.Body.Capacity == 0) return false;
			if (updatePower.Body.Charge == 0) return false;
			if (updatePower.Body.Charge > updatePower.Body.Capacity) return false;
			return true;
		}

		/// <summary>
		/// Switches the robot to safe mode and then asks it to dock. Each Thread.Sleep holds a
		/// dispatcher thread for two seconds; the iterator yields no tasks.
		/// </summary>
		private IEnumerator<ITask> SeekDock()
		{
			_simEnv.HostEnv.ProcessingState = "Low batterys, searching for charger";
			_roombaPort.RoombaSetMode(RoombaMode.Safe, true);
			System.Threading.Thread.Sleep(2000);
			_roombaPort.RoombaSeekDock();
			System.Threading.Thread.Sleep(2000);
			yield break;
		}

		//This handles the following situations
		//Overcurrents
		//Cliffing
		//Wheels off the ground
		private void IsRoombaSafe(UpdateBumpsCliffsAndWalls update)
		{
			//No errors found
			if (update.Body.MotorOvercurrents == MotorOvercurrents.None)
			{
				// With no overcurrent bits set, all five flags are cleared at once and the
				// tolerance checks are skipped.
				LeftWheelOvercurrent = false;
				RightWheelOvercurrent = false;
				VacuumOvercurrent = false;
				SideBrushOvercurrent = false;
				MainBrushOvercurrent = false;
				return;
			}

			// One timestamp is taken so that every tolerance check for this update compares
			// against the same moment.
			DateTime now = DateTime.Now;
			CheckIsSafeDriveWheelsOverCurrent(update, now);
			CheckIsSafeVacuumingOverCurrent(update, now);
		}
		private void CheckIsSafeVirtualWall(UpdateBumpsCliffsAndWalls update)
		{
			if (update.Body.VirtualWall)
			{
				// A virtual wall stops the robot immediately, with no tolerance delay.
				SetRoombaIsNotSafe("Virtual Wall detected");
			}
		}
		private void CheckIsSafeWheelsDown(UpdateBumpsCliffsAndWalls update)
		{
			// Bits 4, 8 and 16 of the raw value mark right, left and front wheel drops, and bits 1
			// and 2 are the bumpers. For example, a value of 6 means right wheel drop plus left
			// bumper.
			if (((int)update.Body.BumpsWheeldrops & 4) == 4)
			{
				RightWheelDrop = true;
				SetRoombaIsNotSafe("Right Wheel is off the ground");

			}
			else
			{
				RightWheelDrop = false;
			}

			if (((int)update.Body.BumpsWheeldrops & 8) == 8)
			{
				LeftWheelDrop = true;
				SetRoombaIsNotSafe("Left Wheel is off the ground");

			}
			else
			{
				LeftWheelDrop = false;
			}


			// A front wheel drop stops the robot but sets no status flag.
			if (((int)update.Body.BumpsWheeldrops & 16) == 16)
			{
				SetRoombaIsNotSafe("Front Wheel is off the ground");
			}
		}
		private void CheckIsSafeCliff(UpdateBumpsCliffsAndWalls update)
		{
			// Front-left and left cliff sensors are merged into one flag, and a hit on either
			// stops the robot.
			if (update.Body.CliffFrontLeft || update.Body.CliffLeft)
			{
				LeftCliffDetected = true;
				SetRoombaIsNotSafe("Left Cliff detected");

			}
			else
			{
				LeftCliffDetected = false;
			}


			if (update.Body.CliffFrontRight || update.Body.CliffRight)
			{
				RightCliffDetected = true;
				SetRoombaIsNotSafe("Right Cliff detected");
			}
			else
			{
				RightCliffDetected = false;
			}
		}
		/// <summary>
		/// All three cleaning motors share one tolerance object. Each flag is set at once, but the
		/// stop happens only when that object reports its threshold reached, and the message lists
		/// every overcurrent bit set.
		/// </summary>
		private void CheckIsSafeVacuumingOverCurrent(UpdateBumpsCliffsAndWalls update, DateTime now)
		{
			if ((update.Body.MotorOvercurrents & MotorOvercurrents.MainBrush) == MotorOvercurrents.MainBrush)
			{
				MainBrushOvercurrent = true;
				if (_hwVacuumFaultTolerance.HasFaultToleranceThresholdBeenReached(now)) SetRoombaIsNotSafe(update.Body.MotorOvercurrents.ToString());
			}
			else
			{
				MainBrushOvercurrent = false;
			}
			if ((update.Body.MotorOvercurrents & MotorOvercurrents.SideBrush) == MotorOvercurrents.SideBrush)
			{
				SideBrushOvercurrent = true;
				if (_hwVacuumFaultTolerance.HasFaultToleranceThresholdBeenReached(now)) SetRoombaIsNotSafe(update.Body.MotorOvercurrents.ToString());
			}
			else
			{
				SideBrushOvercurrent = false;
			}
			if ((update.Body.MotorOvercurrents & MotorOvercurrents.Vacuum) == MotorOvercurrents.Vacuum)
			{
				VacuumOvercurrent = true;
				if (_hwVacuumFaultTolerance.HasFaultToleranceThresholdBeenReached(now)) SetRoombaIsNotSafe(update.Body.MotorOvercurrents.ToString());
			}
			else
			{
				VacuumOvercurrent = false;
			}
		}
		/// <summary>
		/// Same pattern for the drive wheels, using the drive tolerance object with its longer
		/// windows.
		/// </summary>
		private void CheckIsSafeDriveWheelsOverCurrent(UpdateBumpsCliffsAndWalls update, DateTime now)
		{
			if ((update.Body.MotorOvercurrents & MotorOvercurrents.LeftWheel) == MotorOvercurrents.LeftWheel)
			{
				LeftWheelOvercurrent = true;
				if (_hwDriveFaultTolerance.HasFaultToleranceThresholdBeenReached(now)) SetRoombaIsNotSafe(update.Body.MotorOvercurrents.ToString());
			}
			else
			{
				LeftWheelOvercurrent = false;
			}
			if ((update.Body.MotorOvercurrents & MotorOvercurrents.RightWheel) == MotorOvercurrents.RightWheel)
			{
				RightWheelOvercurrent = true;
				if (_hwDriveFaultTolerance.HasFaultToleranceThresholdBeenReached(now)) SetRoombaIsNotSafe(update.Body.MotorOvercurrents.ToString());
			}
			else
			{
				RightWheelOvercurrent = false;
			}
		}
		/// <summary>
		/// Stops the drive, switches the cleaning motors off, pauses the run and shows the reason
		/// in the host's processing state. Both motor calls do nothing while charging or low on
		/// battery.
		/// </summary>
		private void SetRoombaIsNotSafe(string problemPart)
		{
			RoombaDriveStop();
			SetVacuumStateOn(false);
			_simEnv.SetPause(true);
			_simEnv.HostEnv.ProcessingState = "Check : " + problemPart;
		}
		private void CheckAndUpdateBumpers(UpdateBumpsCliffsAndWalls update)
		{
			// A value equal to the last one is skipped once and the memory is reset. For example,
			// three updates of 1 in a row process the first, skip the second and process the
			// third.
			if ((int)update.Body.BumpsWheeldrops == _lastBump)
			{
				_lastBump = -1;
				return;
			}
			
			_lastBump = (int)update.Body.BumpsWheeldrops;

			// The raw value also carries the wheel-drop bits, so a change in wheel drops alone
			// also causes the bumpers to be re-evaluated.
			RightBumperHit = ((int)update.Body.BumpsWheeldrops & 1) == 1;

			LeftBumperHit = ((int)update.Body.BumpsWheeldrops & 2) == 2;

		}

		#endregion

		#region Startup Handlers

		/// <summary>
		/// First waits for the subscribe request to succeed or fault. On success, it polls up to 60
		/// times for a mode notification, each wait bounded by a one-second timeout.
		/// </summary>
		private IEnumerator<ITask> StartRoomba()
		{
			//Wait for the connection service to startup and subscribe
			yield return Arbiter.Choice(
					_iRobotLitePort.Subscribe(_iRobotSensorUpdates),
					delegate(SubscribeResponseType response) { StartupSubscribeResponseSuccess(response); },
					delegate(Fault f) { StartupSubscribeResponseFailure(f); }
				);

			if (_fault == null)
			{
				//You need to wait to get a response on the notify updates
				//The update can come back before the response

				int count = 0;
				// The subscribe success handler has just set _ready, so it is reset here;
				// otherwise the loop would end before any mode notification arrived.
				_ready = false;
				while (!_ready && count < 60)
				{
					// A notification that arrives before this receiver is active waits on the port
					// and is picked up by the next iteration.
					yield return Arbiter.Choice(
						Arbiter.Receive<UpdateMode>(false, _iRobotSensorUpdates,
										OnRoombaConnected),
						Arbiter.Receive(false, TimeoutPort(1000), StartupSensorWaitNotify)
						);
					count++;
				}
			}
		}

		private void StartupSubscribeResponseSuccess(SubscribeResponseType response)
		{
			_ready = true;
		}

		private void StartupSubscribeResponseFailure(Fault f)
		{
			_fault = f;
			// Uses the first fault reason when one exists, and a fixed message otherwise.
			string reason = _fault.Reason == null || _fault.Reason.Length < 1
						? "Failure subscribing to iRobot Roomba" : _fault.Reason[0].Value;
			_simEnv.TraceLogger.LogException("Exception starting roomba", new Exception(reason));
		}

		/// <summary>
		/// Only safe, full or passive mode counts as connected; any other mode leaves _ready false,
		/// and the startup loop keeps waiting.
		/// </summary>
		void OnRoombaConnected(UpdateMode notification)
		{
			// Check that the Roomba has been successfully put into safemode
			if (notification.Body.RoombaMode == RoombaMode.Safe ||
				notification.Body.RoombaMode == RoombaMode.Full ||
				notification.Body.RoombaMode == RoombaMode.Passive)
			{
				_ready = true;
				// Bump and mode receivers are persistent. The power receiver handles a single
				// message and is armed again in CleanUp.
				Activate(
					Arbiter.Receive<UpdateBumpsCliffsAndWalls>(true, _iRobotSensorUpdates, UpdateBumpsHandler));

				Activate(
					Arbiter.Receive<UpdatePower>(false, _iRobotSensorUpdates, UpdatePowerHandler));

				Activate(
					Arbiter.Receive<UpdateMode>(true, _iRobotSensorUpdates, UpdateModeHandler));

				_roombaPort.RoombaPlaySong(1);
				SetVacuumStateOn(true);
				_roombaPort.RoombaPlaySong(2);

				// Robot mode is activated - now release lock.
				RobotInitCompleted();
			}
		}
		/// <summary>
		/// Empty persistent handler that consumes mode notifications after startup.
		/// </summary>
		private static void UpdateModeHandler(UpdateMode mode){}
		/// <summary>
		/// Does nothing while charging or low on battery. Otherwise it either starts the vacuum,
		/// side brush and main brush, or sends an empty motor command that stops them all.
		/// </summary>
		private void SetVacuumStateOn(bool on)
		{
			if (_isRoombaCharging) return;
			if (_batteryLow) return;
			if (on)
			{
				_roombaPort.RoombaSetCleaningMotors(RoombaMotorBits.Vacuum | RoombaMotorBits.SideBrush | RoombaMotorBits.MainBrush);
				return;
			}
			_roombaPort.RoombaSetCleaningMotors(new CmdMotors());
		}

		/// <summary>
		/// OpenExisting throws if no semaphore with that name exists. Releasing it lets whatever
		/// waits on it continue once the robot mode is active.
		/// </summary>
		private static void RobotInitCompleted()
		{
			// Open the startup semaphore
			var rs = System.Threading.Semaphore.OpenExisting("MSRB");

			// Free the semaphore now.
			rs.Release();
		}

		/// <summary>
		/// Time out if robot does not respond
		/// </summary>
		/// <param name="timeout"></param>
		private void StartupSensorWaitNotify(DateTime timeout)
		{
			if(TESTING_HW) 
			{
				RobotInitCompleted();
				_ready = true;
			}
		}

		#endregion

		#region IHostingEnvironmentPhysical Members

		/// <summary>
		/// Location is not supported for the physical host; this method and SetLocation always
		/// throw.
		/// </summary>
		public ILocation GetLocation(IOrganism organism)
		{
			throw new NotSupportedException();
		}

		public ILocation SetLocation(IOrganism organism, ILocation location)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only action cells are accepted, and the last accepted cell's organism becomes the
		/// hardware organism. The cleaning motors start on registration.
		/// </summary>
		public bool RegisterCell(ICell cell, ActionType actionType)
		{
			if (actionType != ActionType.Action) return false;
			_thisHWOrganism = cell.Organism;
			_thisHWOrganism.NeuralSystem.NotifyEvaluationStart += NeuralSystem_NotifyEvaluationStart;
			SetVacuumStateOn(true);
			return true;
		}

		/// <summary>
		/// At each evaluation start, a bumper that is still pressed sends its hit value again. The
		/// right bumper takes precedence, so when both are pressed only the right handler is
		/// called.
		/// </summary>
		void NeuralSystem_NotifyEvaluationStart()
		{
			if (RightBumperHit && _rightBumperHandler != null)
			{
				_rightBumperHandler(BUMPERHITVALUE);
				return;
			}

			if (LeftBumperHit && _leftBumperHandler != null)
			{
				_leftBumperHandler(BUMPERHITVALUE);
			}
		}

		public bool Registered(IOrganism organism)
		{
			return organism == _thisHWOrganism;
		}

		/// <summary>
		/// Created on first read on the calling thread, whose dispatcher is then used for all later
		/// flag notifications.
		/// </summary>
		public UserControl DisplayControl
		{
			get
			{
				if (_displayControl == null)
				{
					_uiDispatcher = Dispatcher.CurrentDispatcher;
					_displayControl = new RoombaStatus(this);
				}
				return _displayControl;
			}
		}
		private void RaisePropertyChangedUIThread(string propertyName)
		{
			// No status panel (command line, tests): no UI thread to notify.
			if (_uiDispatcher == null) return;
			// Invoke is synchronous, so the sensor thread waits until the UI thread has run the
			// notification at background priority.
			_uiDispatcher.Invoke(DispatcherPriority.Background, _raiseUINotify, propertyName);
		}
		/// <summary>
		/// PW disposes the status panel's DataContext on exit: flag changes stop going to its UI thread.
		/// </summary>
		public void Dispose()
		{
			_uiDispatcher = null;
		}
		public void RaisePropertyChanged(string propertyName)
		{
			// A null name or having no subscribers raises nothing.
			if (propertyName != null && PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		public void BindSynapseIO(ISynapse synapse, IOrganism organism)
		{
			// The bumper handler fields are passed by reference so the call can assign them, and
			// OutputBoundServices is supplied as the output callback.
			iRobot.BindSynapseIO(synapse, organism, ref _leftBumperHandler,
				ref _rightBumperHandler, OutputBoundServices);
		}

		public void UnBindSynapseIO(ISynapse synapse, IOrganism organism)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The zygote registers before the neurons are born: the synapses are taken from the
		/// organism's neuron cells.
		/// </summary>
		public void BindSynapseIO(IOrganism organism)
		{
			foreach (INeuron neuron in organism.Cells.Neurons())
			{
				foreach (ISynapse synapse in neuron.InputSynapse)
				{
					BindSynapseIO(synapse, organism);
				}
				foreach (ISynapse synapse in neuron.OutputSynapse)
				{
					BindSynapseIO(synapse, organism);
				}
			}
		}

		public void UnBindSynapseIO(IOrganism organism)
		{
			foreach (ISynapse synapse in organism.NeuralSystem.Synapses)
			{
				UnBindSynapseIO(synapse, organism);
			}
		}

		/// <summary>
		/// Stops driving and cleaning, then arms the power receiver again so the next power update
		/// is checked.
		/// </summary>
		public void CleanUp()
		{
			RoombaDriveStop();
			SetVacuumStateOn(false);
			Activate(
				Arbiter.Receive<UpdatePower>(false, _iRobotSensorUpdates, UpdatePowerHandler));
		}

		/// <summary>
		/// Clearing the remembered command ensures the next drive output after a stop is sent, even
		/// if it matches the last one.
		/// </summary>
		private void RoombaDriveStop()
		{
			if (_isRoombaCharging) return;
			if (_batteryLow) return;
			_roombaPort.RoombaDrive(0, 0);
			_lastOutputValue = 0;
			_lastBindingName = null;
		}

		public void WaitForIdle()
		{
			// Resets the bound organism's energy to its initial value each time.
			if (_thisHWOrganism != null)
			{
				_thisHWOrganism.Energy = _thisHWOrganism.InitEnergy;
			}
		}

		public void SanityCheck()
		{
		}

		public void Break()
		{
			RoombaDriveStop();
			SetVacuumStateOn(false);
		}

		/// <summary>
		/// Called when the run is over: the robot stops and the service no longer follows the
		/// simulation's pause.
		/// </summary>
		public void ShutDownService()
		{
			_simEnv.OnPauseEvent -= Pause;
			Break();
		}

		/// <summary>
		/// The physical host holds a single organism; EntitysConsumed reports 1 once one is
		/// registered.
		/// </summary>
		public int MaxEntitysSupported
		{
			get { return 1; }
		}

		public int EntitysConsumed
		{
			get
			{
				if(_thisHWOrganism == null)
				{
					return 0;
				}
				return 1;
			}
		}

		public int EntitysTolerence
		{
			get { return 0; }
		}

		public void HideExternalCameraWindow(bool hide) { }

		/// <summary>
		/// The remembered command is updated before clamping, so an output of 200 on IROBOTTURNLEFT
		/// is sent as RoombaDrive(120, 1). An unrecognised binding name is remembered but sends
		/// nothing.
		/// </summary>
		private void OutputBoundServices(object sender, long outputValue, string bindingName, string compositeguid)
		{
			if (_simEnv.PauseState) return;
			if (_isRoombaCharging) return;
			if (_batteryLow) return;
			if (_paused) return;
			if (bindingName == _lastBindingName && outputValue == _lastOutputValue) return;
			_lastBindingName = bindingName;
			_lastOutputValue = outputValue;
			if (outputValue > IROBOTMAXWHEELTORQUE) outputValue = (long)IROBOTMAXWHEELTORQUE;
			switch (bindingName)
			{
				case Globals.IROBOTFORWARD:
					_roombaPort.RoombaDrive((int)outputValue, 0);
					break;

				case Globals.IROBOTTURNLEFT:
					_roombaPort.RoombaDrive((int)outputValue, 1);
					break;

				case Globals.IROBOTTURNRIGHT:
					_roombaPort.RoombaDrive((int)outputValue, -1);
					break;
			}
		}

		/// <summary>
		/// Called through the simulation's pause event. Pausing stops the drive, and the cleaning
		/// motors are switched off when paused and back on when resumed.
		/// </summary>
		private void Pause(bool paused)
		{
			_paused = paused;
			if(_paused)
			{
				RoombaDriveStop();			
			}
			SetVacuumStateOn(!_paused);
		}
	}

	#endregion
}
