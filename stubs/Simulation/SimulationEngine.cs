/*
 * Stand-in for the Microsoft Robotics simulation engine (physics and rendering), a host that cannot
 * be had here: a flat world of round bodies on the X/Z plane inside a box, stepped on its own
 * clock. A body drives and turns while its commands are held (each lasts a short while unless
 * repeated), stops where it would run into another body or a wall, and reports that contact on its
 * left and/or right front. No rendering: the external
 * window is only a flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Robotics.Simulation.Engine
{
    public class SimulationEngine
    {
        private readonly List<Body> _bodies = new List<Body>();
        private readonly int _stepMilliseconds;
        private Timer _clock;

        public SimulationEngine(int stepMilliseconds)
        {
            _stepMilliseconds = stepMilliseconds;
        }

        /// <summary>
        /// Half the box's size along X and Z; 0 leaves that axis open.
        /// </summary>
        public float BoxX { get; set; }

        public float BoxZ { get; set; }

        public bool ExternalWindowVisible { get; set; }

        public object SyncRoot
        {
            get { return _bodies; }
        }

        public Body Insert(float x, float z, float radius)
        {
            var body = new Body { X = x, Z = z, Radius = radius };
            lock (_bodies) _bodies.Add(body);
            return body;
        }

        public void Remove(Body body)
        {
            lock (_bodies) _bodies.Remove(body);
        }

        public int Count
        {
            get { lock (_bodies) return _bodies.Count; }
        }

        public void Start()
        {
            if (_clock == null) _clock = new Timer(state => Step(_stepMilliseconds / 1000f), null, 0, _stepMilliseconds);
        }

        public void Stop()
        {
            if (_clock != null) _clock.Dispose();
            _clock = null;
        }

        /// <summary>
        /// Moves every body by its command over the given seconds.
        /// </summary>
        public void Step(float seconds)
        {
            var contacts = new List<KeyValuePair<Body, float>>();
            lock (_bodies)
            {
                foreach (Body body in _bodies)
                {
                    body.Hold(seconds);
                    body.Heading += body.TurnRate * seconds;
                    float x = body.X + (float)Math.Sin(body.Heading) * body.Speed * seconds;
                    float z = body.Z + (float)Math.Cos(body.Heading) * body.Speed * seconds;
                    float obstacleX, obstacleZ;
                    if (Blocked(body, x, z, out obstacleX, out obstacleZ))
                    {
                        contacts.Add(new KeyValuePair<Body, float>(body, Bearing(body, obstacleX, obstacleZ)));
                        continue;
                    }
                    body.X = x;
                    body.Z = z;
                }
            }
            foreach (var contact in contacts) contact.Key.RaiseContact(contact.Value >= 0, contact.Value <= 0);
        }

        private bool Blocked(Body body, float x, float z, out float obstacleX, out float obstacleZ)
        {
            obstacleX = x;
            obstacleZ = z;
            if (BoxX > 0 && Math.Abs(x) + body.Radius > BoxX)
            {
                obstacleX = Math.Sign(x) * BoxX;
                return true;
            }
            if (BoxZ > 0 && Math.Abs(z) + body.Radius > BoxZ)
            {
                obstacleZ = Math.Sign(z) * BoxZ;
                return true;
            }
            foreach (Body other in _bodies)
            {
                if (other == body) continue;
                float dx = other.X - x, dz = other.Z - z;
                float apart = other.Radius + body.Radius;
                bool closer = dx * dx + dz * dz < (other.X - body.X) * (other.X - body.X) + (other.Z - body.Z) * (other.Z - body.Z);
                if (dx * dx + dz * dz < apart * apart && closer)
                {
                    obstacleX = other.X;
                    obstacleZ = other.Z;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Angle of the obstacle from the body's heading: positive on its left, negative on its right.
        /// </summary>
        private static float Bearing(Body body, float x, float z)
        {
            double angle = Math.Atan2(x - body.X, z - body.Z) - body.Heading;
            return (float)-Math.Atan2(Math.Sin(angle), Math.Cos(angle));
        }
    }

    public class Body
    {
        public float X { get; set; }

        public float Z { get; set; }

        public float Radius { get; set; }

        /// <summary>
        /// Radians, 0 along +Z, growing to the right.
        /// </summary>
        public float Heading { get; set; }

        /// <summary>
        /// How long a drive or turn command lasts unless it is repeated.
        /// </summary>
        public const float CommandSeconds = 0.5f;

        private float _speedHeld;
        private float _turnHeld;

        public float Speed { get; private set; }

        public float TurnRate { get; private set; }

        /// <summary>
        /// Left front, right front.
        /// </summary>
        public event Action<bool, bool> Contact;

        public void Drive(float speed)
        {
            Speed = speed;
            _speedHeld = CommandSeconds;
        }

        /// <summary>
        /// Radians a second, positive to the right.
        /// </summary>
        public void Turn(float turnRate)
        {
            TurnRate = turnRate;
            _turnHeld = CommandSeconds;
        }

        public void Stop()
        {
            Speed = 0;
            TurnRate = 0;
        }

        internal void Hold(float seconds)
        {
            if ((_speedHeld -= seconds) <= 0) Speed = 0;
            if ((_turnHeld -= seconds) <= 0) TurnRate = 0;
        }

        internal void RaiseContact(bool left, bool right)
        {
            Action<bool, bool> handler = Contact;
            if (handler != null) handler(left, right);
        }
    }
}
