using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;
using GALVENO.Mesopotamia;
using GALVENO.PW.New_Scenario_Wizard;

namespace GALVENO.PW
{
	/// <summary>
	/// Interaction logic for SimulationOption.xaml: the wizard step that picks the scenario to run,
	/// from the scenarios the store has, before its organisms are picked
	/// </summary>
	public partial class SimulationOption
	{
		private readonly Dispatcher _dispatcher;
		private readonly Progress _progress;

		public SimulationOption()
		{
			InitializeComponent();
			_progress = new Progress();
			_progress.Show();
			_dispatcher = Dispatcher.CurrentDispatcher;
			ThreadPool.QueueUserWorkItem(o => LoadScenarios());
		}

		private void LoadScenarios()
		{
			var scenarios = new ScenarioFactory().GetScenario().GetScenariosAvailable();
			_dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
			{
				_progress.Close();
				ScenarioList.ItemsSource = scenarios;
			}));
		}

		private void ScenarioSelected(object sender, SelectionChangedEventArgs e)
		{
			var scenarioName = (string)ScenarioList.SelectedItem;
			Display.ScenarioName = scenarioName;
			NavigationService.Navigate(new OrganismSelection(scenarioName));
		}
	}
}
