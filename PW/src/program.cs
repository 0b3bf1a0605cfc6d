/*
 * PW's start. A pass shows a Display on its own STA thread and dispatcher (the Display shuts that
 * dispatcher down when it exits); the Display opens the File New wizard on a user launch and then
 * sets the StartTrigger, and BootStrap.Start runs on a worker thread. When Start ends, the process
 * exits 0 (-2 when the robotics port was taken, so the launcher tries the next port), or, when the
 * robotics service failed, a new pass starts with the names the failed one used.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using GALVENO.PW;

namespace GALVENO.Mesopotamia
{
  public class program
  {
    [STAThread]
    public static void Main()
    {
      Globals.LaunchedFrom = Environment.GetCommandLineArgs().Contains("/s") ? LaunchType.ScreenSaver : LaunchType.UserLaunch;
      ShowDisplay(new PWBootStrap { ContractName = Globals.MSRoboticEnvContract }, false);
    }

    public static void Exit(int exitCode)
    {
      Environment.Exit(exitCode);
    }

    private static void ShowDisplay(PWBootStrap bootStrap, bool wasRestart)
    {
      var display = new Display(SimEnv.Instance, bootStrap, wasRestart);
      new Thread(() => RunBootStrap(bootStrap, wasRestart)).Start();
      display.Show();
      Dispatcher.Run();
    }

    private static void RunBootStrap(PWBootStrap bootStrap, bool wasRestart)
    {
      BootstrapResult result;
      try
      {
        result = bootStrap.Start(Globals.BreakTime, wasRestart);
      }
      catch (PortException)
      {
        Exit(-2);
        return;
      }

      if (!result.FailureRestart)
      {
        Exit(0);
        return;
      }

      SimEnv.Instance.ClearBreakFlag();
      var restart = new PWBootStrap
      {
        ScenarioName = result.ScenarioName,
        ContractName = result.ContractName,
        ManifestName = result.ManifestName,
        UsingHW = result.UsingHW
      };
      var displayThread = new Thread(() => ShowDisplay(restart, true));
      displayThread.SetApartmentState(ApartmentState.STA);
      displayThread.Start();
    }
  }
}
