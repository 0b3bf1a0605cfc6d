namespace PW
{
	public partial class App : System.Windows.Application
	{
	}
}
