/*
 * Finds the robotics runtime's bin folder and builds a DSS runtime configuration rooted there, and
 * copies or deletes the listed scenario files in the user's resource folder. FindRoboticsFolders
 * checks three fixed folders for the host executable. When none has it,
 * SearchRegistryRoboticsFolder scans the shared-DLL registry values, trying the native key before
 * the Wow6432Node one. LoadDssConfig searches again on every call, so its host root is null when
 * both searches fail.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Dss.Core;
using Microsoft.Win32;

namespace GALVENO.Utils
{
    public static class RoboticsConfig
    {
        /// <summary>
        /// These are bare file names. CopyScenarioFiles takes them from the working directory's XML
        /// subfolder, and both the copy and the delete target them in the user's resource folder
        /// through BuildFilePath.
        /// </summary>
        public static readonly string[] ScenarioFiles = new[]
                                                        {
                                                            "survival of the fattest.scenario.xml",
                                                            "clean my house.scenario.xml",
                                                            "genesis clean my house.scenario.xml"
                                                        };

        static readonly SimEnv SimEnv = SimEnv.Instance;
        /// <summary>
        /// The leading backslash lets a folder be joined by plain concatenation. In the registry
        /// search, stripping this text leaves the folder with no trailing separator.
        /// </summary>
        const string SearchFile = @"\dsshost32.exe";

        public static string FindRoboticsFolders()
        {
            var searchPaths = new[]
                {
                    Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), @"Microsoft Robotics Dev Studio 2008 R3\bin"),
                        Path.Combine(@"C:\", @"Microsoft Robotics Dev Studio 2008 R3\bin"),
                        Path.Combine(@"D:\", @"Microsoft Robotics Dev Studio 2008 R3\bin")
                };

            // The query is lazy, so Count and ElementAt each run the File.Exists checks again. The
            // first folder in search order that holds the executable wins.
            var foundPath = from n in searchPaths
                            where File.Exists(n + SearchFile)
                            select n;

            if (foundPath.Count() <= 0)
            {
                SimEnv.TraceLogger.LogWarn("NO Robotics Folder found! - using registry search");
                return SearchRegistryRoboticsFolder();
            }

            return foundPath.ElementAt(0);
        }

        public static string SearchRegistryRoboticsFolder()
        {
            var regLocFoundPath = SearchRegistry(@"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs\") ??
                                   SearchRegistry(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\SharedDLLs\");

            if (regLocFoundPath == null) SimEnv.TraceLogger.LogWarn("NO Robotics Folder registry found!");

            return regLocFoundPath;
        }

        static string SearchRegistry(string registryLocation)
        {
            string regLocFoundPath = null;

            RegistryKey regLoc = Registry.LocalMachine.OpenSubKey(registryLocation, false);
            if (regLoc != null)
            {
                string[] valueNames = regLoc.GetValueNames();
                foreach (string regStr in valueNames)
                {
                    // The code treats each value name as a file path and lowercases both sides, so
                    // the match ignores case and the returned folder is lowercase:
                    // C:\Tools\Bin\DssHost32.exe yields c:\tools\bin. Only the first match in
                    // GetValueNames order is kept.
                    if (regStr.ToLower().Contains(SearchFile.ToLower()))
                    {
                        regLocFoundPath = regStr.ToLower().Replace(SearchFile.ToLower(), "");
                        break;
                    }
                }
                regLoc.Close();
            }

            return regLocFoundPath;
        }

        public static void CopyScenarioFiles()
        {
            foreach (var scenario in ScenarioFiles)
            {
                // A copy already in the resource folder is never overwritten, and a missing source
                // is skipped.
                if (File.Exists(Environment.CurrentDirectory + @"\XML\" + scenario) &&
                    !File.Exists(BuildFilePath(scenario)))
                    File.Copy(Environment.CurrentDirectory + @"\XML\" + scenario, BuildFilePath(scenario));
            }
        }

        public static void DeleteScenarioFiles()
        {
            foreach (var scenario in ScenarioFiles)
            {
                if (File.Exists(BuildFilePath(scenario)))
                    File.Delete(BuildFilePath(scenario));
            }
        }

        static string BuildFilePath(string file)
        {
            return Path.Combine(ResourceFolders.UsersResourceFolder(), file);
        }

        public static DssRuntimeConfiguration LoadDssConfig(int basePort)
        {
            var currentRuntime = new DssRuntimeConfiguration();

            // TCP takes the port after HTTP, so a base port of 50000 gives HTTP 50000 and TCP
            // 50001.
            currentRuntime.PublicHttpPort = basePort;
            currentRuntime.PublicTcpPort = basePort + 1;
            currentRuntime.HostRootDir = FindRoboticsFolders();

            return currentRuntime;
        }
    }
}
