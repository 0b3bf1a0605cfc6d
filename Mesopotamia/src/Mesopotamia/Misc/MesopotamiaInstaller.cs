/*
 * Keeps a robotics runtime folder in step with this program after the installer framework finishes
 * installing or uninstalling. On install it deletes XML files from the user resource folder and
 * every name in RequiredFiles from the robotics folder. It then deletes the scenario files, copies
 * each listed file from the install target directory, and runs a port reservation tool. On
 * uninstall it repeats only the two deletions. The delete-then-copy order matters because the copy
 * step skips any file already present, so stale versions would otherwise survive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Diagnostics;

using GALVENO.Interfaces;
using GALVENO.Utils;

namespace GALVENO.Mesopotamia.Misc
{
    /// <summary>
    /// RunInstaller(true) lets the installer tooling find and run this class when the assembly is
    /// installed.
    /// </summary>
    [RunInstaller(true)]
    public class MesopotamiaInstaller : Installer
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose; nothing is ever added to it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// This are all the files required for any proxys we are writing, 
        /// basically we make the directory into our resource directory,
        /// AKA clean up and setup or proxys files 
        /// 
        /// This list is the place to update the fils list, if we need them elsewhere we have
        /// to update the cterates project
        /// </summary>
        public readonly string[] RequiredFiles =
            new string[]{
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
            "InABox.Manifest.xml",
            "InABox.xml",
            "iRobotController.manifest.xml"
            };

        /// <summary>
        /// Our constructor for the installer, we just intialise all our stuff here
        /// </summary>
        public MesopotamiaInstaller()
        {
            InitializeComponent();
        }

        #region Dispose and Initialisation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed container is released, and only on an explicit Dispose rather than
            // a finalizer pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion

        /// <summary>
        /// Deletes the required files from the Robotics folder if they exist
        /// This method throws exceptions if something goes wrong, 
        /// it is up to the caller to deal with those
        /// </summary>
        public void RemoveRoboticsProxys()
        {
            // Exceptions are logged and then rethrown with a bare throw, which keeps the original
            // stack trace, so a failed delete aborts the calling install or uninstall step.
            try
            {
                string roboticsFolder = RoboticsConfig.FindRoboticsFolders();
                // When no robotics folder is found, nothing is deleted and the method returns
                // without error.
                if (roboticsFolder != null)
                {
                    foreach (string file in RequiredFiles)
                    {
                        string path = Path.Combine(roboticsFolder, file);
                        // Deleting only existing files lets this run on a fresh machine, or twice
                        // in a row, without throwing.
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceLogger.LogException("Error removing old proxy files", e);
                throw;
            }
        }

        /// <summary>
        /// Copies files from the given folder to the Robotics folder, skipping
        /// any files that already exist there
        /// This method throws exceptions if something goes wrong, 
        /// it is up to the caller to deal with those
        /// </summary>
        /// <param name="sourceDir"></param>
        public void CopyRoboticsProxys(string sourceDir)
        {
            try
            {
                string roboticsFolder = RoboticsConfig.FindRoboticsFolders();
                if (roboticsFolder != null)
                {
                    foreach (string file in RequiredFiles)
                    {
                        string sourceSubDir = file;

                        // Any name containing .xml is read from an XML subfolder of the source.
                        // For example, InABox.xml comes from sourceDir\XML\InABox.xml but lands
                        // directly in the robotics folder, while dll and pdb files come from
                        // sourceDir itself.
                        if (sourceSubDir.Contains(".xml"))
                        {
                            sourceSubDir = "XML\\" + sourceSubDir;
                        }

                        string finalDir = file;

                        // Existing targets are skipped, which also stops File.Copy, called without
                        // overwrite, from throwing. Callers get fresh copies only by clearing the
                        // targets first with RemoveRoboticsProxys.
                        if (!File.Exists(Path.Combine(roboticsFolder, finalDir)))
                        {
                            // A listed file missing from the source is skipped without error, so a
                            // partial source set still installs what it has.
                            if (File.Exists(Path.Combine(sourceDir, sourceSubDir)))
                            {
                                string source = Path.Combine(sourceDir, sourceSubDir);
                                string newPath = Path.Combine(roboticsFolder, finalDir);
                                File.Copy(source, newPath);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceLogger.LogException("CopyRoboticsProxys files", e);
                throw;
            }
        }

        /// <summary>
        /// On Install, fo the installation properly, copy all our proxy files and required files into the
        /// robotics directory
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            // lets delete any old files that may still be hanging around from old services 
            CleanOldFiles();

            // Remove all proxy files so that we have the latest version
            RemoveRoboticsProxys();

            //Remove all the resources, so that xml is auto generated and rebinds itself again
            RoboticsConfig.DeleteScenarioFiles();

            // Copy all files required into the Microsoft robotics directory
            CopyRoboticsProxys(Context.Parameters["targetdir"]);

            // Reserve the HTTP port for our service
            string roboticsFolder = RoboticsConfig.FindRoboticsFolders();            
            // The port reservation runs only when a robotics folder was found, because the tool is
            // launched from that folder.
            if (!string.IsNullOrEmpty(roboticsFolder))
            {
                Process p = new Process();
                p.EnableRaisingEvents = false;
                p.StartInfo.FileName = "HttpReserve.exe";
                // With the default shell-execute start, the working directory is where
                // HttpReserve.exe is looked up, so the tool must sit in the robotics folder.
                p.StartInfo.WorkingDirectory = roboticsFolder;
                p.StartInfo.Arguments = " /port:50000 /user:everyone /force";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;    
                p.Start();
                // Waiting blocks this install step until the reservation tool exits, so the
                // install does not complete while the tool is still running.
                p.WaitForExit();
                p.Dispose();
            }
        }

        /// <summary>
        /// Cleans up old files that used to be written in the resource path
        /// </summary>
        public static void CleanOldFiles()
        {
            // Unlike the proxy methods, failures here are only logged and not rethrown, so a
            // missing or locked resource folder never stops the install.
            try
            {
                string dir = ResourceFolders.UsersResourceFolder();
                // The pattern *xml matches any name ending in xml, which includes every .xml file
                // in that folder.
                string[] allOldFiles = Directory.GetFiles(dir, "*xml");

                foreach (string s in allOldFiles)
                {
                    // GetFiles returns full paths, so Path.Combine returns s unchanged and each
                    // file is deleted by its full path.
                    File.Delete(Path.Combine(dir, s));
                }
            }
            catch (Exception e)
            {
                TraceLogger.LogException("Exception cleaning old files", e);
            }
        }

        /// <summary>
        /// On Uninstall, clean up our mesopotamia folder, AKA remove proxys and the scenario files
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            // Uninstall leaves the user resource folder untouched. If RemoveRoboticsProxys throws,
            // the scenario files below are not deleted.
            base.OnAfterUninstall(savedState);

            //Remove all proxy files
            RemoveRoboticsProxys();

             //Remove all the resources, so that xml is auto generated and rebinds itself again
            RoboticsConfig.DeleteScenarioFiles();
        }
    }
}
