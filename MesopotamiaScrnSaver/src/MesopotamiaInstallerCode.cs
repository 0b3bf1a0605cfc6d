/*
 * Installer hooks that put the screen saver in place after setup and take it away after uninstall.
 * After install it first deletes any earlier copies from System32, then writes a serialized
 * MesoptamiaFiles record naming the install folder and executable into the install folder, and
 * finally copies the saver and that freshly written record into System32, where the saver reads it
 * at run time. Uninstall deletes the same two files from System32.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;

#endregion

#region  namespace

namespace GALVENO.MesopotamiaScrnSaver
{
    #region  Class ScreenSaverInstaller

    [RunInstaller(true)]
    public class ScreenSaverInstaller : Installer
    {
        /// <summary>
        /// Names as the files land in System32; for the saver, the source in the install folder is
        /// the matching .exe, as CopyScreenSaver shows.
        /// </summary>
        private readonly string[] _screenSaverFiles = new[] {"MesScrSv.scr", CONFIG_FILE};
        private const string CONFIG_FILE = "MesScrSv.config";
        private IContainer components;

        public ScreenSaverInstaller()
        {
            InitializeComponent();
        }

        private void RemoveScreenSaver()
        {
            try
            {
                foreach (var file in _screenSaverFiles)
                {
                    var destPath = Environment.GetEnvironmentVariable("SystemRoot") + @"\System32\" + file;
                    // Missing files are skipped, so removing twice, or before any install, deletes
                    // nothing.
                    if (File.Exists(destPath))
                    {
                        File.Delete(destPath);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void CopyScreenSaver()
        {
            try
            {
                foreach (var file in _screenSaverFiles)
                {
                    // Replace is case-sensitive: "MesScrSv.scr" becomes "MesScrSv.exe", while
                    // "MesScrSv.config" has no lowercase "scr" and keeps its name.
                    var srcPath = (Context.Parameters["targetdir"] + file).Replace("scr", "exe");
                    var destPath = Environment.GetEnvironmentVariable("SystemRoot") + @"\System32\" + file;

                    if (File.Exists(srcPath))
                    {
                        // This File.Copy overload does not overwrite, which is why OnAfterInstall
                        // clears System32 first.
                        File.Copy(srcPath, destPath);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void OnAfterUninstall(IDictionary savedState)
        {
            base.OnAfterUninstall(savedState);
            RemoveScreenSaver();
        }

        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            // Order matters: removal lets the copy succeed, and the config must be written before
            // the copy so that the System32 copy holds the new path.
            RemoveScreenSaver();
            UpdateConfigInstallPath();
            CopyScreenSaver();
        }

        private void UpdateConfigInstallPath()
        {
            // The saver joins MesopotamiaPath and MesopotamiaExecutable with no separator, so
            // targetdir is relied on to end with one.
            var availableFiles = new MesoptamiaFiles {MesopotamiaExecutable = "PW.exe", MesopotamiaPath = Context.Parameters["targetdir"]};
            var configFile = Context.Parameters["targetdir"] + @"\" + CONFIG_FILE;

            try
            {
                // FileMode.Create replaces any config already in the install folder.
                using (var file = new FileStream(configFile, FileMode.Create, FileAccess.ReadWrite))
                {
                    var dataContractSerializer = new DataContractSerializer(availableFiles.GetType());
                    dataContractSerializer.WriteObject(file, availableFiles);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
    #endregion

    #region  Class MesoptamiaFiles

    [DataContract]
    public class MesoptamiaFiles
    {
        /// <summary>
        /// Both fields form the data contract the saver reads back, so renaming them stops existing
        /// config files from loading.
        /// </summary>
        [DataMember]
        public string MesopotamiaExecutable;
        [DataMember]
        public string MesopotamiaPath;

        public override string ToString()
        {
            var retVal = "";
            retVal += "Path : " + MesopotamiaPath;
            retVal += " Exectuable : " + MesopotamiaExecutable;

            return retVal;
        }
    }

    #endregion
}

#endregion
