/*
 * Start page that offers two paths, one for a connected robot and one for simulated learning, and
 * both lead to the SimulationOption page. Only the robot path changes shared settings before
 * navigating.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace GALVENO.PW
{
	/// <summary>
	/// Interaction logic for NewService.xaml
	/// </summary>
	public partial class NewService : Page
	{
		/// <summary>
		/// Looked up on the first click, once the page is hosted by a navigation container, and
		/// then reused.
		/// </summary>
		private NavigationService _navService;
		public NewService()
		{
			InitializeComponent();
		}

		private void ConnectRobot(object sender, RoutedEventArgs e)
		{
			if (_navService == null)
			{
				_navService = NavigationService.GetNavigationService(this);
			}
			// Hardware mode is switched on in both the simulation environment and the display
			// bootstrap, so that they agree.
			SimEnv.Instance.UsingHW = Display.Bootstrap.UsingHW = true;
			// Five minutes.
			Globals.BreakTime = new TimeSpan(0, 5, 0);
			Display.Bootstrap.ContractName		= Globals.IRobotControllerContract;
			Display.Bootstrap.ManifestName		= "iRobotController.manifest.xml";
			SimulationOption page = new SimulationOption();
			_navService.Navigate(page);
		}

		private void SimulatedRobotLearning(object sender, RoutedEventArgs e)
		{
			if (_navService == null)
			{
				_navService = NavigationService.GetNavigationService(this);
			}
			// Leaves the hardware flags and bootstrap names unchanged.
			SimulationOption page = new SimulationOption();
			_navService.Navigate(page);
		}
	}
}
