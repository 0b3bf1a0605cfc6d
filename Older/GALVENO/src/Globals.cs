/*
 * Holds process-wide settings and helpers shared by every launch mode: the launch type and timing
 * values, single-instance detection through a named mutex, a reflection search for types that
 * implement an interface, and crash logging. ExceptionHandler passes an unhandled exception to
 * ExceptionLogger. ExceptionLogger writes the exception, its first inner exception and machine
 * details through TraceLogger, then uploads the log. IsAlreadyRunning belongs at startup, because
 * after the first call it always reports false.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace GALVENO
{
    public static class Globals
    {
        public const string scenarioMatch = ".scenario.xml";
        public const string ENERGY = "energy";
        public const string ENERGYCHANGE = "energyChange";
        public const string IROBOTLEFTREARWHEELFORWARD = "IROBOTLEFTREARWHEELFORWARD";
        public const string IROBOTRIGHTREARWHEELFORWARD = "IROBOTRIGHTREARWHEELFORWARD";
        public const string IROBOTLEFTREARWHEELREVERSE = "IROBOTLEFTREARWHEELREVERSE";
        public const string IROBOTRIGHTREARWHEELREVERSE = "IROBOTRIGHTREARWHEELREVERSE";
        public const string IROBOTRIGHTFRONTBUMPER = "IROBOTRIGHTFRONTBUMPER";
        public const string IROBOTLEFTFRONTBUMPER = "IROBOTLEFTFRONTBUMPER";

        public enum LaunchType
        {
            CommandLine,
            Gui,
            ScreenSaver,
            WCFService,
            Unknown
        }

        public static TimeSpan BreakTime = new TimeSpan(0, 60, 0);  // 60 minutes
        public static bool RestartSimulation = true;
        public static LaunchType LaunchedFrom = LaunchType.Unknown;

        /// <summary>
        /// Kept in a static field so the mutex, and with it the named lock, lives as long as the
        /// process instead of being collected after IsAlreadyRunning returns.
        /// </summary>
        public static Mutex  runningMutex = null;
        /// <summary>
        /// Set by the first IsAlreadyRunning call, so later calls return false without touching the
        /// mutex again.
        /// </summary>
        private static bool _isAlreadyRunningChecked;

        /// <summary>
        /// Returns the types in the caller's assembly, not this one, that implement interfaceType,
        /// matched by its full name; the list holds Type objects and is empty when none match.
        /// </summary>
        public static ArrayList GetConcreteClasses(Type interfaceType)
        {
            ArrayList AL = new ArrayList();

            Assembly calling = Assembly.GetCallingAssembly();

            Type[] types = calling.GetTypes();

            foreach (Type resultType in types)
            {
                if (resultType.GetInterface(interfaceType.FullName) != null)
                {
                    AL.Add(resultType.UnderlyingSystemType);
                }
            }
            return AL;
        }


        public static TimeSpan CriticalAcquireLockTimeout = new TimeSpan(0, 0, 60); // 60 seconds - for critical operations

        public static TimeSpan UINonCriticalAcquireLockTimeout = new TimeSpan(0, 0, 0, 0, 100); // 100 MS - for UI non-critical operations

        public static TimeSpan StartupRoboticsTimeout = new TimeSpan(0, 3, 0); // 180 seconds for startup


        /// <summary>
        /// Is a known way of detecting if another instance of the program is running
        /// </summary>
        /// <returns></returns>
        public static bool IsAlreadyRunning()
        {
            bool res = false;

            if (_isAlreadyRunningChecked == true)  // prevents false positives being on itself
            {
                return false;
            }

            _isAlreadyRunningChecked = true;

            Process current = Process.GetCurrentProcess();
            string processName = current.ProcessName;

            //Here we check for another instance of our program already running
            runningMutex = new Mutex(true, "Mesopotamia");
            // The constructor asks for ownership of the named mutex. If this process got it, the
            // zero-timeout wait succeeds at once, because a thread may re-enter a mutex it owns.
            // If another process holds it, the wait fails, so true means another instance is
            // running.
            if (!runningMutex.WaitOne(TimeSpan.Zero, true))
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Writes each part on its own warning line; only the first inner exception is logged, and
        /// each of its lines is skipped when empty.
        /// </summary>
        public static void ExceptionLogger(System.Exception e)
        {
            TraceLogger.LogWarn("Caught : " + e.Message);
            TraceLogger.LogWarn("Stack : " + e.StackTrace);
            TraceLogger.LogWarn("Source :  " + e.Source);
            TraceLogger.LogWarn("Target Site : " + e.TargetSite);
            if (e.InnerException != null)
            {
                if (!string.IsNullOrEmpty(e.InnerException.Message))
                {
                    TraceLogger.LogWarn("Inner Exception Message : " + e.InnerException.Message);
                }
                if (!string.IsNullOrEmpty(e.InnerException.StackTrace))
                {
                    TraceLogger.LogWarn("Inner Exception Stack : " + e.InnerException.StackTrace);
                }
            }

            // SimEnv.Instance is read only for its host environment, which is logged only when one
            // has been set; WorkingSet is reported in bytes.
            SimEnv simEnv = SimEnv.Instance;

            TraceLogger.LogWarn(string.Format("Memory Usage : {0}", Environment.WorkingSet));
            TraceLogger.LogWarn(string.Format("Processor count : {0}", Environment.ProcessorCount));
            TraceLogger.LogWarn(string.Format("OS Version : {0}", Environment.OSVersion));
            if (simEnv.HostEnv != null)
            {
                TraceLogger.LogWarn(string.Format("Hosting Environment {0} version {1}", simEnv.HostEnv.GetType(), simEnv.HostEnv.VersionInformation));
            }
            // The upload comes last so the uploaded log holds every line written above.
            TraceLogger.UploadLogs("Error");
        }

        /// <summary>
        /// Has the UnhandledExceptionEventHandler signature, so it can be attached to
        /// AppDomain.UnhandledException; the exception object is cast to Exception before logging.
        /// </summary>
        public static void ExceptionHandler(object Sender, UnhandledExceptionEventArgs Args)
        {
            ExceptionLogger((Exception)Args.ExceptionObject);
        }

    }
}
