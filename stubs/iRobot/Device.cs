/*
 * Stand-in for the iRobot Roomba/Create robot behind the device services (no hardware here): one
 * robot per process. It records the commands the Roomba service takes, reports its mode to each new
 * subscription, and posts to the subscribers the bump, power and mode updates its caller (a test)
 * sets. No physics: driving moves nothing and no sensor changes by itself.
 */
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using Microsoft.Robotics.Services.IRobot.Lite.Proxy;
using Microsoft.Robotics.Services.IRobot.Roomba.Proxy;
using Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy;

namespace IRobotStandIn
{
    public static class Device
    {
        private static readonly object Sync = new object();
        private static readonly List<IRobotLiteOperations> Subscribers = new List<IRobotLiteOperations>();
        private static readonly List<RoombaDrive> DriveCommands = new List<RoombaDrive>();
        private static readonly List<int> SongsPlayed = new List<int>();
        private static RoombaMode _mode;
        private static RoombaMotorBits _cleaningMotors;
        private static bool _seekingDock;

        /// <summary>
        /// The mode the robot reports; set by RoombaSetMode, or by the caller before a subscription.
        /// </summary>
        public static RoombaMode Mode
        {
            get { lock (Sync) return _mode; }
            set { lock (Sync) _mode = value; }
        }

        /// <summary>
        /// The drive commands taken, oldest first.
        /// </summary>
        public static RoombaDrive[] Drives
        {
            get { lock (Sync) return DriveCommands.ToArray(); }
        }

        public static int[] Songs
        {
            get { lock (Sync) return SongsPlayed.ToArray(); }
        }

        /// <summary>
        /// The cleaning motors running after the last cleaning motors command.
        /// </summary>
        public static RoombaMotorBits CleaningMotors
        {
            get { lock (Sync) return _cleaningMotors; }
        }

        public static bool SeekingDock
        {
            get { lock (Sync) return _seekingDock; }
        }

        /// <summary>
        /// Forgets the subscribers and commands; the robot is back in passive mode, motors off.
        /// </summary>
        public static void Reset()
        {
            lock (Sync)
            {
                Subscribers.Clear();
                DriveCommands.Clear();
                SongsPlayed.Clear();
                _mode = RoombaMode.Passive;
                _cleaningMotors = 0;
                _seekingDock = false;
            }
        }

        public static void PostBumps(BumpsCliffsAndWalls body)
        {
            foreach (IRobotLiteOperations subscriber in SubscribersSnapshot())
                subscriber.Post(new UpdateBumpsCliffsAndWalls { Body = body });
        }

        public static void PostPower(Power body)
        {
            foreach (IRobotLiteOperations subscriber in SubscribersSnapshot())
                subscriber.Post(new UpdatePower { Body = body });
        }

        public static void PostMode(RoombaMode mode)
        {
            Mode = mode;
            foreach (IRobotLiteOperations subscriber in SubscribersSnapshot())
                subscriber.Post(new UpdateMode { Body = new Mode { RoombaMode = mode } });
        }

        /// <summary>
        /// Adds the port (once) and reports the current mode on it.
        /// </summary>
        internal static void Subscribe(IRobotLiteOperations notificationPort)
        {
            RoombaMode mode;
            lock (Sync)
            {
                if (!Subscribers.Contains(notificationPort))
                    Subscribers.Add(notificationPort);
                mode = _mode;
            }
            notificationPort.Post(new UpdateMode { Body = new Mode { RoombaMode = mode } });
        }

        internal static void Take(RoombaSetMode command)
        {
            lock (Sync) _mode = command.Mode;
        }

        internal static void Take(RoombaSeekDock command)
        {
            lock (Sync) _seekingDock = true;
        }

        internal static void Take(RoombaPlaySong command)
        {
            lock (Sync) SongsPlayed.Add(command.SongNumber);
        }

        internal static void Take(RoombaSetCleaningMotors command)
        {
            lock (Sync) _cleaningMotors = command.Body.MotorBits;
        }

        internal static void Take(RoombaDrive command)
        {
            lock (Sync) DriveCommands.Add(command);
        }

        private static List<IRobotLiteOperations> SubscribersSnapshot()
        {
            lock (Sync) return new List<IRobotLiteOperations>(Subscribers);
        }
    }
}
