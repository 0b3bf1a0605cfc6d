namespace GALVENO.PW
{
    public class App : System.Windows.Application
    {

        private void Application_Exit(object sender, System.Windows.ExitEventArgs e)
        {

        }
    }
}
