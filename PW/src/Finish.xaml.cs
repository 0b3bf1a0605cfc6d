/*
 * Page code-behind whose button handler closes the window hosting the page.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.PW
{
	/// <summary>
	/// Interaction logic for Finish.xaml
	/// </summary>
	public partial class Finish : Page
	{
		public Finish()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Assumes the page's direct parent is a Window; any other parent makes the cast throw.
		/// </summary>
		private void Close(object sender, RoutedEventArgs e)
		{
			((Window)(this.Parent)).Close();
		}
	}
}
