/*
 * Lets the user pick organisms from a named scenario to seed a new simulation. The constructor
 * shows a progress window and loads the scenario on a thread-pool thread. The results are then
 * handed back to the UI thread, which closes the progress window and fills the bound list. When
 * the user starts, the selected IDs replace the contents of the shared
 * Display.SelectedOrganismsToLoad, a running simulation is restarted, and the hosting window
 * closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using GALVENO.Organism;
using GALVENO.Mesopotamia;
using System.Threading;

namespace GALVENO.PW.New_Scenario_Wizard
{
  public partial class OrganismSelection
  {
    private readonly string _scenarioName;
    private SimEnv _simEnv = SimEnv.Instance;
    private Interfaces.IScenario _scenario;
    private readonly Dispatcher _dispatcher;
    /// <summary>
    /// Bound to the list view as its ItemsSource, and changed only on the UI thread.
    /// </summary>
    public readonly BindingList<WebService.ScenarioOrganism> ScenarioOrganisms;

    private Progress _progress;

    public OrganismSelection(string scenarioName)
    {
      InitializeComponent();
      ScenarioOrganisms = new BindingList<WebService.ScenarioOrganism>();
      ScenarioOrganismList.ItemsSource = ScenarioOrganisms;
      _scenarioName = scenarioName;
      _progress = new Progress();
      _progress.Show();
      // Captured on the UI thread so that the background load can post its results back to it.
      _dispatcher = Dispatcher.CurrentDispatcher;
      ThreadPool.QueueUserWorkItem(o => LoadScenarioOrganisms());
    }
    private void LoadScenarioOrganisms()
    {
      var sf = new ScenarioFactory();
      _scenario = sf.GetScenario();
      _scenario.ScenarioName = _scenarioName;
      _scenario.Load();
      var results = _scenario.GetScenarioOrganisms(_scenarioName, 0, 1000);
      // If results is null, the progress window is still closed and the list is left empty.
      _dispatcher.BeginInvoke(DispatcherPriority.Background,(Action) (() =>
          {
            if (_progress != null) _progress.Close();
            _progress = null;
            ScenarioOrganisms.Clear();
            if (results == null) return;
                  foreach(var o in results.Organisms)
                    ScenarioOrganisms.Add(o);
          })
       );

    }
    private void StartWithOrganisms(object sender, RoutedEventArgs e)
    {
      // The shared list is cleared even when the selection is rejected below.
      Display.SelectedOrganismsToLoad.Clear();
      // Rows are listed only once the scenario has loaded
      int numberOfOrganisms = ScenarioOrganismList.SelectedItems.Count == 0 ? 0 : _scenario.FallBackOrganisms.Count;
      // The limit is the number of fallback organisms. For example, with 3 fallbacks, selecting 4
      // rows shows the error and leaves nothing queued.
      if (ScenarioOrganismList.SelectedItems.Count > numberOfOrganisms)
      {
        MessageBox.Show(string.Format("You can only Select {0} items for this scenario", numberOfOrganisms), "Error");
        return;
      }
      
      foreach(var x in ScenarioOrganismList.SelectedItems)
      {
        var id = ((WebService.ScenarioOrganism)x).Guid;
        Display.SelectedOrganismsToLoad.Add(id);
      }

      if (_simEnv.HostEnv != null)
      {
        DateTime currentEnvTime = _simEnv.HostEnv.StartTime;
        // A default start time means no simulation has started yet, so no restart is needed; the
        // selected organisms are picked up at the first start.
        if (!currentEnvTime.Equals(default(DateTime)))
        {
            _simEnv.TriggerScenarioRestart("Start Manually Selected Simulation");           
        }
      }

      // The control's parent is assumed to be a Window; the cast throws otherwise.
      var window = (Window)Parent;
      window.Close();
    }
  }
}
