/*
 * Stand-in for the iRobot sensor update messages (Microsoft Robotics,
 * Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy), which no registry serves: the bump,
 * power and mode updates that the device posts to its subscribers, with the values its caller sets.
 */
using Microsoft.Robotics.Services.IRobot.Roomba.Proxy;

namespace Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy
{
    public class BumpsCliffsAndWalls
    {
        public BumpsWheeldrops BumpsWheeldrops { get; set; }

        public MotorOvercurrents MotorOvercurrents { get; set; }

        public bool CliffLeft { get; set; }

        public bool CliffFrontLeft { get; set; }

        public bool CliffFrontRight { get; set; }

        public bool CliffRight { get; set; }

        public bool VirtualWall { get; set; }
    }

    public class Power
    {
        public int Charge { get; set; }

        public int Capacity { get; set; }

        public ChargingState ChargingState { get; set; }
    }

    public class Mode
    {
        public RoombaMode RoombaMode { get; set; }
    }

    public class UpdateBumpsCliffsAndWalls
    {
        public BumpsCliffsAndWalls Body { get; set; }
    }

    public class UpdatePower
    {
        public Power Body { get; set; }
    }

    public class UpdateMode
    {
        public Mode Body { get; set; }
    }
}
