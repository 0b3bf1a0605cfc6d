/*
 * Installs and detects a screen saver for the current user by editing the Desktop registry key,
 * then notifies Windows through SystemParametersInfo. Errors are shown in a message box rather
 * than thrown, and the key is closed in every case.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows;

namespace GALVENO
{
    public static class ScreenSaver
    {
        static readonly SimEnv SimEnv = SimEnv.Instance;
        /// <summary>
        /// Windows action code that switches screen-saver activity on or off.
        /// </summary>
        private const int SPI_SETSCREENSAVEACTIVE = 17;

        /// <summary>
        /// Declared unsafe because the third parameter is a raw pointer to an int.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern unsafe short SystemParametersInfo(int uiAction, int uiParam, int* pvParam, int fWinIni);

        public static unsafe void SetScreenSaver()
        {
            // Declared outside the try so the finally can close it; a missing key leaves it null,
            // and the first SetValue then throws into the catch below.
            RegistryKey regkey = null;
            try
            {
                //The registry key
                regkey = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);

                //The path to the screensaver
                regkey.SetValue("SCRNSAVE.EXE", Environment.SystemDirectory + "\\MesScrSv.scr");

                //Set the screensaver to active
                regkey.SetValue("ScreenSaveActive", "1");

                //Set the time out 
                regkey.SetValue("ScreenSaveTimeOut", "60"); //60 seconds

                // uiParam 1 turns the screen saver on; fWinIni 0 passes no update flags, so this
                // call neither writes the user profile nor broadcasts the change.
                int pvParam = 1;

                //Update the UI
                SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, pvParam, &pvParam, 0);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString());
            }
            finally
            {
                if (regkey != null) regkey.Close();
            }
        }

        public static bool AreWeCurrentScreenSaver()
        {
            bool screenSaver = false;
            RegistryKey regkey = null;
            try
            {
                //The registry key
                regkey = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);

                //The path to the screensaver
                string currentScreenSaver = (string) regkey.GetValue("SCRNSAVE.EXE");
                // A missing or empty value returns false; the finally still closes the key.
                if (string.IsNullOrEmpty(currentScreenSaver))
                {
                    return false;
                }
                string mesoScreenSaver = Environment.SystemDirectory + "\\MesScrSv.scr";
                // The comparison is exact and case-sensitive, so the same path in different case
                // does not match.
                if (currentScreenSaver.Equals(mesoScreenSaver))
                {
                    screenSaver = true;
                }
            }
            catch (Exception x)
            {
                SimEnv.TraceLogger.LogException("Exception Checking Screen Saver", x);
                MessageBox.Show(x.ToString());
            }
            finally
            {
                if (regkey != null) regkey.Close();
            }
            return screenSaver;
        }
    }
}
