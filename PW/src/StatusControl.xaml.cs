/*
 * Code-behind that binds the status control to a new StatusControlViewModel.
 */
namespace GALVENO.PW
{
    public partial class StatusControl
    {
        public StatusControl()
        {
            InitializeComponent();
            DataContext = new ViewModels.StatusControlViewModel();
        }
    }
}
