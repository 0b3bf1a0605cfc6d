/*
 * Keeps three lists of organism models (alive, dead and inactive) mirrored from the simulator's
 * host environment, and exposes them with counts and timing figures for the status control to bind
 * to. SimEnv events drive it. A main-loop start rebuilds the lists and subscribes to each list's
 * add and remove events, a main-loop end unsubscribes them, and each display update copies counts,
 * lag, heartbeat and state into change-notifying properties. Every collection change is marshalled
 * onto the dispatcher captured at construction. Selection flows both ways through
 * _currentlySelectedOrganismModel: choosing a row tells SimEnv, and a SimEnv selection request
 * moves the matching view's current item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Threading;
using GALVENO.Interfaces;
using GALVENO.PW.Models;

/*
 * MODEL
 * */
namespace GALVENO.PW.Models
{
    /// <summary>
    /// Minimal INotifyPropertyChanged base: RaisePropertyChanged notifies subscribers with the
    /// given name, and does nothing when the name is null or nobody is subscribed.
    /// </summary>
    public class DataModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber leaving between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (propertyName != null && handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


/*
 * VIEW-MODEL
 */
namespace GALVENO.PW.Controls
{

    /// <summary>
    /// View-model set as DataContext by StatusControl. It has to be created on the UI thread,
    /// because the constructor captures that thread's dispatcher for every later collection change.
    /// </summary>
    public class StatusControlViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// SimEnv singleton: all scenario events and selection requests go through it.
        /// </summary>
        private readonly SimEnv _simEnv = SimEnv.Instance;

        private readonly IView _view;
        /// <summary>
        /// Equal to DateTime.MinValue; RunTime treats a host start time equal to it as never set.
        /// </summary>
        private readonly DateTime EmptyDateTime = new DateTime();

        /// <summary>
        /// Backing lists of OrganismModel wrappers; this class creates and disposes every model
        /// they hold.
        /// </summary>
        private ObservableCollection<OrganismModel> _aliveOrganismsOC;
        private ObservableCollection<OrganismModel> _deadOrganismsOC;
        private ObservableCollection<OrganismModel> _inactiveOrganismsOC;

        
        /// <summary>
        /// ListCollectionView wrappers over the lists above. Their current item is the row the
        /// ListViews show as selected, since the XAML sets IsSynchronizedWithCurrentItem.
        /// </summary>
        private ICollectionView _aliveOrganismsLCV;
        private ICollectionView _deadOrganismsLCV;
        private ICollectionView _inactiveOrganismsLCV;
        private Dispatcher _uiDispatcher;
        /// <summary>
        /// Model last selected, whether from a list or from a SimEnv request; both SetSelectedItem
        /// and OrganismsSelected read and replace it.
        /// </summary>
        private OrganismModel _currentlySelectedOrganismModel;



        #region properties

        /// <summary>
        /// ScenarioUpdateDisplay sets the alive, dead and inactive counts from the local lists;
        /// each setter raises PropertyChanged only when the value actually changes.
        /// </summary>
        public int DeadCount
        {
            get { return _deadCount; }
            set
            {
                if (_deadCount != value)
                {
                    _deadCount = value;
                    RaisePropertyChanged("DeadCount");
                }
            }
        }

        /// <summary>
        /// Exposes the views rather than the raw lists, so bindings share the current-item
        /// selection.
        /// </summary>
        public ICollectionView AliveOrganisms
        {
            get { return _aliveOrganismsLCV; }
        }

        public ICollectionView DeadOrganisms
        {
            get { return _deadOrganismsLCV; }
        }

        public ICollectionView InactiveOrganisms
        {
            get { return _inactiveOrganismsLCV; }
        }

        public int InactiveCount
        {
            get { return _inactiveCount; }
            set
            {
                if (_inactiveCount != value)
                {
                    _inactiveCount = value;
                    RaisePropertyChanged("InactiveCount");
                }
            }
        }

        public int AliveCount
        {
            get { return _aliveCount; }
            set
            {
                if (_aliveCount != value)
                {
                    _aliveCount = value;
                    RaisePropertyChanged("AliveCount");
                }
            }
        }

        public TimeSpan LagTime
        {
            get { return _lagTime; }
            set
            {
                if (_lagTime != value)
                {
                    _lagTime = value;
                    RaisePropertyChanged("LagTime");
                }
            }
        }

        /// <summary>
        /// Computed on every read with no backing field, so ScenarioUpdateDisplay announces its
        /// change to make bindings re-read it. It is zero until a host exists with a set start
        /// time; for example, a start at 10:00:00 read at 10:05:30 gives 00:05:30.
        /// </summary>
        public TimeSpan RunTime
        {
            get
            {
                if (_simEnv.HostEnv == null || _simEnv.HostEnv.StartTime.Equals(EmptyDateTime))
                {
                    return new TimeSpan();
                }
                else
                {
                    return DateTime.Now.Subtract(_simEnv.HostEnv.StartTime);
                }
            }
        }

        /// <summary>
        /// Elapsed time since SimEnv.StartTime, refreshed the same way as RunTime.
        /// </summary>
        public TimeSpan SysTime
        {
            get
            {
                return DateTime.Now.Subtract(_simEnv.StartTime);
            }
        }

        /// <summary>
        /// Mirrors HostEnv.SystemHeartBeat on each display update.
        /// </summary>
        public uint SystemHB
        {
            get { return _systemHB; }
            set
            {
                if (_systemHB != value)
                {
                    _systemHB = value;
                    RaisePropertyChanged("SystemHB");
                }
            }
        }

        /// <summary>
        /// Mirrors HostEnv.ProcessingState; strings compare by value, so an equal text raises
        /// nothing.
        /// </summary>
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    RaisePropertyChanged("State");
                }
            }
        }

        #endregion

        
        // Timer is the default time we iterate to the next organism when running as a screensaver
        private TimeSpan _screenSaverIteratorTime = new TimeSpan(0, 0, 30);

        #region member variables

        private int _deadCount;
        private int _inactiveCount;
        private int _aliveCount;
        private TimeSpan _lagTime;
        private uint _systemHB;
        private string _state;

        #endregion

        #region constructor

        /// <summary>
        /// Used by StatusControl, which passes no view.
        /// </summary>
        public StatusControlViewModel() : this(null) { }

        public StatusControlViewModel(IView view)
        {
            _view = view;

            // Captures the constructing thread's dispatcher. Every handler below marshals list
            // changes onto it, because a ListCollectionView rejects changes to its source
            // collection from another thread.
            _uiDispatcher = Dispatcher.CurrentDispatcher;

            // Setup the events for the start and end of the scenario
            _simEnv.OnUpdateDisplayEvent += ScenarioUpdateDisplay;
            _simEnv.OnMainLoopStartEvent += ScenarioStart;
            _simEnv.OnMainLoopEndEvent += ScenarioEnd;

            // SimEnv selection requests arrive in SetSelectedItem.
            _simEnv.OnSetSelectedOrganismEvent += SetSelectedItem;

            // Create the obs collection & colview for each list
            _aliveOrganismsOC = new ObservableCollection<OrganismModel>();
            _deadOrganismsOC = new ObservableCollection<OrganismModel>();
            _inactiveOrganismsOC = new ObservableCollection<OrganismModel>();

            _aliveOrganismsLCV = new ListCollectionView(_aliveOrganismsOC);
            _deadOrganismsLCV = new ListCollectionView(_deadOrganismsOC);
            _inactiveOrganismsLCV = new ListCollectionView(_inactiveOrganismsOC);

            // All three views share one handler, so choosing a row in any list becomes the
            // simulator's selection.
            _aliveOrganismsLCV.CurrentChanged += OrganismsSelected;
            _deadOrganismsLCV.CurrentChanged += OrganismsSelected;
            _inactiveOrganismsLCV.CurrentChanged += OrganismsSelected;

            // Check if we lunched from the screensaver, if so we want to show growing plants
            // only, So lets iterate through them
            if (Globals.LaunchedFrom == Globals.LaunchType.Screensaver)
            {
                // Created after _uiDispatcher is captured, so it ticks on the same dispatcher
                // thread every _screenSaverIteratorTime; nothing in this class stops it.
                var _screensaverTimer = new DispatcherTimer();
                _screensaverTimer.Interval = _screenSaverIteratorTime;
                _screensaverTimer.Tick += ( ScreensaverNextAlive );
                _screensaverTimer.Start();
            }

        }

        /// <summary>
        /// Moves the matching view's current item to the organism SimEnv asks for. If that organism
        /// is already the one held in _currentlySelectedOrganismModel, such as one just chosen in a
        /// list by OrganismsSelected, it returns at once and the views are not moved again.
        /// </summary>
        private void SetSelectedItem(IOrganism organism)
        {
            // Work out if we really need to set the selected Item of the requested organism.
            if ((_currentlySelectedOrganismModel != null) && (organism == _currentlySelectedOrganismModel.organism))
            {
                return;
            }

            // Organism we need to set wasn't already selected
            // Searched on the UI thread, where the add and remove handlers change the lists.
            var resultOrganism = _uiDispatcher.Invoke(new Func<OrganismModel>(() => _aliveOrganismsOC
                                    .Where(x => x.organism == organism)
                                    .FirstOrDefault() ??
                                        _deadOrganismsOC
                                            .Where(x => x.organism == organism)
                                            .FirstOrDefault() ??
                                                _inactiveOrganismsOC
                                                    .Where(x => x.organism == organism)
                                                    .FirstOrDefault()));

            // Search order is alive, then dead, then inactive, stopping at the first match by
            // reference. With no match the field becomes null and none of the Contains checks
            // below succeed. The previous model is cleared here, as OrganismsSelected only sees the
            // new one.
            if (_currentlySelectedOrganismModel != null)
            {
                _currentlySelectedOrganismModel.IsSelected = false;
            }
            _currentlySelectedOrganismModel = resultOrganism;
            // Invoke blocks until the views have moved; each MoveCurrentTo raises CurrentChanged,
            // which runs OrganismsSelected for the new item.
            _uiDispatcher.Invoke(new Action(() =>
                {
                    if (_aliveOrganismsLCV.Contains(_currentlySelectedOrganismModel))
                    {
                        _aliveOrganismsLCV.MoveCurrentTo(_currentlySelectedOrganismModel);
                    }
                    else if (_deadOrganismsLCV.Contains(_currentlySelectedOrganismModel))
                    {
                        _deadOrganismsLCV.MoveCurrentTo(_currentlySelectedOrganismModel);
                    }
                    else if (_inactiveOrganismsLCV.Contains(_currentlySelectedOrganismModel))
                    {
                        _inactiveOrganismsLCV.MoveCurrentTo(_currentlySelectedOrganismModel);
                    }

                }));
        }


        #endregion

        #region events and collection callbacks

        /// <summary>
        /// Called when we end a scenario, should unbind all to make sure we don't leak
        /// </summary>
        private void ScenarioEnd()
        {
            // Detaches the handlers attached in ScenarioStart; the lists keep their models until
            // the next start rebuilds them.
            _simEnv.HostEnv.Organisms.OnAliveAddEvent -= AliveAdd;
            _simEnv.HostEnv.Organisms.OnAliveRemoveEvent -= AliveRemove;
            _simEnv.HostEnv.Organisms.OnDeadAddEvent -= DeadAdd;
            _simEnv.HostEnv.Organisms.OnDeadRemoveEvent -= DeadRemove;
            _simEnv.HostEnv.Organisms.OnInactiveAddEvent -= InactiveAdd;
            _simEnv.HostEnv.Organisms.OnInactiveRemoveEvent -= InactiveRemove;
        }

        /// <summary>
        /// Runs at main-loop start. It rebuilds the three lists from HostEnv.Organisms, then
        /// subscribes to their add and remove events, then selects the first alive organism.
        /// </summary>
        private void ScenarioStart()
        {
            // Invoke is synchronous, so the lists are fully rebuilt before the handlers subscribed
            // below can add to or remove from them.
            _uiDispatcher.Invoke(new Action(() =>
                {
                    ClearAndAddOrganismModelsToCollection(_simEnv.HostEnv.Organisms.Alive, _aliveOrganismsOC, _aliveOrganismsLCV);
                    ClearAndAddOrganismModelsToCollection(_simEnv.HostEnv.Organisms.Dead, _deadOrganismsOC, _deadOrganismsLCV);
                    ClearAndAddOrganismModelsToCollection(_simEnv.HostEnv.Organisms.Inactive, _inactiveOrganismsOC, _inactiveOrganismsLCV);
                }));

            _simEnv.HostEnv.Organisms.OnAliveAddEvent += AliveAdd;
            _simEnv.HostEnv.Organisms.OnAliveRemoveEvent += AliveRemove;
            _simEnv.HostEnv.Organisms.OnDeadAddEvent +=  DeadAdd;
            _simEnv.HostEnv.Organisms.OnDeadRemoveEvent += DeadRemove;
            _simEnv.HostEnv.Organisms.OnInactiveAddEvent += InactiveAdd;
            _simEnv.HostEnv.Organisms.OnInactiveRemoveEvent += InactiveRemove;

            // With three alive organisms, for example, the first one in HostEnv order becomes the
            // selection; with none, no selection is requested.
            if (_aliveOrganismsOC.Count > 0)
            {
                _simEnv.SetSelectedOrganism(_aliveOrganismsOC[0].organism);
            }
        }


        /// <summary>
        /// To avoid scenario specific changes i'll clear our organism models and add them fresh
        /// </summary>
        /// <param name="organismList"></param>
        /// <param name="organismOC"></param>
        /// <param name="lcv"></param>
        private void ClearAndAddOrganismModelsToCollection(IEnumerable<IOrganism> organismList, ObservableCollection<OrganismModel> organismOC, ICollectionView lcv)
        {
            // Clear and dispose of all organisms in orgOC
            foreach (var organism in organismOC)
            {
                // Each old model is disposed before Clear drops the references, since these lists
                // own their models.
                organism.Dispose();
            }
            organismOC.Clear();

            // Add new organisms
            foreach (var organism in organismList)
            {
                // New models keep the order of organismList.
                organismOC.Add(new OrganismModel(organism));
            }
        }

        /// <summary>
        /// Handles CurrentChanged for all three views. A move to no item, as when a list is cleared
        /// or its current row is removed, is ignored. Otherwise the previous model's IsSelected is
        /// cleared and the new model's organism is passed to SimEnv.
        /// </summary>
        private void OrganismsSelected(object sender, EventArgs e)
        {
            // The cast holds because every view wired to this handler is a ListCollectionView.
            if ((sender != null) && (((ListCollectionView)sender).CurrentItem != null))
            {
                if (_currentlySelectedOrganismModel != null)
                {
                    _currentlySelectedOrganismModel.IsSelected = false;
                }
                _currentlySelectedOrganismModel = (OrganismModel) ((ListCollectionView)sender).CurrentItem;
                _simEnv.SetSelectedOrganism(_currentlySelectedOrganismModel.organism);
            }
        }

        /// <summary>
        /// Each remove handler finds the model wrapping the organism by reference, removes it from
        /// its list, disposes it, then announces the view property. The dead and alive handlers
        /// follow the same pattern.
        /// </summary>
        private void InactiveRemove(IOrganism organism)
        {
            _uiDispatcher.Invoke(new Action(() =>
            {
                var om = _inactiveOrganismsOC.FirstOrDefault(x => x.organism == organism);
                _inactiveOrganismsOC.Remove(om);
                if (om != null) om.Dispose();
                RaisePropertyChanged("InactiveOrganisms");
            }));
        }

        /// <summary>
        /// Each add handler wraps the organism in a new model, appends it to the list on the UI
        /// thread, and announces the view.
        /// </summary>
        private void InactiveAdd(IOrganism organism)
        {
            _uiDispatcher.Invoke(new Action(() =>{
                _inactiveOrganismsOC.Add(new OrganismModel(organism));
                RaisePropertyChanged("InactiveOrganisms");
            }));
        }

        private void DeadRemove(IOrganism organism)
        {
            _uiDispatcher.Invoke(new Action(() =>
            {
                var om = _deadOrganismsOC.FirstOrDefault(x => x.organism == organism);
                _deadOrganismsOC.Remove(om);
                if (om != null) om.Dispose();
                RaisePropertyChanged("DeadOrganisms");
            }));
        }

        private void DeadAdd(IOrganism organism)
        {
            _uiDispatcher.Invoke(new Action(() => {
                _deadOrganismsOC.Add(new OrganismModel(organism));
                RaisePropertyChanged("DeadOrganisms");
            }));
        }


        /// <summary>
        /// Add and remove organisms from the organism collection when there are events.
        /// </summary>
        /// <param name="organism"></param>
        void AliveRemove(IOrganism organism)
        {
            _uiDispatcher.Invoke( new Action(() => {
                    var om = _aliveOrganismsOC.FirstOrDefault(x => x.organism == organism);
                    _aliveOrganismsOC.Remove(om);
                    if (om != null) om.Dispose();
                    RaisePropertyChanged("AliveOrganisms");
                }));
        }

        void AliveAdd(IOrganism organism)
        {
            _uiDispatcher.Invoke( new Action(() => {
                _aliveOrganismsOC.Add(new OrganismModel(organism));
                RaisePropertyChanged("AliveOrganisms");
            }));
        }

        #endregion
       
        #region timers

        /// <summary>
        /// Advances the alive view one row and wraps round. With three organisms and row 2 current,
        /// MoveCurrentToNext lands after the last row, so the view returns to row 0. Each move
        /// reaches SimEnv through OrganismsSelected.
        /// </summary>
        private void ScreensaverNextAlive(object sender, EventArgs e)
        {
            // The timer already ticks on this dispatcher's thread, so Invoke runs the move
            // directly.
            _uiDispatcher.Invoke(new Action(() =>
            {
                if (_aliveOrganismsLCV != null)
                {
                    _aliveOrganismsLCV.MoveCurrentToNext();
                    if (_aliveOrganismsLCV.IsCurrentAfterLast)
                    {
                        _aliveOrganismsLCV.MoveCurrentToFirst();
                    }
                }
            }));
        }

        #endregion

        /// <summary>
        /// Runs on each SimEnv display update. Counts come from the local lists rather than the
        /// host, while lag, heartbeat and state are copied from HostEnv.
        /// </summary>
        private void ScenarioUpdateDisplay()
        {
            if (_aliveOrganismsOC != null)
            {
                AliveCount = _aliveOrganismsOC.Count;
            }

            if (_deadOrganismsOC != null)
            {
                DeadCount = _deadOrganismsOC.Count;
            }

            if (_inactiveOrganismsOC != null)
            {
                InactiveCount = _inactiveOrganismsOC.Count;
            }

            LagTime = _simEnv.HostEnv.LagTime;
            // RunTime and SysTime have no setters, so their changes are announced here to make
            // bindings read fresh values.
            RaisePropertyChanged("RunTime");
            RaisePropertyChanged("SysTime");
            SystemHB = _simEnv.HostEnv.SystemHeartBeat;
            State = _simEnv.HostEnv.ProcessingState;

            // Announced on every update even when the views are unchanged, so bindings refresh the
            // lists.
            RaisePropertyChanged("AliveOrganisms");
            RaisePropertyChanged("DeadOrganisms");
            RaisePropertyChanged("InactiveOrganisms");
        }

        /// <summary>
        /// Same pattern as DataModel.RaisePropertyChanged, used by every setter and handler in this
        /// class.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (propertyName != null && handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
