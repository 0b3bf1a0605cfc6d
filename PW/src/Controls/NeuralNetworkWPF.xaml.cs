/*
 * Hosts a graph-layout control and sets the control's data context to a view model built around
 * that layout.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.PW.ViewModels;
using GALVENO.PW.Models;
using GraphSharp.Controls;
using System.Windows.Threading;

namespace GALVENO.PW.Controls
{
	/// <summary>
	/// Interaction logic for NeuralNetworkWPF.xaml
	/// </summary>
	public partial class NeuralNetworkWPF : UserControl
	{
		public NeuralNetworkWPF()
		{
			InitializeComponent();

			// InitializeComponent must run first, so that the XAML-named graphLayout exists when
			// it is handed to the view model.
			this.DataContext = new NNetViewModel(graphLayout);
		}

	}
}
