/*
 * Drives one simulation session from startup to shutdown on the calling thread. Start waits until
 * StartTrigger is set, finds the robotics folder, loads the scenario and its manifest, then
 * initializes the DSS runtime and creates the contract service before running scenario hosts in a
 * loop. The abstract hooks supply the user-facing parts, and the base class calls them at fixed
 * points. Shared state lives in the SimEnv singleton and Globals: their flags decide whether runs
 * repeat, whether hardware mode trims the scenario, and whether runtime shutdown is skipped after
 * a service failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GALVENO.Interfaces;
using GALVENO.Utils;
using Microsoft.Dss.Core;
using Microsoft.Dss.Hosting;

namespace GALVENO.Mesopotamia
{
    /// <summary>
    /// Start up management for the program, no longer in program.cs due
    /// to it multi-threades nature.
    /// </summary>
    public abstract class BootStrap
    {
        /// <summary>
        /// Call order: OnStartup, then StartupMode, before StartTrigger is awaited;
        /// RoboticsEngineStarting and OnManifestStarted around DSS initialization;
        /// PreScenarioHostBootstrap before every run; RestartPreCleanUp between continuous
        /// restarts; ReportError on each failure shown to the user.
        /// </summary>
        protected abstract LaunchType StartupMode();
        protected abstract void OnStartup();
        protected abstract void OnManifestStarted();
        protected abstract void RoboticsEngineStarting();
        protected abstract void ReportError(string message, string caption);
        protected abstract void PreScenarioHostBootstrap();
        protected abstract void RestartPreCleanUp();

        /// <summary>
        /// Raised on every scenario load with the scenario, contract and manifest names and the
        /// hardware flag. It fires before ManifestName is defaulted from the scenario, so handlers
        /// see ManifestName as it stood before this load.
        /// </summary>
        public event Action<string, string, string, bool> ScenarioLoaded;
        public string ContractName, ManifestName, ScenarioName;

        private readonly SimEnv _simEnv = SimEnv.Instance;
        /// <summary>
        /// Start blocks in PreBootStrapSetup until this event is set.
        /// </summary>
        public ManualResetEvent StartTrigger = new ManualResetEvent(false);
        /// <summary>
        /// Used unless a "/port:" command-line argument replaces it in Start.
        /// </summary>
        private int _basePort = 50000;

        /// <summary>
        /// Created in Start with count 0 and maximum 1, so the wait in CreateRoboticsService
        /// succeeds only after a release.
        /// </summary>
        private Semaphore _semaphore;
        private DssRuntimeConfiguration _dssConfig;
        private string[] _manifestFiles;
        private IScenario _scenario;
        protected bool WasRestart;

        //selected subset of all organisms loaded
        public List<Guid> SelectedOrganismsToLoad = new List<Guid>();
        /// <summary>
        /// Copied into SimEnv at the start of Start, so it must be set before Start is called.
        /// </summary>
        public bool UsingHW;


        /// <summary>
        /// Bootstrap simulation
        /// </summary>
        /// <returns>could make async - fire and forget, but afraid of threading problems</returns>
        public BootstrapResult Start(TimeSpan breakTime, bool wasRestart)
        {
            Globals.BreakTime = breakTime;
            WasRestart = wasRestart;
            // A second instance gets an all-false result before any setup is done.
            if (Globals.IsAlreadyRunning()) return new BootstrapResult(false, false, "", "", "");
            _simEnv.UsingHW = UsingHW;
            // A named semaphore, so it is shared by name across processes rather than private to
            // this object.
            if (_semaphore != null) _semaphore.Close();
            _semaphore = new Semaphore(0, 1, "MSRB");
            PreBootStrapSetup();

            string roboticsPath = GetRoboticsPath();
            if (String.IsNullOrEmpty(roboticsPath))
                return new BootstrapResult(false, false, "", "", "");

            _scenario = LoadScenario();
            // Contains matches anywhere in an argument. For "/port:50010" the text after the colon
            // is "50010", so _basePort becomes 50010; a non-numeric value makes Int32.Parse throw.
            string port = Environment.GetCommandLineArgs().FirstOrDefault(commandLineArg => commandLineArg.Contains("/port:"));
            if (port != null)
                _basePort = Int32.Parse(port.Substring(port.IndexOf(":") + 1));

            _dssConfig = RoboticsConfig.LoadDssConfig(_basePort);
            _dssConfig.SecuritySettings = Path.Combine(roboticsPath, "SecuirtySettings.xml");
            // Needs ManifestName, which LoadScenario fills in, so the scenario must be loaded
            // first.
            _manifestFiles = GenerateManifest(roboticsPath);
            CreateAndStartRobotics();
            if (_simEnv.BreakExit) return new BootstrapResult(false, false, "", "", "");
            // Clears any earlier failure flag, so a stale value cannot end the loop after its
            // first pass.
            _simEnv.ClearServiceFailureRestartFlag();
            // Each pass runs a fresh ScenarioHostBootstrap. The loop repeats only while continuous
            // restart is on and no service failure has been flagged.
            do
            {
                PreScenarioHostBootstrap();
                // Trimming is applied on every pass, because a restart reloads an untrimmed
                // scenario.
                if (_simEnv.UsingHW)
                    UpdateOrganismsRequiredForHw(_scenario);
                var scenarioHostBootstrap = new ScenarioHostBootstrap();
                scenarioHostBootstrap.Start(_simEnv.HostEnvPhysical, _scenario, SelectedOrganismsToLoad);
                CheckForRestartAndCleanUp();
            } while (Globals.ContinousRestart && !_simEnv.ServiceFailureRestart);

            //must be called after we have finished using the service
            //simulation does not know when need to terminate using it
            if (_simEnv != null && _simEnv.HostEnvPhysical != null)
                _simEnv.HostEnvPhysical.ShutDownService();

            StopRoboticsEngine();
            // The caller can use the failure flag to decide whether to start a new session.
            return new BootstrapResult(_simEnv.ServiceFailureRestart, _simEnv.UsingHW, ScenarioName, ContractName, ManifestName);
        }


        /// <summary>
        /// Update the organisms required for HW, loaded just enough to start
        /// testing of the HW wihout doing a full run.
        /// </summary>
        /// <param name="scenario"></param>
        static private void UpdateOrganismsRequiredForHw(IScenario scenario)
        {
            // Keeps one organism with one location. With 5 organisms, RemoveRange(1, 4) leaves
            // one. An empty organism or location list makes the count negative, and RemoveRange
            // throws.
            scenario.MaxLoadCount = 1;
            scenario.FitnessFunction = Globals.NoFitnessFunction;
            scenario.RequiredOrganisms.RemoveRange(scenario.MaxLoadCount, scenario.RequiredOrganisms.Count - scenario.MaxLoadCount);
            scenario.RequiredOrganisms[0].Locations.RemoveRange(scenario.MaxLoadCount, scenario.RequiredOrganisms[0].Locations.Count - scenario.MaxLoadCount);
        }


        /// <summary>
        /// Check whether the program has requested a continous restart
        /// </summary>
        private void CheckForRestartAndCleanUp()
        {
            // Without continuous restart the scenario is kept as it is, and the loop in Start
            // ends.
            if (Globals.ContinousRestart == false) return;
            _simEnv.ClearBreakFlag();
            RestartPreCleanUp();
            // Reloading undoes the hardware trimming and any changes made by the finished run.
            _scenario = LoadScenario();
        }


        /// <summary>
        /// Work to do before main bootstrap
        /// </summary>
        private void PreBootStrapSetup()
        {
            RoboticsConfig.CopyScenarioFiles();
            OnStartup();
            Globals.LaunchedFrom = StartupMode();
            // Blocks after the startup hooks have run, so they can prepare whatever sets the
            // trigger.
            StartTrigger.WaitOne();
            CheckScreenSaverSettings();
            // Thread.Name can be assigned only once, so a name that is already set is left alone.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "Mesopotaima Main Thread";
        }


        /// <summary>
        /// Stop any currently running Robotics engine instance
        /// </summary>
        public void StopRoboticsEngine()
        {
            // When a service failure restart is flagged, this returns without any shutdown or
            // logging.
            if (_simEnv.ServiceFailureRestart) return;
            _simEnv.TraceLogger.LogWarn("Shuting down Robotics Engine - Start :" + DateTime.Now.ToLocalTime());
            try
            {
                // Exceptions are logged, not rethrown, so Start still returns its result.
                DssEnvironment.Shutdown();
                DssEnvironment.WaitForShutdown();
                //this can throw an expection on quitting
            }
            catch (Exception ex)
            {
                _simEnv.TraceLogger.LogException("Exception on shutting down", ex);
            }
            _simEnv.TraceLogger.LogWarn("Shuting down Robotics Engine - Finish :" + DateTime.Now.ToLocalTime());
        }


        /// <summary>
        /// Create the Robotics Instance
        /// </summary>
        private void CreateAndStartRobotics()
        {
            // Runs before DSS initialization; OnManifestStarted runs only if initialization and
            // service creation succeed.
            RoboticsEngineStarting();
            StartRoboticsEngine(_dssConfig, _manifestFiles);
            OnManifestStarted();
        }


        /// <summary>
        /// Check whether the system screen saver is Robot Class
        /// </summary>
        static private void CheckScreenSaverSettings()
        {
            // The screen saver is changed only when it is not already this one.
            if (ScreenSaver.AreWeCurrentScreenSaver() == false)
                ScreenSaver.SetScreenSaver();
        }


        private string GetRoboticsPath()
        {
            // A null path is reported here. Start treats both null and empty as failure and
            // returns an all-false result.
            string roboticsPath = RoboticsConfig.FindRoboticsFolders();
            if (roboticsPath == null)
            {
                _simEnv.TraceLogger.LogWarn("Unable to find robotics folder");
                ReportError("Unable to find robotics folder", "Error");
                return null;
            }
            return roboticsPath;
        }


        /// <summary>
        /// Start the roboticc engine
        /// </summary>
        /// <param name="dssConfig">remote configuration file</param>
        /// <param name="manifestFiles">manifest files to start</param>
        private void StartRoboticsEngine(DssRuntimeConfiguration dssConfig, string[] manifestFiles)
        {
            try
            {
                DssEnvironment.Initialize(dssConfig, manifestFiles);
            }
            catch (InvalidOperationException ex)
            {
                // The message uses the configured public HTTP port.
                var startingengine = string.Format("Error Starting Microsoft Robotics Engine on port {0}", dssConfig.PublicHttpPort);
                _simEnv.TraceLogger.LogException("Microsoft Robotics Engine", ex);
                ReportError(startingengine + Environment.NewLine + ex.Message, "Microsoft Robotics Engine");
                // The error is reported and a restart is triggered before the exception leaves
                // this method.
                _simEnv.TriggerServiceAndScenarioRestart(startingengine);
                StopRoboticsEngine();
                // An InvalidOperationException whose message mentions TCP becomes a PortException;
                // all others are rethrown unchanged.
                if (ex.Message.Contains("TCP")) throw new PortException();
                throw;
            }
            // Reached only after initialization succeeds.
            CreateRoboticsService();
        }


        private void CreateRoboticsService()
        {
            DssEnvironment.CreateService(ContractName);
            //service created in OnManifestStarted, but if there is an error there, it can not call the _semaphore.release function
            //I can not move the awaiting from before DssEnvironment.CreateService - as it hangs!
            if (!_semaphore.WaitOne(Globals.StartupRoboticsTimeout))
            {
                _simEnv.TraceLogger.LogWarn("Unable to start robotics engine, please exit and try starting the application again");
                ReportError("Unable to start robotics engine, please exit and try starting the application again", "Error");
                // This exception propagates out of Start, skipping the run loop and shutdown.
                throw new Exception("Unable to create service");
            }
        }


        /// <summary>
        /// Load scenario basic design and specifications
        /// </summary>
        /// <returns>IScenario</returns>
        private IScenario LoadScenario()
        {
            var scenarios = new ScenarioFactory();
            var scenario = scenarios.GetScenario();

            // ScenarioName is filled in only while it is empty, so restarts reload the same
            // scenario.
            if (String.IsNullOrEmpty(ScenarioName))
                ScenarioName = scenarios.GetPreferredScenarioName();

            scenario.ScenarioName = ScenarioName;
            // The name must be assigned before Load.
            scenario.Load();

            if (ScenarioLoaded != null)
                ScenarioLoaded(ScenarioName, ContractName, ManifestName, _simEnv.UsingHW);

            if (String.IsNullOrEmpty(ManifestName))
                ManifestName = scenario.ManifestFile;

            return scenario;
        }


        private string[] GenerateManifest(string roboticsPath)
        {
            // ManifestName is resolved relative to the robotics folder.
            string manifestFile = Path.Combine(roboticsPath, ManifestName);
            if (File.Exists(manifestFile) == false)
            {
                string message = "ERROR: Manifest file does not exist : " + manifestFile;
                _simEnv.TraceLogger.LogWarn(message);
                ReportError(message, "Error");
                // A missing manifest ends the whole process with exit code 0 instead of returning
                // to Start.
                Environment.Exit(0);
            }

            // DssEnvironment.Initialize receives this single-element array.
            return new[] { manifestFile };
        }
    }
}
