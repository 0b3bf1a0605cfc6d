/*
 * Control runs straight through Main: each setup step must succeed before the next, and failures
 * stop the process with exit code 0 or a plain return. The scenario is loaded before the DSS
 * runtime starts, because its manifest file names what the runtime loads. Startup then blocks on a
 * named semaphore until the robotics service is ready. Each ScenarioHostBootstrap pass runs on the
 * shared SimEnv physical host and repeats while Globals.ContinousRestart stays set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using GALVENO;
using GALVENO.Interfaces;
using GALVENO.Utils;

using Microsoft.Dss.Core;
using Microsoft.Dss.Hosting;

namespace GALVENO.Mesopotamia
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Registered first, so exceptions thrown anywhere during startup reach the global
            // handler.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(SimEnv.Instance.ExceptionHandler);
            Globals.LaunchedFrom = LaunchType.CommandLine;

            SimEnv env = SimEnv.Instance;

            // Check to see if the simulation is already running.
            if ( Globals.IsAlreadyRunning() )
                return;

            // Do we want to be the Screen Saver?
            if ( !ScreenSaver.AreWeCurrentScreenSaver() )
            {
                ScreenSaver.SetScreenSaver();
            }

            string roboticsFolderPath = RoboticsConfig.FindRoboticsFolders();

            if ( roboticsFolderPath == null )
            {
                env.TraceLogger.LogWarn("Unable to find robotics folder");
                return;
            }

            RoboticsConfig.CopyScenarioFiles();

            ScenarioFactory scenarioFactory = new ScenarioFactory();
            IScenario scenario = scenarioFactory.GetScenario();
            // The preferred name is set before Load so that Load reads that scenario.
            scenario.ScenarioName = scenarioFactory.GetPreferredScenarioName();
            scenario.Load();

            // Load Robotics Config
            DssRuntimeConfiguration config = RoboticsConfig.LoadDssConfig(50000);

            // The manifest file
            string manifestPath = roboticsFolderPath + "\\" + scenario.ManifestFile;
            // A missing manifest ends the process quietly with exit code 0.
            if ( !File.Exists(manifestPath) )
                Environment.Exit(0);

            // Set up the robotics engine
            string[] dssargs = new string[] { roboticsFolderPath, manifestPath };
            try
            {
                DssEnvironment.Initialize(config, dssargs);
            }
            catch ( InvalidOperationException ioe )
            {
                env.TraceLogger.LogException("Microsoft Robotics Engine", ioe);
                Environment.Exit(0);
            }
            // The count starts at 0, so WaitOne below returns only after something releases
            // "MSRB". Creating it before the service starts means a release made early is not
            // lost.
            Semaphore s = new Semaphore(0, 1, "MSRB");
            DssEnvironment.CreateService(Globals.MSRoboticEnvContract);

            // Wait for Bootstrap to Initialise
            if ( !s.WaitOne(Globals.StartupRoboticsTimeout) )
                throw new Exception("Unable to connect to robotics engine");

            // Runs at least once, building a fresh ScenarioHostBootstrap on every pass.
            do
            {
                if ( Thread.CurrentThread.Name == null )
                {
                    Thread.CurrentThread.Name = "Mesopotaima Main Thread";
                }

                // If no breaktime then have a 24hour day, basically don't break - it would be stupid to restart every 24 hours
                if ( Globals.BreakTime.Equals(new TimeSpan(0)) )
                {
                    Globals.BreakTime = new TimeSpan(24, 0, 0);
                }

                ScenarioHostBootstrap bs = new ScenarioHostBootstrap();
                bs.Start(env.HostEnvPhysical, scenario, new List<Guid>());

                // Before another pass, the break is cleared, the physical host cleaned up and the
                // scenario reloaded.
                if ( Globals.ContinousRestart )
                {
                    env.ClearBreakFlag();
                    env.HostEnvPhysical.CleanUp();
                    scenario.Load();
                }
            }
            while ( Globals.ContinousRestart );

            env.TraceLogger.UploadLogs("Exit");

            // The loop has ended, so the engine is stopped and the process waits for shutdown to
            // finish.
            DssEnvironment.Shutdown();
            DssEnvironment.WaitForShutdown();
        }
    }
}
