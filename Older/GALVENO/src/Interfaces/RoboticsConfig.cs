/*
 * Finds the robotics host install, copies the sample scenario files between the app's XML folder
 * and the user's folder, and builds the DSS runtime settings. FindRoboticsFolders tries fixed
 * install paths first. If none holds the host executable, it falls back to the registry's
 * SharedDLLs lists, and LoadDSSConfig uses whatever folder results as the host root.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Dss.Core;
using Microsoft.Win32;

namespace GALVENO.Interfaces
{
    public static class RoboticsConfig
    {
        public static string[] scenarioFiles = new string[] { "Survival of the Fattest.Scenario.xml", "Clean my house.Scenario.xml" };
        private static string _searchFile = "\\dsshost32.exe";

        /// <summary>
        /// Checks the user profile, then C:, then D:, and returns the first bin folder holding
        /// dsshost32.exe, without a trailing backslash.
        /// </summary>
        public static string FindRoboticsFolders()
        {
            string folder = "\\Microsoft Robotics Dev Studio 2008 R2 Express\\bin";

            string[] folders = new string[] { Environment.GetEnvironmentVariable("USERPROFILE") + folder,  "C:" + folder,  "D:" + folder };

            foreach (string f in folders)
            {
                if (File.Exists(f + _searchFile))
                {
                    return f;
                }
                
            }

            TraceLogger.LogWarn("NO Robotics Folder found! - using registry search");
            return SearchRegistryRoboticsFolder();
        }

        public static string SearchRegistryRoboticsFolder()
        {
            string res = null;
            // Tries the native registry view first, then the 32-bit view under Wow6432Node; null
            // means neither held a match.
            res = SearchRegistry("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\SharedDLLs\\");

            if (res == null)
            {
                res = SearchRegistry("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\SharedDLLs\\");
            }

            if (res == null)
            {
                TraceLogger.LogWarn("NO Robotics Folder registry found!");
            }
            return res;
        }
        /// <summary>
        /// SharedDLLs value names are full file paths. The first name containing the host
        /// executable is lowercased and has that part removed, so "C:\Tools\bin\dsshost32.exe"
        /// gives "c:\tools\bin". A missing key or no match returns null.
        /// </summary>
        private static string SearchRegistry(string registryLocation)
        {
            string res = null;
            RegistryKey k = null;
            string[] valueNames = null;

            k = Registry.LocalMachine.OpenSubKey(registryLocation);
            if (k != null)
            {
                valueNames = k.GetValueNames();
                foreach (string s in valueNames)
                {
                    if (s.ToLower().Contains(_searchFile.ToLower()))
                    {
                        res = s.ToLower().Replace(_searchFile.ToLower(), "");
                        break;
                    }
                }
                k.Close();
            }
            return res;
        }

        public static void CopyScenarioFiles()
        {
            foreach (string s in scenarioFiles)
            {
                // Copies from the XML folder under the current working directory, and only when
                // the source exists and no file of that name is already in the user's folder, so
                // existing copies are never overwritten.
                if (File.Exists(Environment.CurrentDirectory + "\\XML\\" + s) && (!File.Exists(ResourceFolders.UsersResourceFolder() + s)))
                {
                    File.Copy(Environment.CurrentDirectory + "\\XML\\" + s, ResourceFolders.UsersResourceFolder() + s);
                }
            }

        }
        /// <summary>
        /// Removes whatever file exists under each sample name in the user's folder, whether it was
        /// copied or edited there.
        /// </summary>
        public static void DeleteScenarioFiles()
        {
            foreach (string s in scenarioFiles)
            {
                if (File.Exists(ResourceFolders.UsersResourceFolder() + s))
                {
                    File.Delete(ResourceFolders.UsersResourceFolder() + s);
                }
            }
        }

        public static DssRuntimeConfiguration LoadDSSConfig()
        {
            DssRuntimeConfiguration res = new DssRuntimeConfiguration();

            res.PublicHttpPort = 50000;
            res.PublicTcpPort = 50001;
            // HTTP and TCP ports are fixed at 50000 and 50001; the host root is null when neither
            // the paths nor the registry gave a folder.
            res.HostRootDir = FindRoboticsFolders();

            return res;
        }

    }
}
