/*
 * Install and uninstall hooks that share one list, RequiredFiles, which drives both the deletion
 * and the copy of service files in the robotics folder. After install the steps run in a fixed
 * order: scene cleanup, removal, scenario deletion, copy from the target directory, then port
 * reservation. The order matters because the copy never overwrites, so only a prior removal lets
 * new files replace old ones. Removal and copy log failures through the SimEnv logger and rethrow
 * them, which aborts the step. Scene cleanup only logs its failures.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using GALVENO.Utils;



namespace GALVENO.Misc
{
    /// <summary>
    /// Run during install
    /// </summary>
    [RunInstaller(true)]
    public class MesopotamiaInstaller : Installer
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose. Nothing else adds to it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Files to keep in the installation folder
        /// </summary>
        public readonly string[] RequiredFiles = new[]
                                                     {
                                                         "iRobotController.Y2009.M08.dll",
                                                         "iRobotController.Y2009.M08.pdb",
                                                         "iRobotController.Y2009.M08.Proxy.dll",
                                                         "iRobotController.Y2009.M08.Proxy.pdb",
                                                         "iRobotController.Y2009.M08.Transform.dll",
                                                         "iRobotController.Y2009.M08.Transform.pdb",

                                                         "MSRoboticsEnv.Y2008.M11.pdb",
                                                         "MSRoboticsEnv.Y2008.M11.dll",
                                                         "MSRoboticsEnv.Y2008.M11.Proxy.pdb",
                                                         "MSRoboticsEnv.Y2008.M11.Proxy.dll",
                                                         "MSRoboticsEnv.Y2008.M11.Transform.pdb",
                                                         "MSRoboticsEnv.Y2008.M11.Transform.dll",

                                                         "SimulatedDifferentialDrive.Y2009.M05.dll",
                                                         "SimulatedDifferentialDrive.Y2009.M05.pdb",
                                                         "SimulatedDifferentialDrive.Y2009.M05.Proxy.dll",
                                                         "SimulatedDifferentialDrive.Y2009.M05.Proxy.pdb",
                                                         "SimulatedDifferentialDrive.Y2009.M05.Transform.dll",
                                                         "SimulatedDifferentialDrive.Y2009.M05.Transform.pdb",

                                                         "SimulatedBumper.Y2009.M05.dll",
                                                         "SimulatedBumper.Y2009.M05.pdb",
                                                         "SimulatedBumper.Y2009.M05.Proxy.dll",
                                                         "SimulatedBumper.Y2009.M05.Proxy.pdb",
                                                         "SimulatedBumper.Y2009.M05.Transform.dll",
                                                         "SimulatedBumper.Y2009.M05.Transform.pdb",

                                                         "SimulatedWebcam.Y2010.M09.dll",
                                                         "SimulatedWebcam.Y2010.M09.pdb",
                                                         "SimulatedWebcam.Y2010.M09.Proxy.dll",
                                                         "SimulatedWebcam.Y2010.M09.Proxy.pdb",
                                                         "SimulatedWebcam.Y2010.M09.Transform.dll",
                                                         "SimulatedWebcam.Y2010.M09.Transform.pdb",

                                                         "InABox.Manifest.xml",
                                                         "InABox.xml",
                                                         "iRobotController.manifest.xml"
                                                     };

        /// <summary>
        /// Taken from the singleton when the installer is constructed. Its TraceLogger is the only
        /// error sink for all three file methods.
        /// </summary>
        private readonly SimEnv _simEnv = SimEnv.Instance;

        /// <summary>
        /// default constructor
        /// </summary>
        public MesopotamiaInstaller()
        {
            // Gives Dispose a container to release.
            InitializeComponent();
        }

        /// <summary>
        /// Removes old proxys
        /// </summary>
        public void RemoveRoboticsProxys()
        {
            // Failures are logged, then rethrown, so the install or uninstall step fails instead
            // of continuing with partly removed files.
            try
            {
                string roboticsFolder = RoboticsConfig.FindRoboticsFolders();

                // If no robotics folder is found, the method returns without doing anything and
                // without an error.
                if (roboticsFolder != null)
                {
                    // Every entry is deleted from the flat robotics folder, including the XML
                    // names, which the copy fetches from a subfolder of the source.
                    foreach (string filename in RequiredFiles)
                    {
                        var destFile = Path.Combine(roboticsFolder, filename);

                        //remove previous files now we know these are the only HTMLBots files
                        if (File.Exists(destFile))
                        {
                            // This deletion is what lets CopyRoboticsProxys refresh these files,
                            // because the copy skips any destination that already exists.
                            File.Delete(destFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _simEnv.TraceLogger.LogException("Error removing old proxy files", ex);

                throw;
            }
        }

        /// <summary>
        /// Copys Proxy DLLs
        /// </summary>
        public void CopyRoboticsProxys(string sourceDir)
        {
            try
            {
                string roboticsFolder = RoboticsConfig.FindRoboticsFolders();

                // A missing robotics folder makes the copy a silent no-op, matching the removal
                // method.
                if (roboticsFolder != null)
                {
                    foreach (string filenameIn in RequiredFiles)
                    {
                        var file = filenameIn;

                        // The match is case-sensitive on ".xml". For example, "InABox.xml" is read
                        // from sourceDir\XML\InABox.xml, while binaries are read straight from
                        // sourceDir.
                        if (file.Contains(".xml"))
                        {
                            file = @"XML\" + file;
                        }

                        // The destination always uses the unprefixed name, so the XML files land
                        // beside the DLLs in the robotics folder.
                        var destFile = Path.Combine(roboticsFolder, filenameIn);
                        var sourceFile = Path.Combine(sourceDir, file);

                        //we don't clobber, as the robot files could be permenent, as for the iRobotDriver.
                        if (!File.Exists(destFile) && File.Exists(sourceFile))
                        {
                            File.Copy(sourceFile, destFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _simEnv.TraceLogger.LogException("CopyRoboticsProxys files", ex);

                throw;
            }
        }

        /// <summary>
        /// copy over required proxy files and deletes any old files in the general stuff
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            // The base installer's handling runs before any of the file or port work.
            base.OnAfterInstall(savedState);

            // This step cannot abort the install, because CleanOldFiles catches and logs its own
            // exceptions.
            CleanOldFiles();

            // Removal must come before the copy below; otherwise the no-overwrite rule would keep
            // the old files.
            RemoveRoboticsProxys();

            RoboticsConfig.DeleteScenarioFiles();
            // If the setup passes no "targetdir" parameter, sourceDir is null and Path.Combine
            // throws. The copy logs that and rethrows it.
            CopyRoboticsProxys(Context.Parameters["targetdir"]);


            // now we run httpregister on a range of ports
            var roboticsFolder = RoboticsConfig.FindRoboticsFolders();

            // The do-while loop steps by 2 while the port is below 50250. It reserves 50000, 50002
            // and so on up to 50248: 125 even ports, with 50250 itself excluded.
            int portStart = 50000;
            int portEnd = 50250;

            // With no robotics folder, no ports are reserved. Unlike the file methods, this check
            // also rejects an empty path.
            if (!String.IsNullOrEmpty(roboticsFolder))
            {
                do
                {
                    
                    var process = new Process();
                    process.EnableRaisingEvents = false;
                    process.StartInfo.FileName = "HttpReserve.exe";
                    // HttpReserve.exe is launched with the robotics folder as its working
                    // directory.
                    process.StartInfo.WorkingDirectory = roboticsFolder;
                    // For the first pass this yields " /port:50000 /user:everyone /force".
                    process.StartInfo.Arguments = " /port:" + portStart + " /user:everyone /force";
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    process.Start();
                    // Each reservation finishes before the next one starts, so only one
                    // HttpReserve process runs at a time.
                    process.WaitForExit();
                    process.Dispose();

                    portStart += 2;
                } while (portStart < portEnd);

            }
        }

        /// <summary>
        /// Cleans out old scenes
        /// </summary>
        public void CleanOldFiles()
        {
            try
            {
                // Scenes are cleared from the user's resource folder, not from the robotics
                // folder.
                var resourceFolder = ResourceFolders.UsersResourceFolder();
                // get all files
                var files = Directory.GetFiles(resourceFolder, "*xml");

                // The "*xml" pattern matches any name ending in "xml", not only ".xml" extensions.
                foreach (var file in files)
                {
                    // GetFiles returns full paths, so Path.Combine returns the file path
                    // unchanged.
                    File.Delete(Path.Combine(resourceFolder, file));
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed. This is the one file method that does not
                // rethrow.
                _simEnv.TraceLogger.LogException("Exception cleaning old files", ex);
            }
        }

        /// <summary>
        /// removes sproxies
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            // Uninstall undoes only the service and scenario files. It neither copies files nor
            // touches the port reservations or user scenes.
            base.OnAfterUninstall(savedState);

            // Exceptions from this call propagate and fail the uninstall step.
            RemoveRoboticsProxys();

            RoboticsConfig.DeleteScenarioFiles();
        }


        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not during finalization.
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the empty container later released by Dispose.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
