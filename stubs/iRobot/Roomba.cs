/*
 * Stand-in for the iRobot Roomba/Create device service and its proxy (Microsoft Robotics,
 * Microsoft.Robotics.Services.IRobot.Roomba.Proxy), which no registry serves: the DSS service of
 * contract http://schemas.microsoft.com/robotics/2007/01/irobot.html and the commands the
 * iRobotController service sends it (mode, drive, songs, cleaning motors, seek dock). The service
 * hands each command to the Device, which records it; no physics.
 */
using System;
using IRobotStandIn;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;

namespace Microsoft.Robotics.Services.IRobot.Roomba.Proxy
{
    /// <summary>
    /// Operating mode of the robot's open interface.
    /// </summary>
    public enum RoombaMode
    {
        Passive,
        Safe,
        Full
    }

    /// <summary>
    /// Whether the robot is charging.
    /// </summary>
    public enum ChargingState
    {
        NotCharging,
        Charging
    }

    /// <summary>
    /// Raw bumper and wheel-drop bits of a sensor update.
    /// </summary>
    [Flags]
    public enum BumpsWheeldrops
    {
        BumpRight = 1,
        BumpLeft = 2,
        WheelDropRight = 4,
        WheelDropLeft = 8,
        WheelDropFront = 16
    }

    /// <summary>
    /// Motors that report an overcurrent.
    /// </summary>
    [Flags]
    public enum MotorOvercurrents
    {
        None = 0,
        SideBrush = 1,
        Vacuum = 2,
        MainBrush = 4,
        RightWheel = 8,
        LeftWheel = 16
    }

    /// <summary>
    /// Cleaning motors to run; none set stops them all.
    /// </summary>
    [Flags]
    public enum RoombaMotorBits
    {
        SideBrush = 1,
        Vacuum = 2,
        MainBrush = 4
    }

    /// <summary>
    /// Body of a cleaning motors command.
    /// </summary>
    public class CmdMotors
    {
        public RoombaMotorBits MotorBits { get; set; }
    }

    public class RoombaSetMode
    {
        public RoombaMode Mode { get; set; }

        public bool MaintainMode { get; set; }
    }

    public class RoombaSeekDock
    {
    }

    public class RoombaPlaySong
    {
        public int SongNumber { get; set; }
    }

    public class RoombaSetCleaningMotors
    {
        public CmdMotors Body { get; set; }
    }

    public class RoombaDrive
    {
        public int Velocity { get; set; }

        public int Radius { get; set; }
    }

    /// <summary>
    /// Main port of the device service; each call posts its command.
    /// </summary>
    public class RoombaOperations : PortSet<RoombaSetMode, RoombaSeekDock, RoombaPlaySong, RoombaSetCleaningMotors, RoombaDrive>
    {
        public void RoombaSetMode(RoombaMode mode, bool maintainMode)
        {
            Post(new RoombaSetMode { Mode = mode, MaintainMode = maintainMode });
        }

        public void RoombaSeekDock()
        {
            Post(new RoombaSeekDock());
        }

        public void RoombaPlaySong(int songNumber)
        {
            Post(new RoombaPlaySong { SongNumber = songNumber });
        }

        public void RoombaSetCleaningMotors(RoombaMotorBits motorBits)
        {
            RoombaSetCleaningMotors(new CmdMotors { MotorBits = motorBits });
        }

        public void RoombaSetCleaningMotors(CmdMotors motors)
        {
            Post(new RoombaSetCleaningMotors { Body = motors });
        }

        public void RoombaDrive(int velocity, int radius)
        {
            Post(new RoombaDrive { Velocity = velocity, Radius = radius });
        }
    }

    /// <summary>
    /// The device service: every command it receives goes to the Device.
    /// </summary>
    [Contract("http://schemas.microsoft.com/robotics/2007/01/irobot.html")]
    public class RoombaService : DsspServiceBase
    {
        [ServicePort("/roomba", AllowMultipleInstances = false)]
        private RoombaOperations _mainPort = new RoombaOperations();

        public RoombaService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
        }

        protected override void Start()
        {
            base.Start();
            Activate(
                Arbiter.Receive<RoombaSetMode>(true, _mainPort, Device.Take),
                Arbiter.Receive<RoombaSeekDock>(true, _mainPort, Device.Take),
                Arbiter.Receive<RoombaPlaySong>(true, _mainPort, Device.Take),
                Arbiter.Receive<RoombaSetCleaningMotors>(true, _mainPort, Device.Take),
                Arbiter.Receive<RoombaDrive>(true, _mainPort, Device.Take));
        }
    }
}
