/*
 * Makes MesScrSv.scr in the system directory the current user's screensaver and checks whether it
 * still is. SetScreenSaver writes the Control Panel\Desktop registry values, then tells Windows to
 * turn the screensaver on for the running session. AreWeCurrentScreenSaver reads the same registry
 * value back and compares it with that path. Errors in either method are shown in a message box.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// code to set the screensaver at a personal, and device levels
    /// there is also code to check that this program is the current screensaver
    /// </summary>
    public static class ScreenSaver
    {
        const int SPI_SETSCREENSAVEACTIVE = 17;

        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern unsafe short SystemParametersInfo(int uiAction, int uiParam, int* pvParam, int fWinIni);

        public static unsafe void SetScreenSaver()
        {
            Microsoft.Win32.RegistryKey key = null;
            try
            {

                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);

                key.SetValue("SCRNSAVE.EXE", Environment.SystemDirectory + "\\MesScrSv.scr");
                key.SetValue("ScreenSaveActive", "1");
                // ScreenSaveTimeOut is in seconds, so the screensaver starts after one idle
                // minute.
                key.SetValue("ScreenSaveTimeOut", "60");
                // set ScreenSaveActive to 1 

                int i = 1;

                // uiParam 1 turns the screensaver on; fWinIni 0 applies the change without writing
                // it to the user profile or broadcasting it, so the registry writes above are what
                // persist. Taking the address of i needs an unsafe build.
                SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, i, &i, 0);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (key != null) key.Close();
            }
        }

        public static bool AreWeCurrentScreenSaver()
        {
            bool res = false;
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);
                string currentScreenSaver = (string)key.GetValue("SCRNSAVE.EXE");

                // A missing or empty value means no screensaver is set. Otherwise the match is an
                // exact, case-sensitive comparison with the path SetScreenSaver writes.
                if (string.IsNullOrEmpty(currentScreenSaver))
                {
                    return false;  // no Screen Saver set
                }

                string mesoScreenSaver = Environment.SystemDirectory + "\\MesScrSv.scr";

                if (currentScreenSaver.Equals(mesoScreenSaver))
                {
                    res = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing Control Panel key, is logged and shown, and the
                // method then returns false.
                TraceLogger.LogException("Exception Checking Screen Saver", ex);
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (key != null) key.Close();
            }

            return res;
        }
    }
}
