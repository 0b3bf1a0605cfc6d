namespace GALVENO.PW
{
	/// <summary>
	/// Interaction logic for Progress.xaml: shown while the robotics engine starts or the wizard loads
	/// </summary>
	public partial class Progress
	{
		public Progress()
		{
			InitializeComponent();
		}
	}
}
