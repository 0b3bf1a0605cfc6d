/*
 * Status panel of the iRobotController service, shown by PW: the robot's bumper, cliff, wheel-drop
 * and overcurrent flags, bound one way to the service, which is its DataContext (PW disposes it as
 * an IView on exit).
 */
using System.Windows.Controls;
using GALVENO;

namespace iRobotController
{
	public partial class RoombaStatus : UserControl
	{
		public RoombaStatus(IView service)
		{
			InitializeComponent();
			DataContext = service;
		}
	}
}
