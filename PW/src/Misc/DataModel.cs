/*
 * Base of PW's models and view models: property-change notification, and the dispatcher of the
 * thread that built the model (the UI thread), on which the models marshal their UI work.
 */
using System.ComponentModel;
using System.Windows.Threading;

namespace GALVENO.Misc
{
  public class DataModel : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    public DataModel()
    {
      UIDispatcher = Dispatcher.CurrentDispatcher;
    }

    protected Dispatcher UIDispatcher { get; set; }

    protected void RaisePropertyChanged(string propertyName)
    {
      RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    protected void RaisePropertyChanged(PropertyChangedEventArgs e)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, e);
    }
  }
}
