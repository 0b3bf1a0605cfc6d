/*
 * Start page that offers either a hardware robot run or a simulated learning run, and each choice
 * navigates to a new SimulationOption page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Display;

namespace GALVENO.PW 
{
	/// <summary>
	/// Interaction logic for New.xaml
	/// </summary>
	public partial class New : Page
	{
        NavigationService _navService;

		public New()
		{
			InitializeComponent();
		}

        private void ConnectRobot(object sender, RoutedEventArgs e)
        {
            if (_navService == null)
            {
                // The navigation service is looked up on first use, from whichever navigator hosts
                // this page.
                _navService = NavigationService.GetNavigationService(this);
            }

            // Hardware mode also makes the 2D map skip rendering. The break time is set to five
            // minutes, and the bootstrap is pointed at the robot controller contract and manifest.
            SimEnv.Instance.UsingHW = true;
			Globals.BreakTime = new TimeSpan(0, 5, 0);
			Bootstrap.ContractName = Globals.IRobotControllerContract;
			Bootstrap.ManifestName = "iRobotController.manifest.xml";
            SimulationOption nextPage = new SimulationOption();
            _navService.Navigate(nextPage);

		}

        private void SimulatedRobotLearning(object sender, RoutedEventArgs e)
        {
            if (_navService == null)
            {
                _navService = NavigationService.GetNavigationService(this);
            }

            SimulationOption nextPage = new SimulationOption();
            _navService.Navigate(nextPage);
        }
	}
}
