/*
 * Hosts the main window: it picks screen-saver or user launch mode from the command line, wires
 * menu commands and keyboard shortcuts, and relays simulation events to the UI. Events raised by
 * the simulation environment arrive off the UI thread, so each handler queues its work on the
 * dispatcher captured at construction at Background priority. The constructor has an order it must
 * keep: exception handlers are attached, then the XAML is loaded, then the launch mode is set,
 * then the single-instance check and optional new-scenario wizard run, and only then is the
 * bootstrap start trigger released. Every exit path ends in Exit, which disposes the view models
 * synchronously on the UI thread before asking the environment to shut down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using GALVENO.PW.Controls;
using GALVENO.PW.ViewModels;

namespace GALVENO.PW
{
  public partial class Display
  {
    /// <summary>
    /// Prefix of the command-line argument whose remainder is read as a tick count for the
    /// simulation start time.
    /// </summary>
    private const string RuntimeArgs = "/runtime:";

    private static readonly RoutedUICommand ExitCommand = new RoutedUICommand("Exit", "ExitApp", typeof(Display));

    private static readonly RoutedUICommand PauseCommand = new RoutedUICommand("Pause", "PauseApp", typeof(Display));

    private bool _isActive;

    private Point _mousePosition;

    private bool _externalWindowHidden;

    private readonly SimEnv _simEnv;

    private readonly Dispatcher _uiDispatcher;

    /// <summary>
    /// Static so that static members such as ScenarioName and SelectedOrganismsToLoad can reach it;
    /// it is assigned in the constructor, and those members cannot be used before that.
    /// </summary>
    public static PWBootStrap Bootstrap;

    internal static string ScenarioName { get { return Bootstrap.ScenarioName; } set { Bootstrap.ScenarioName = value; } }

    internal static List<Guid> SelectedOrganismsToLoad { get { return Bootstrap.SelectedOrganismsToLoad; } }

    public static RoutedUICommand ExitApp
    {
      get { return ExitCommand; }
    }


    public static RoutedUICommand PauseApp
    {
      get { return PauseCommand; }
    }

    public Display(SimEnv simEnv, PWBootStrap bootStrap, bool wasRestart)
    {
      _externalWindowHidden = true;
      _simEnv = simEnv;

      _uiDispatcher = Dispatcher.CurrentDispatcher;
      bootStrap.ProgressWindow = new Progress();
      Bootstrap=bootStrap;
      
      // Attached before InitializeComponent so that failures while the XAML loads are also
      // reported.
      AppDomain.CurrentDomain.UnhandledException += _simEnv.ExceptionHandler;
      Dispatcher.UnhandledException += DispatcherUnhandledException;
      InitializeComponent();
      SetupCommandBindings();
      // A service exit passes false and so leaves ForceCleanExit unchanged, unlike the menu, the
      // close and the screen-saver exits, which pass true.
      _simEnv.ServiceExit += () => Exit(false);
      MenuPause.IsChecked = _simEnv.PauseState;
      _simEnv.OnPauseEvent += SimEnvOnPauseEvent;
      _simEnv.OnMainLoopStartEvent += OnMainLoopStartEvent;
      // The organism arrives from the simulation thread, so the gene view is updated through the
      // UI dispatcher.
      _simEnv.OnSetSelectedOrganismEvent += organism => _uiDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => genes2D.DisplaySelectedItem(organism)));
      bootStrap.ManifestStarted += ManifestLoaded;
      Closing += ExitApp_Handler;
      Indicitive.IsChecked = true;
      ((NNetViewModel)nnWPF.DataContext).NeuralNetworkDisplayMode = NeuralNetworkDisplayMode.Indicitive;
      // Must run before IsAlreadyRunning and the LaunchedFrom checks below, because it is what
      // sets Globals.LaunchedFrom.
      CheckLaunchMode();
      _simEnv.StartTime = GetRunTime();
      if (Globals.IsAlreadyRunning())
      {
        if (Globals.LaunchedFrom != LaunchType.ScreenSaver)
        {
          // In screen-saver mode a second instance exits without showing a message box.
          MessageBox.Show("Mesopotamia is already running", "Error", MessageBoxButton.OK);
        }
        bootStrap.StopRoboticsEngine();
        Mesopotamia.program.Exit(0);
      }

      if (Globals.LaunchedFrom == LaunchType.UserLaunch && !wasRestart)
      {
        // Shows the wizard modally, which blocks the constructor until the user closes it, so the
        // bootstrap is not started before a scenario has been chosen.
        MenuItem_NewClick(null,null);
      }
      // Releases the bootstrap to start, after the wizard has had its chance to set the scenario
      // name and organisms.
      Bootstrap.StartTrigger.Set();
      SetTitleScenarioName();
    }

    internal void SetTitleScenarioName()
    {
      // With no scenario name set, the title reads Loading; otherwise the name is appended after
      // the separator.
      Title = (string.IsNullOrEmpty(ScenarioName)) ? "Mesopotamia : Loading" : "Mesopotamia : "  + ScenarioName;
    }

    private DateTime GetRunTime()
    {
      var currentTime = DateTime.Now;
      foreach (var commandLineArg in Environment.GetCommandLineArgs())
      {
        // The argument is matched with Contains, and the last matching argument wins; its
        // remainder must be a plain integer tick count, or long.Parse throws. For example
        // "/runtime:630000000000000000" gives the DateTime with that many ticks.
        if (commandLineArg.Contains(RuntimeArgs)) currentTime = new DateTime(long.Parse(commandLineArg.Replace(RuntimeArgs, "")));
      }
      return currentTime;
    }

    private void CheckLaunchMode()
    {
      // A screen-saver launch starts minimized and without chrome or menu; OnLoadedScreenSaver
      // maximizes it later through ManifestLoaded.
      if (IsScreenSaverMode())
      {
        Globals.LaunchedFrom = LaunchType.ScreenSaver;
        Loaded += OnLoadedScreenSaver;
        WindowState = WindowState.Minimized;
        ResizeMode = ResizeMode.NoResize;
        WindowStyle = WindowStyle.None;
        MainMenu.Visibility = Visibility.Collapsed;
        return;
      }
      Globals.LaunchedFrom = LaunchType.UserLaunch;
      // A normal launch also registers the program as the system screen saver if it is not already
      // registered.
      if (!ScreenSaver.AreWeCurrentScreenSaver()) ScreenSaver.SetScreenSaver();
    }

    private static bool IsScreenSaverMode()
    {
      var isScreenSaverMode = false;
      if (Environment.GetCommandLineArgs().Any(commandLineArg => commandLineArg.Equals("/s"))) isScreenSaverMode = true;
      return isScreenSaverMode;
    }

    private void DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
      _simEnv.TraceLogger.LogException("Exception In Dispatcher", e.Exception);
      // Marking the exception handled keeps the application running after it has been logged; the
      // test-crash menu item relies on this.
      e.Handled = true;
    }

    private void OnMainLoopStartEvent()
    {
      _uiDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
      {
        if (MenuPause.Visibility == Visibility.Collapsed) MenuPause.Visibility = Visibility.Visible;
      }));
    }

    private void SimEnvOnPauseEvent(bool state)
    {
      _uiDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => MenuPause.IsChecked = state));
    }

    private void ManifestLoaded()
    {
      _uiDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
      {
        // This action and the next are queued at the same priority, so they run in order: the
        // display control is added before the hide-window menu item appears.
        if (_simEnv.HostEnvPhysical.DisplayControl != null)
          uGrid.Children.Add(_simEnv.HostEnvPhysical.DisplayControl);
      }));
      _uiDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
      {
        HideExternalWindow.Visibility = Visibility.Visible;
        HideExternalWindow.IsChecked = _externalWindowHidden;
        if (Globals.LaunchedFrom == LaunchType.ScreenSaver) WindowState = WindowState.Maximized;
      }));
    }

    private void SetupCommandBindings()
    {
      CommandBindings.Add(new CommandBinding(ExitApp, ExitApp_Handler));
      // The gestures are added to the static commands, so Ctrl+X exits and Space toggles pause
      // from anywhere in the window.
      ExitApp.InputGestures.Add(new KeyGesture(Key.X, ModifierKeys.Control));
      CommandBindings.Add(new CommandBinding(PauseApp, PauseToggle));
      PauseApp.InputGestures.Add(new KeyGesture(Key.Space));
    }

    private void Exit(bool forceCleanExit)
    {
      if (forceCleanExit) _simEnv.ForceCleanExit = true;
      // Invoke at Send priority runs synchronously, so the view models are disposed before
      // TriggerApplicationExit is called, even when the caller is the service thread.
      _uiDispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
      {
        ((NNetViewModel)nnWPF.DataContext).Dispose();
        ((StatusControlViewModel)statusControl.DataContext).Dispose();
        WindowState = WindowState.Minimized;
        if (_simEnv.HostEnvPhysical != null && _simEnv.HostEnvPhysical.DisplayControl != null) ((IView)_simEnv.HostEnvPhysical.DisplayControl.DataContext).Dispose();
        _simEnv.TriggerApplicationExit();

      }));
    }

    private void OnLoadedScreenSaver(object sender, EventArgs e)
    {
      Topmost = true;
      WindowState = WindowState.Minimized;
      // In screen-saver mode any key press or mouse button ends the program, and so does mouse
      // movement beyond a threshold.
      MouseMove += Main_MouseMove;
      KeyDown += Main_ScreenSaverKill;
      MouseDown += Main_ScreenSaverKill;
    }

    private void Main_ScreenSaverKill(object sender, EventArgs e)
    {
      Exit(true);
    }

    private void Main_MouseMove(object sender, MouseEventArgs e)
    {
      var mousePos = e.GetPosition(this);
      // The first move only records a baseline position, because a first movement event arrives
      // with no earlier position to compare against.
      if (!_isActive)
      {
        _mousePosition = mousePos;
        _isActive = true;
        return;
      }

      // The window exits once the pointer moves more than 50 units on either axis from the
      // baseline. From (100,100), a move to (151,100) exits, but a move to (150,100) does not.
      if (Math.Abs(_mousePosition.X - mousePos.X) > 50 || Math.Abs(_mousePosition.Y - mousePos.Y) > 50) Exit(true);
    }

    private void ExitApp_Handler(object sender, EventArgs e)
    {
      Exit(true);
    }

    private void MenuItem_AboutClick(object sender, RoutedEventArgs e)
    {
      var aboutBox = new AboutBox();
      aboutBox.ShowDialog();
    }

    private void MenuItemHideExternalWindowClick(object sender, RoutedEventArgs e)
    {
      // Starts as true, so the first click shows the external camera window.
      _externalWindowHidden = !_externalWindowHidden;
      HideExternalWindow.IsChecked = _externalWindowHidden;
      if (_simEnv.HostEnvPhysical != null)
        _simEnv.HostEnvPhysical.HideExternalCameraWindow(_externalWindowHidden);
    }

    private void PauseToggle(object sender, RoutedEventArgs e)
    {
      _simEnv.TogglePause();
    }
    private void MenuItem_NewClick(object sender, RoutedEventArgs e)
    {
      var window = new NavigationWindow{Title = "Welcome"};
      var child = new  NewService();
      window.Content = child;
      window.ShowDialog();
      // ShowDialog has returned at this point, so the window is closed once the wizard is done.
      window.Title = string.Empty;
      window.Close();
    }
    private void SetNNetDisplayMode(object sender, RoutedEventArgs e)
    {
      ClearNNetDrawMenuChecks();

      NeuralNetworkDisplayMode mode;
      // The menu header text selects the mode, so these strings must match the XAML headers
      // exactly; any other header throws.
      switch (((MenuItem)sender).Header.ToString())
      {
        case "Off":
          mode = NeuralNetworkDisplayMode.Off;
          Off.IsChecked = true;
          break;
        case "Indicitive":
          mode = NeuralNetworkDisplayMode.Indicitive;
          Indicitive.IsChecked = true;
          break;
        case "Real Time":
          mode = NeuralNetworkDisplayMode.RealTime;
          RealTime.IsChecked = true;
          break;
        default:
          throw new NotImplementedException("Unknown option");
      }
      var ctx = nnWPF.DataContext as NNetViewModel;
      if (ctx != null)
        ctx.NeuralNetworkDisplayMode = mode;
    }

    private void ClearNNetDrawMenuChecks()
    {
      Off.IsChecked=false;
      Indicitive.IsChecked=false;
      RealTime.IsChecked=false;
    }

    private void MenuItemExceptionClick(object sender, RoutedEventArgs e)
    {
      // Raised on the UI thread, so DispatcherUnhandledException logs it and the application keeps
      // running.
      throw new Exception("Test crash");
    }
    private void MenuItemRestartClick(object sender, RoutedEventArgs e)
    {
      // Unpauses before the restart so that the new scenario does not start in a paused state.
      _simEnv.SetPause(false);
      _simEnv.HostEnv.ProcessingState = "User request restart";
      _simEnv.TriggerScenarioRestart("User request restart");
    }
  }
}
