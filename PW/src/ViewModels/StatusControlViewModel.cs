/*
 * Feeds a status panel with three lists of organisms (alive, dead, inactive) and periodic status
 * figures from the simulation environment singleton. Each list is an ObservableCollection of
 * OrganismStatusModel wrapped by a ListCollectionView; the views' current items and the
 * environment's selected organism are kept in step both ways. Main-loop start rebuilds the lists
 * and, in simulation mode only, subscribes to the host's add and remove events; main-loop end
 * unsubscribes. A thread-pool timer raises the time, count and state properties every 500 ms.
 * Every change to the collections is sent through UIDispatcher, so the constructor must run on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Threading;
using GALVENO.PW.Models;
using GALVENO.Organism;
using System.Windows.Threading;

namespace GALVENO.PW.ViewModels
{
	public class StatusControlViewModel : Misc.DataModel, IDisposable
	{
		#region Fields

		readonly SimEnv                                     _simEnv                         = SimEnv.Instance;
		/// <summary>
		/// 500 ms, used both as the first delay and as the period of the update timer.
		/// </summary>
		readonly TimeSpan                                   _refreshRate                    = new TimeSpan(0, 0, 0, 0, 500);
		PropertyChangedEventArgs                            _lagTimePropertyChanged         = new PropertyChangedEventArgs("LagTime");
		PropertyChangedEventArgs                            _runTimePropertyChanged         = new PropertyChangedEventArgs("RunTime");
		PropertyChangedEventArgs                            _sysTimePropertyChanged         = new PropertyChangedEventArgs("SysTime");
		PropertyChangedEventArgs                            _systemHBPropertyChanged        = new PropertyChangedEventArgs("SystemHB");
		PropertyChangedEventArgs                            _statePropertyChanged           = new PropertyChangedEventArgs("State");
		/// <summary>
		/// Thirty seconds between screensaver steps.
		/// </summary>
		readonly TimeSpan                                   _screenSaverIteratorTime        = new TimeSpan(0, 0, 30);
		readonly ObservableCollection<OrganismStatusModel>  _aliveOrganismsOC;
		readonly ObservableCollection<OrganismStatusModel>  _deadOrganismsOC;
		readonly ObservableCollection<OrganismStatusModel>  _inactiveOrganismsOC;
		readonly ICollectionView                            _aliveOrganismsLCV;
		readonly ICollectionView                            _deadOrganismsLCV;
		readonly ICollectionView                            _inactiveOrganismsLCV;
		/// <summary>
		/// Tracks the one model most recently selected, so that its IsSelected flag can be cleared
		/// when the selection moves.
		/// </summary>
		OrganismStatusModel									_currentlySelectedOrganismStatusModel;
		readonly Timer                                      _updateTimer;
		int                                                 _deadCount;
		int                                                 _inactiveCount;
		int                                                 _aliveCount;
		TimeSpan                                            _lagTime;
		DateTime                                            _emptyDateTime;
		uint                                                _systemHB;
		string                                              _state;
		bool                                                _simMode = true;
		/// <summary>
		/// Kept as a field so that the same delegate is reused for every dispatched selection.
		/// </summary>
		readonly Action									    SetCurrentItemAction;
		DispatcherTimer                                     _spinningScreenSaverIterator;

		#endregion

		#region Properties

		public ICollectionView AliveOrganisms { get { return _aliveOrganismsLCV; } }
		public ICollectionView DeadOrganisms { get { return _deadOrganismsLCV; } }
		public ICollectionView InactiveOrganisms { get { return _inactiveOrganismsLCV; } }

		#region Counts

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

		#endregion

		#region Times

		public TimeSpan LagTime
		{
			get { return _lagTime; }
			set
			{
				if (_lagTime != value)
				{
					_lagTime = value;
					RaisePropertyChanged(_lagTimePropertyChanged);
				}
			}
		}
		/// <summary>
		/// Computed on each read. It is zero when there is no host environment or when its
		/// StartTime is still the default DateTime; otherwise it is the time elapsed since that
		/// start.
		/// </summary>
		public TimeSpan RunTime
		{
			get
			{
				return (_simEnv.HostEnv == null || _emptyDateTime.Equals(_simEnv.HostEnv.StartTime))
					 ? new TimeSpan()
					 : DateTime.Now.Subtract(_simEnv.HostEnv.StartTime);
			}
		}
		/// <summary>
		/// Computed on each read from the environment's own start time, so it keeps counting even
		/// when no host environment exists.
		/// </summary>
		public TimeSpan SysTime
		{
			get
			{
				return DateTime.Now.Subtract(_simEnv.StartTime);
			}
		}

		#endregion

		public uint SystemHB
		{
			get { return _systemHB; }
			set
			{
				if (_systemHB != value)
				{
					_systemHB = value;
					RaisePropertyChanged(_systemHBPropertyChanged);
				}

			}
		}

		public string State
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					RaisePropertyChanged(_statePropertyChanged);
				}
			}
		}

		/// <summary>
		/// HWMode is also notified because its binding depends on this value. Turning simulation
		/// off ends the scenario and, on the UI thread, disposes and empties all three lists.
		/// </summary>
		public Boolean SimMode 
		{
			get { return _simMode; }
			set
			{
				//Check to see if we are already in a good mode, if so get out.
				if (_simMode == value) return;
				//Enter the new mode
				_simMode = value;
				//Tell the specific element about it's value change.
				RaisePropertyChanged("SimMode");
				RaisePropertyChanged("HWMode");
				if (value == false)
				{
					// When UsingHW is set, ScenarioEnd assigns SimMode = false again; the equality
					// check at the top returns at once, so this does not recurse.
					ScenarioEnd();
					UIDispatcher.BeginInvoke(new Action(() =>
					{
						ClearOrganisms(_aliveOrganismsOC);
						ClearOrganisms(_deadOrganismsOC);
						ClearOrganisms(_inactiveOrganismsOC);
					}));
				}
			}
		}

		#endregion

		public StatusControlViewModel()
		{
			// Captures the constructing thread's dispatcher; every later BeginInvoke and Invoke in
			// this class targets that thread.
			UIDispatcher				= Dispatcher.CurrentDispatcher;
			_simEnv.OnSetSelectedOrganismEvent += SetSelectedItem;
			_simEnv.OnMainLoopStartEvent += ScenarioStart;
			_simEnv.OnMainLoopEndEvent += ScenarioEnd;

			_aliveOrganismsOC			= new ObservableCollection<OrganismStatusModel>();
			_deadOrganismsOC			= new ObservableCollection<OrganismStatusModel>();
			_inactiveOrganismsOC		= new ObservableCollection<OrganismStatusModel>();

			_aliveOrganismsLCV			= new ListCollectionView(_aliveOrganismsOC);
			_deadOrganismsLCV			= new ListCollectionView(_deadOrganismsOC);
			_inactiveOrganismsLCV		= new ListCollectionView(_inactiveOrganismsOC);

			// The three views share one handler, so picking an item in any list updates the
			// environment's selection.
			_aliveOrganismsLCV.CurrentChanged += OrganismsSelected;
			_deadOrganismsLCV.CurrentChanged += OrganismsSelected;
			_inactiveOrganismsLCV.CurrentChanged += OrganismsSelected;

			// Only a screensaver launch cycles the selection automatically.
			if (Globals.LaunchedFrom == LaunchType.ScreenSaver)
			{
				_spinningScreenSaverIterator = new DispatcherTimer {Interval = _screenSaverIteratorTime};
				_spinningScreenSaverIterator.Tick += ScreensaverNextAlive;
				_spinningScreenSaverIterator.Start();
			}
			// Callbacks run on a thread-pool thread, starting one refresh period after
			// construction.
			_updateTimer				= new Timer(o => ScenarioUpdateDisplay(), null, _refreshRate, _refreshRate);

			_emptyDateTime				= new DateTime();
			SetCurrentItemAction 		= SetCurrentItemHandler;
		}

		/// <summary>
		/// Does nothing when the organism is already the selected one. Otherwise it searches the
		/// alive list, then dead, then inactive, and takes the first match, or null when the
		/// organism is in none of them. It then moves the matching view's current item on the UI
		/// thread.
		/// </summary>
		void SetSelectedItem(IOrganism organism)
		{
			if (_currentlySelectedOrganismStatusModel != null && organism == _currentlySelectedOrganismStatusModel.organism)
			{
            	return;
			}
			if (_currentlySelectedOrganismStatusModel != null)
			{
				_currentlySelectedOrganismStatusModel.IsSelected = false;
			}
			_currentlySelectedOrganismStatusModel = _aliveOrganismsOC.Where(x => x.organism == organism).FirstOrDefault() ??
				_deadOrganismsOC.Where(x => x.organism == organism).FirstOrDefault();
			if (_currentlySelectedOrganismStatusModel == null)
			{
				_currentlySelectedOrganismStatusModel = _inactiveOrganismsOC.Where(x => x.organism == organism).FirstOrDefault();
			}
			UIDispatcher.BeginInvoke(SetCurrentItemAction);
		}
		/// <summary>
		/// Moves only the view that contains the model; a null model matches no view, so nothing
		/// changes.
		/// </summary>
		void SetCurrentItemHandler()
		{
		    if (_aliveOrganismsLCV.Contains(_currentlySelectedOrganismStatusModel))
		    {
		        _aliveOrganismsLCV.MoveCurrentTo(_currentlySelectedOrganismStatusModel);
		    }
		    else if (_deadOrganismsLCV.Contains(_currentlySelectedOrganismStatusModel))
		    {
		        _deadOrganismsLCV.MoveCurrentTo(_currentlySelectedOrganismStatusModel);
		    }
		    else if (_inactiveOrganismsLCV.Contains(_currentlySelectedOrganismStatusModel))
		    {
		        _inactiveOrganismsLCV.MoveCurrentTo(_currentlySelectedOrganismStatusModel);
            }
        }

		/// <summary>
		/// In hardware mode it only switches SimMode off; no organism handlers were attached in
		/// that mode. Without a host environment there is nothing to detach.
		/// </summary>
		void ScenarioEnd()
		{
			if (_simEnv.UsingHW)
			{
				SimMode = false;
				return;
			}
			if (_simEnv.HostEnv == null)
			{
				return;
			}
			_simEnv.HostEnv.Organisms.OnAliveAddEvent      -= AliveAdd;
			_simEnv.HostEnv.Organisms.OnAliveRemoveEvent   -= AliveRemove;
			_simEnv.HostEnv.Organisms.OnDeadAddEvent       -= DeadAdd;
			_simEnv.HostEnv.Organisms.OnDeadRemoveEvent    -= DeadRemove;
			_simEnv.HostEnv.Organisms.OnInactiveAddEvent   -= InactiveAdd;
			_simEnv.HostEnv.Organisms.OnInactiveRemoveEvent-= InactiveRemove;
		}

		/// <summary>
		/// Invoke blocks until the three lists are rebuilt on the UI thread, so they are filled
		/// before the add and remove handlers are attached. A non-empty alive list selects its
		/// first organism.
		/// </summary>
		void ScenarioStart()
		{
			UIDispatcher.Invoke(new Action(() =>
				{
					ClearAndAddOrganismModelsToCollection(_simEnv.HostEnv.Organisms.Alive, _aliveOrganismsOC);
					ClearAndAddOrganismModelsToCollection(_simEnv.HostEnv.Organisms.Dead, _deadOrganismsOC);
					ClearAndAddOrganismModelsToCollection(_simEnv.HostEnv.Organisms.Inactive, _inactiveOrganismsOC);
					if (_aliveOrganismsOC.Count > 0)
					{
						_simEnv.SetSelectedOrganism(_aliveOrganismsOC[0].organism);
					}
				}));

			// In hardware mode the lists are filled but never kept up to date, because no handlers
			// are attached.
			if (_simEnv.UsingHW)
			{
				SimMode = false;
				return;
			}
			_simEnv.HostEnv.Organisms.OnAliveAddEvent      += AliveAdd;
			_simEnv.HostEnv.Organisms.OnAliveRemoveEvent   += AliveRemove;
			_simEnv.HostEnv.Organisms.OnDeadAddEvent	     += DeadAdd;
			_simEnv.HostEnv.Organisms.OnDeadRemoveEvent    += DeadRemove;
			_simEnv.HostEnv.Organisms.OnInactiveAddEvent   += InactiveAdd;
			_simEnv.HostEnv.Organisms.OnInactiveRemoveEvent+= InactiveRemove;
		}

		/// <summary>
		/// Clears the collection first, so calling it again does not duplicate entries.
		/// </summary>
		static void ClearAndAddOrganismModelsToCollection(IEnumerable<IOrganism> organismList, ObservableCollection<OrganismStatusModel> organismOC)
		{
			ClearOrganisms(organismOC);
			foreach (IOrganism organism in organismList)
			{
				organismOC.Add(new OrganismStatusModel(organism));
			}
		}

		/// <summary>
		/// Each model is disposed before Clear, because clearing the collection only removes the
		/// references.
		/// </summary>
		static void ClearOrganisms(ObservableCollection<OrganismStatusModel> organismOC)
		{
			foreach (OrganismStatusModel organismStatusModel in organismOC)
			{
				organismStatusModel.Dispose();
			}
			organismOC.Clear();
		}

		/// <summary>
		/// Ignores notifications without a current item, such as those raised when a list becomes
		/// empty. The previous model is deselected before the new one is recorded and pushed to the
		/// environment.
		/// </summary>
		void OrganismsSelected(object sender, EventArgs e)
		{
			if (sender != null && ((ListCollectionView)sender).CurrentItem != null)
			{
				if (_currentlySelectedOrganismStatusModel != null)
				{
					_currentlySelectedOrganismStatusModel.IsSelected = false;
				}
				_currentlySelectedOrganismStatusModel = (OrganismStatusModel)((ListCollectionView)sender).CurrentItem;
				_simEnv.SetSelectedOrganism(_currentlySelectedOrganismStatusModel.organism);
			}
		}

		/// <summary>
		/// The remove handlers look the model up by organism. When nothing matches, Remove(null)
		/// finds nothing and returns false, and the null check skips Dispose.
		/// </summary>
		void InactiveRemove(IOrganism organism)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
			{
				OrganismStatusModel organismStatusModel = _inactiveOrganismsOC.Where(x => x.organism == organism).FirstOrDefault();
				_inactiveOrganismsOC.Remove(organismStatusModel);
				if (organismStatusModel != null) organismStatusModel.Dispose();
				RaisePropertyChanged("InactiveOrganisms");
			}));
		}
		/// <summary>
		/// The add handlers wrap each new organism in a fresh model; they do not check for one
		/// already in the list.
		/// </summary>
		void InactiveAdd(IOrganism organism)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
				{
					_inactiveOrganismsOC.Add(new OrganismStatusModel(organism));
					RaisePropertyChanged("InactiveOrganisms");
				}));
		}

		void DeadRemove(IOrganism organism)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
			{
				OrganismStatusModel organismStatusModel = _deadOrganismsOC.Where(x => x.organism == organism).FirstOrDefault();
				_deadOrganismsOC.Remove(organismStatusModel);
				if (organismStatusModel != null) organismStatusModel.Dispose();
				RaisePropertyChanged("DeadOrganisms");
			}));
		}
		void DeadAdd(IOrganism organism)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
				{
					_deadOrganismsOC.Add(new OrganismStatusModel(organism));
					RaisePropertyChanged("DeadOrganisms");
				}));
		}

		void AliveRemove(IOrganism organism)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
			{
				OrganismStatusModel organismStatusModel = _aliveOrganismsOC.Where(x => x.organism == organism).FirstOrDefault();
				_aliveOrganismsOC.Remove(organismStatusModel);
				if (organismStatusModel != null) organismStatusModel.Dispose();
				RaisePropertyChanged("AliveOrganisms");
			}));
		}
		void AliveAdd(IOrganism organism)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
				{
					_aliveOrganismsOC.Add(new OrganismStatusModel(organism));
					RaisePropertyChanged("AliveOrganisms");
				}));
		}

		/// <summary>
		/// Steps to the next alive organism and wraps around. For example, with three alive and the
		/// current one at index 2, MoveCurrentToNext goes past the end, so it jumps back to index
		/// 0.
		/// </summary>
		void ScreensaverNextAlive(object sender, EventArgs e)
		{
			UIDispatcher.BeginInvoke(new Action(() =>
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

		/// <summary>
		/// Runs on the timer thread. SysTime is raised on every tick, but RunTime, the counts, lag,
		/// heartbeat and state are refreshed only while a host environment exists. The count
		/// setters raise PropertyChanged only when a count actually changes.
		/// </summary>
		void ScenarioUpdateDisplay()
		{

			RaisePropertyChanged(_sysTimePropertyChanged);

			if (_simEnv.HostEnv == null)
			{
                return;
			}
			RaisePropertyChanged(_runTimePropertyChanged);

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
			SystemHB = _simEnv.HostEnv.SystemHeartBeat;
			State = _simEnv.HostEnv.ProcessingState;
		}
		
		#region IDisposable Members

		/// <summary>
		/// Detaches the organism handlers through ScenarioEnd, then the environment handlers, then
		/// stops both timers, so no callbacks reach this model after disposal.
		/// </summary>
		public void Dispose()
		{
			ScenarioEnd();
			_simEnv.OnSetSelectedOrganismEvent -= SetSelectedItem;
			_simEnv.OnMainLoopStartEvent -= ScenarioStart;
			_simEnv.OnMainLoopEndEvent -= ScenarioEnd;
			if (_updateTimer != null)
			{
				_updateTimer.Dispose();
			}
			if (_spinningScreenSaverIterator != null)
			{
				_spinningScreenSaverIterator.Stop();
			}
		}

		#endregion
	}
}
