using System;
using GALVENO.Mesopotamia;

namespace GALVENO.PW
{
	/// <summary>
	/// Interaction logic for AboutBox.xaml: the versions of PW and of the engine (the hosting
	/// environment's version information)
	/// </summary>
	public partial class AboutBox
	{
		public AboutBox()
		{
			InitializeComponent();
			AboutText.Text = string.Format("Mesopotamia{0}PW {1}{0}Engine {2}", Environment.NewLine,
				typeof(AboutBox).Assembly.GetName().Version, typeof(MSRBHost).Assembly.GetName().Version);
		}
	}
}
