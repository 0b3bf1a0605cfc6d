/*
 * Screen saver entry point: a WPF application with no window that reads the install record from
 * the system folder and runs the configured program. It blocks until that program exits and then
 * shuts itself down. Command-line handling follows the Windows screen saver switches.
 */
#region

using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;

#endregion

#region  namespace

namespace GALVENO.MesopotamiaScrnSaver
{
    #region  Class App

    public class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var args = e.Args;
            if (args.Length > 0)
            {
                // Only the first two characters count after lowering and trimming, so "/S:1234"
                // becomes "/s".
                var cmd = args[0].ToLower(CultureInfo.InvariantCulture).Trim().Substring(0, 2);
                switch (cmd)
                {
                    // Preview, configure and unknown switches all end the application without
                    // showing anything; only "/s" or no argument runs the program.
                    case ("/p"):
                        Shutdown();
                        break;
                    case ("/s"):
                        ShowScreensaver();
                        break;
                    case ("/c"):
                        Shutdown();
                        break;
                    default:
                        Shutdown();
                        break;
                }
            }
            else
            {
                ShowScreensaver();
            }
        }

        private void ShowScreensaver()
        {
            try
            {
                var availableFiles = new MesoptamiaFiles();
                // Reads the MesoptamiaFiles record that the installer copied into System32.
                using (
                    Stream file = new FileStream(Environment.SystemDirectory + @"\" + "MesScrSv.config", FileMode.Open,
                                                 FileAccess.Read))
                {
                    var dataContractSerializer = new DataContractSerializer(availableFiles.GetType());
                    availableFiles = (MesoptamiaFiles) dataContractSerializer.ReadObject(file);
                }

                var process = new Process();
                process.StartInfo.WorkingDirectory = availableFiles.MesopotamiaPath;
                process.StartInfo.FileName = availableFiles.MesopotamiaPath + availableFiles.MesopotamiaExecutable;
                // With shell execute off, FileName is started directly as an executable path.
                process.StartInfo.UseShellExecute = false;

                process.Start();
                // Blocks the UI thread for the whole run of the program, so the saver lives
                // exactly as long as it does.
                process.WaitForExit();
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // Runs on success and on failure alike, so the saver process ends after the child
                // exits or the read fails.
                Shutdown();
            }
        }

        #region  Static Methods

        /// <summary>
        /// WPF requires a single-threaded apartment; Run raises OnStartup, which decides what
        /// happens next.
        /// </summary>
        [STAThread]
        ///<summary> The main entry point for the application.  </summary>
        public static void Main()
        {
            var application = new App();
            application.Run();
        }

        #endregion
    }

    #endregion
}

#endregion
