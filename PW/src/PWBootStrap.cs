/*
 * PW's side of BootStrap's hooks. The Display gives it the Progress window, shown while the
 * robotics engine starts, and listens to ManifestStarted to add the physical host's view. Start
 * runs on a worker thread, so the windows are reached through their dispatcher.
 */
using System;
using System.Windows;
using GALVENO.Mesopotamia;

namespace GALVENO.PW
{
  public class PWBootStrap : BootStrap
  {
    public Progress ProgressWindow;

    public event Action ManifestStarted;

    protected override LaunchType StartupMode()
    {
      // Display.CheckLaunchMode has set it before Start runs
      return Globals.LaunchedFrom;
    }

    protected override void OnStartup()
    {
    }

    protected override void RoboticsEngineStarting()
    {
      ProgressWindow.Dispatcher.BeginInvoke(new Action(ProgressWindow.Show));
    }

    protected override void OnManifestStarted()
    {
      ProgressWindow.Dispatcher.BeginInvoke(new Action(ProgressWindow.Close));
      Action handler = ManifestStarted;
      if (handler != null) handler();
    }

    protected override void ReportError(string message, string caption)
    {
      MessageBox.Show(message, caption, MessageBoxButton.OK);
    }

    protected override void PreScenarioHostBootstrap()
    {
    }

    protected override void RestartPreCleanUp()
    {
      SimEnv.Instance.HostEnvPhysical.CleanUp();
    }
  }
}
