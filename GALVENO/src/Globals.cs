/*
 * Holds process-wide settings and helpers: a reflection scan for concrete implementations of an
 * interface, a single-instance check through a named mutex, fixed strings, and timeouts such as
 * the 60-second lock wait used when uploading logs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;


namespace GALVENO
{
    public static class Globals
    {
        static bool _isAlreadyRunningChecked = false;

        static SimEnv _simEnv;
        /// <summary>
        /// Resolved on first read and kept, so later reads skip the singleton lookup.
        /// </summary>
        static SimEnv SimEnv
        {

            get { return _simEnv ?? (_simEnv = SimEnv.Instance); }
        }

        public static ArrayList GetConcreteClasses(Type interfaceType)
        {
            var list = new ArrayList();
            // Only the assembly of the method that called this one is scanned, not the assemblies
            // it references.
            Assembly assem = Assembly.GetCallingAssembly();
            Type[] allTypes = assem.GetTypes();

            foreach (Type type in allTypes)
            {
                // Interfaces count as abstract and are excluded; matching is by the interface's
                // full name.
                if (!type.IsAbstract && type.GetInterface(interfaceType.FullName) != null)
                {
                    list.Add(type.UnderlyingSystemType);
                }
            }

            return list;
        }

        public static bool IsAlreadyRunning()
        {
            bool boolReturn = false;
            // Only the first call performs the check; every later call returns false, even when
            // another instance exists.
            if (_isAlreadyRunningChecked)
            {
                return false; // Called more than once
            }

            _isAlreadyRunningChecked = true; // Start of running, next call returns false

            // The mutex is requested with initial ownership; if another process already owns the
            // name, ownership is not granted and the zero-timeout wait fails at once, which
            // reports a running instance. The static field keeps the mutex referenced after the
            // method returns.
            _runningMutex = new Mutex(true, "Mesopotamia");
            if (_runningMutex.WaitOne(TimeSpan.Zero, true) == false)
            {
                boolReturn = true;
            }
            
            return boolReturn;
        }

        public const string IRobotControllerContract = @"http://schemas.tempuri.org/2009/08/irobotcontroller.html";
        public const string MSRoboticEnvContract = @"http://schemas.tempuri.org/2008/11/msroboticsenv.html";
        public const string NoFitnessFunction = "NOFITNESSFUNCTION";
        public const string ScenarioMatch = ".scenario.xml";
        public const string ENERGY = "energy";
        public const string ENERGYCHANGE = "energyChange";
        public const string IROBOTFORWARD = "IROBOTFORWARD";
        public const string IROBOTLEFTFRONTBUMPER = "IROBOTLEFTFRONTBUMPER";
        public const string IROBOTRIGHTFRONTBUMPER = "IROBOTRIGHTFRONTBUMPER";
        public const string IROBOTTURNLEFT = "IROBOTTURNLEFT";
        public const string IROBOTTURNRIGHT = "IROBOTTURNRIGHT";
        public const string CYCLOPS = "CYCLOPS";

        public static bool ContinousRestart = true;
        public static TimeSpan BreakTime = new TimeSpan();
        public static TimeSpan CriticalAcquireLockTimeout = new TimeSpan(0,0,60);
        public static TimeSpan UINonCriticalAcquireLockTimeout = new TimeSpan(0, 0, 0, 0, 100);
        public static LaunchType LaunchedFrom = LaunchType.Unknown;
        public static TimeSpan StartupRoboticsTimeout = new TimeSpan(0,5,0);
        static Mutex _runningMutex;
    }
}
