/*
 * Models one simulated organism: its energy, heartbeat count, location, cells, DNA and optional
 * neural system, and its membership in the shared Alive, Dead and Inactive collections. Each
 * Heartbeat raises the heartbeat event, grows the DNA, increments the count and moves energy by
 * one. The Energy setter terminates the organism once energy reaches zero or below, moving it from
 * Alive to Dead. Location is read from the physical hosting environment while the organism is
 * registered there, with a short cache. Events use lock-free add and remove, and value equality
 * compares state, cells, parents, neural system type and DNA.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using GALVENO.Interfaces;
using GALVENO.Misc;
using ActionType=GALVENO.Interfaces.ActionType;

namespace GALVENO.Organism
{
    #region Organism

    /// <summary>
    /// Serialization resolves extra types through GetKnownTypes, which delegates to the host's
    /// list.
    /// </summary>
    [KnownType("GetKnownTypes")]
    [DataContract(IsReference = true)]
    public class Organism : IOrganism
    {
        /// <summary>
        /// Passed to CompareAxis as the number of decimal places used whenever two locations are
        /// compared.
        /// </summary>
        private const int LOCATION_DECIMAL_PLACES_COMPARISON = 3;

        #region Fields

        #region Event Fields

        /// <summary>
        /// The field: target keeps these backing delegates out of serialization, so subscribers are
        /// not written with the organism.
        /// </summary>
        [field: NonSerialized]
        private SynapseIODelegate _energySetEvent;

        [field: NonSerialized]
        private SynapseIODelegate _energyChangeEvent;

        [field: NonSerialized]
        private Action _heartbeatChangeEvent;

        [field: NonSerialized]
        private Action _registrationChangeEvent;

        [field: NonSerialized]
        private Action _bornChangeEvent;

        #endregion
        #region Private

        private ActiveState _activeState;
        /// <summary>
        /// Physical locations are re-read at most once every 100 ms; in between, the getter returns
        /// _location.
        /// </summary>
        private readonly TimeSpan _locationcachetime = new TimeSpan(0, 0, 0, 0, 100);
        private DateTime _cachedLocationDateTime;

        /// <summary>
        /// Energy is serialized through this field, so deserialization restores it without running
        /// the setter's events or death check.
        /// </summary>
        [DataMember] // C# Private autoserializable
        private long _energy;
        /// <summary>
        /// _born and _heartbeatCount carry no DataMember, so a deserialized organism starts with
        /// false and 0.
        /// </summary>
        private bool _born;
        private uint _heartbeatCount;

        #endregion
        #region Protected

        // shallow serialize, nothing to restore, just grab whats there
        [DataMember] // C# Private autoserializable
        private ILocation _location = new Location(0f, 0f, 0f, 0f, 0f, 0f);
        
        private SynchronizedCollection<IOrganism> _parentOrganisms = new SynchronizedCollection<IOrganism>();

        private ICellCollection _cells = new CellCollection();

        #endregion
        #endregion
        #region properties

        private static SimEnv SimEnv
        {
            get { return SimEnv.Instance; }
        }

        [DataMember]
        public IDNA DNA { get; set; }

        [DataMember]
        public INeuralSystem NeuralSystem { get; set; }

        [DataMember]
        public SynchronizedCollection<IOrganism> ParentOrganisms
        {
            get { return _parentOrganisms; }
            set { _parentOrganisms = value; }
        }

        #region IOrganism Members

        public ActiveState ActiveState
        {
            get { return _activeState; }
            set { _activeState = value; }
        }

        public event Action<ILocation> LocationChangeEvent;

        /// <summary>
        /// Raises LocationChangeEvent with whatever location it is given; both the Location getter
        /// and setter call it.
        /// </summary>
        public void LocationChange(ILocation location)
        {
            if (LocationChangeEvent != null) LocationChangeEvent(location);
        }

        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Only a real change does anything. The change event gets the difference before the field
        /// is updated, the set event gets the new value afterwards, and then death is checked. For
        /// example, going from 10 to 7 raises change with -3 and set with 7.
        /// </summary>
        public long Energy
        {
            get { return _energy; }
            set
            {
                if (_energy != value)
                {
                    if (_energyChangeEvent != null) _energyChangeEvent(value - _energy);

                    _energy = value;
                    if (_energySetEvent != null) _energySetEvent(_energy);

                    CheckIfDead();
                }
            }
        }

        [DataMember]
        public long InitEnergy { get; set; }

        [DataMember]
        public long BMEnergy { get; set; }

        [DataMember]
        public long CIET { get; set; }

        [DataMember]
        public long InitCIET { get; set; }

        [DataMember]
        public long FitnessValue { get; set; }

        /// <summary>
        /// Once true, _born is never reset in this class. It becomes true when the physical zygote
        /// is active, or when the organism is registered in the physical environment of the
        /// Organisms collection's host. Without cells or a physical zygote it is false. BornChange
        /// is not raised here.
        /// </summary>
        public bool Born
        {
            get
            {
                if (_born) return true;

                if (Cells == null || Cells.FindPhysicalZygote() == null)
                    return false;

                if (Zygote().Active)
                {
                    _born = true;
                }
                else if (Organisms.hostEnvironment != null && Organisms.hostEnvironment.HostingEnvironmentPhysical != null &&
                         Organisms.hostEnvironment.HostingEnvironmentPhysical.Registered(this)) _born = true;

                return _born;
            }
        }

        [DataMember]
        public IOrganismCollection Organisms { get; set; }

        [DataMember]
        public ICellCollection Cells
        {
            get { return _cells; }
            set { _cells = value; }
        }

        public uint HeartbeatCount
        {
            get { return _heartbeatCount; }
            set
            {
                // uint.MaxValue is refused, so the ++ in Heartbeat throws an OrganismException
                // instead of wrapping to 0.
                if (value == uint.MaxValue)
                    throw new OrganismException("Heartbeat Maximum Error");
                _heartbeatCount = value;
            }
        }

        public ILocation Location
        {
            get
            {
                // Only registered organisms refresh from the physical environment; others return
                // the stored location. HostingEnvironment and its HostingEnvironmentPhysical must
                // be non-null here.
                if (HostingEnvironment.HostingEnvironmentPhysical.Registered(this))
                {
                    // For example, a read 50 ms after the last refresh returns the cached value,
                    // while a read 150 ms after it queries the environment again.
                    if (_cachedLocationDateTime.Add(_locationcachetime) > DateTime.Now)
                    {
                        return _location;
                    }

                    ILocation physicalLocation = HostingEnvironment.HostingEnvironmentPhysical.GetLocation(this);
                    // A physical location equal to a default Location is treated as not yet set.
                    // The cache time is not updated, so the next read queries again.
                    if (physicalLocation.CompareAxis(new Location(), LOCATION_DECIMAL_PLACES_COMPARISON))
                        // HostingEnvironment was uninitalized, keep cached location
                        return _location;
                    _cachedLocationDateTime = DateTime.Now;

                    if (!_location.CompareAxis(physicalLocation, LOCATION_DECIMAL_PLACES_COMPARISON))
                    {
                        // This class only ever sets LocationDirty to true, so once it is dirty
                        // every refresh raises LocationChange until a caller clears it.
                        LocationDirty = true;
                    }
                    
                    // Only the axes come from the physical environment; the radii of the stored
                    // location are kept.
                    _location = new Location(physicalLocation.XAxis, physicalLocation.YAxis, physicalLocation.ZAxis,
                        _location.XRadius, _location.YRadius, _location.ZRadius);

                    if (LocationDirty)
                        LocationChange(_location);
                }

                return _location;
            }
            set
            {
                if (!_location.CompareAxis(value, LOCATION_DECIMAL_PLACES_COMPARISON))
                {
                    LocationDirty = true;
                }

                // The setter raises LocationChange on every assignment, changed or not, and does
                // so before _location holds the new value.
                LocationChange(value);

                _location = value;
            }
        }

        public bool LocationDirty { get; set; }

        [DataMember]
        public IHostingEnvironment HostingEnvironment { get; set; }

        #endregion
        #endregion
        #region EventArgs

        /// <summary>
        /// Add and remove swap the delegate with Interlocked.CompareExchange and retry when another
        /// thread replaced it in between, so concurrent subscriptions are not lost and no lock is
        /// taken.
        /// </summary>
        public event SynapseIODelegate EnergySetEvent
        {
            add
            {
                SynapseIODelegate setEventOld;
                SynapseIODelegate setEventNew = _energySetEvent;
                do
                {
                    setEventOld = setEventNew;
                    SynapseIODelegate setEventTemp = (SynapseIODelegate) Delegate.Combine(setEventOld, value);
                    setEventNew = Interlocked.CompareExchange(ref _energySetEvent, setEventTemp, setEventOld);
                } while (setEventNew != setEventOld);
            }
            remove
            {
                SynapseIODelegate setEventOld;
                SynapseIODelegate setEventNew = _energySetEvent;
                do
                {
                    setEventOld = setEventNew;
                    SynapseIODelegate setEventTemp = (SynapseIODelegate) Delegate.Remove(setEventOld, value);
                    setEventNew = Interlocked.CompareExchange(ref _energySetEvent, setEventTemp, setEventOld);
                } while (setEventNew != setEventOld);
            }
        }

        /// <summary>
        /// Same pattern, but each attempt re-reads the field instead of reusing CompareExchange's
        /// return value; both forms retry until the swap succeeds.
        /// </summary>
        public event SynapseIODelegate EnergyChangeEvent
        {
            add
            {
                SynapseIODelegate changeEventOld;
                SynapseIODelegate changeEventNew;
                SynapseIODelegate changeEventTemp;
                do
                {
                    changeEventOld = _energyChangeEvent;
                    changeEventTemp = (SynapseIODelegate) Delegate.Combine(changeEventOld, value);
                    changeEventNew = Interlocked.CompareExchange(ref _energyChangeEvent, changeEventTemp, changeEventOld);
                } while (changeEventNew != changeEventOld);
            }
            remove
            {
                SynapseIODelegate changeEventOld;
                SynapseIODelegate changeEventNew;
                SynapseIODelegate changeEventTemp;
                do
                {
                    changeEventOld = _energyChangeEvent;
                    changeEventTemp = (SynapseIODelegate) Delegate.Remove(changeEventOld, value);
                    changeEventNew = Interlocked.CompareExchange(ref _energyChangeEvent, changeEventTemp, changeEventOld);
                } while (changeEventNew != changeEventOld);
            }
        }

        public event Action HeartbeatChangeEvent
        {
            add
            {
                Action changeEventOld;
                Action changeEventNew = _heartbeatChangeEvent;
                do
                {
                    changeEventOld = changeEventNew;
                    Action changeEventTemp = (Action) Delegate.Combine(changeEventOld, value);
                    changeEventNew = Interlocked.CompareExchange(ref _heartbeatChangeEvent, changeEventTemp, changeEventOld);
                } while (changeEventNew != changeEventOld);
            }
            remove
            {
                Action changeEventOld;
                Action changeEventNew = _heartbeatChangeEvent;
                do
                {
                    changeEventOld = changeEventNew;
                    Action changeEventTemp = (Action) Delegate.Remove(changeEventOld, value);
                    changeEventNew = Interlocked.CompareExchange(ref _heartbeatChangeEvent, changeEventTemp, changeEventOld);
                } while (changeEventNew != changeEventOld);
            }
        }

        public event Action RegistrationChangeEvent
        {
            add
            {
                Action setEventOld;
                Action setEventNew = _registrationChangeEvent;
                do
                {
                    setEventOld = setEventNew;
                    Action setEventTemp = (Action) Delegate.Combine(setEventOld, value);
                    setEventNew = Interlocked.CompareExchange(ref _registrationChangeEvent, setEventTemp, setEventOld);
                } while (setEventNew != setEventOld);
            }
            remove
            {
                Action setEventOld;
                Action setEventNew = _registrationChangeEvent;
                do
                {
                    setEventOld = setEventNew;
                    Action setEventTemp = (Action) Delegate.Remove(setEventOld, value);
                    setEventNew = Interlocked.CompareExchange(ref _registrationChangeEvent, setEventTemp, setEventOld);
                } while (setEventNew != setEventOld);
            }
        }

        public event Action BornChangeEvent
        {
            add
            {
                Action changeEventOld, changeEventNew = _bornChangeEvent;
                do
                {
                    changeEventOld = changeEventNew;
                    Action changeEventTemp = (Action) Delegate.Combine(changeEventOld, value);
                    changeEventNew = Interlocked.CompareExchange(ref _bornChangeEvent, changeEventTemp, changeEventOld);
                } while (changeEventNew != changeEventOld);
            }
            remove
            {
                Action changeEventOld, changeEventNew = _bornChangeEvent;
                do
                {
                    changeEventOld = changeEventNew;
                    Action changeEventTemp = (Action) Delegate.Remove(changeEventOld, value);
                    changeEventNew = Interlocked.CompareExchange(ref _bornChangeEvent, changeEventTemp, changeEventOld);
                } while (changeEventNew != changeEventOld);
            }
        }

        #endregion
        #region Actions

        private void CheckIfDead()
        {
            // At zero or below, the organism is terminated, but only if it is still in Alive.
            // Terminate re-enters the Alive monitor, which Monitor allows on the same thread.
            // Failing to get the lock within Globals.CriticalAcquireLockTimeout throws.
            if (_energy <= 0)
            {
                if (Monitor.TryEnter(Organisms.Alive, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        if (Organisms.Alive.Contains(this))
                        {
                            Terminate("Organism Energy reserve is 0 and hence dead");
                        }
                    }
                    finally
                    {
                        Monitor.Exit(Organisms.Alive);
                    }
                }
                else
                {
                    throw new OrganismException("Unable to acquire lock on this.Organisms.Alive");
                }
            }
        }

        public void RegistrationChange()
        {
            if (_registrationChangeEvent != null) _registrationChangeEvent();
        }

        /// <summary>
        /// RegistrationChange and BornChange only raise their events; nothing in this class calls
        /// them.
        /// </summary>
        public void BornChange()
        {
            if (_bornChangeEvent != null) _bornChangeEvent();
        }

        #region Grow Genes

        public void Heartbeat()
        {
            // The heartbeat event fires before DNA growth and before the count increments, so
            // handlers see the previous HeartbeatCount.
            RaiseHeartBeatChange();

            if (DNA == null) throw new OrganismException("DNA is Empty(null)");
            // DNA is required; a null DNA throws after the heartbeat event has already fired.
            DNA.Grow();

            // The count increment and energy update happen under a lock on the organism, the same
            // lock TerminateAndDestroy takes.
            lock (this)
            {
                HeartbeatCount++;
                NeuralHeartbeat();
            }
        }

        private void RaiseHeartBeatChange()
        {
            if (_heartbeatChangeEvent != null) _heartbeatChangeEvent();
        }

        #endregion
        #region neural

        private void NeuralHeartbeat()
        {
            // An organism with a neural system spends one energy per heartbeat; one without a
            // neural system gains one per heartbeat once Born. Both go through the Energy setter,
            // so energy 1 dropping to 0 moves the organism to Dead during this heartbeat, still
            // inside the lock.
            if (NeuralSystem != null)
            {
                Energy -= 1;
            }
            else
            {
                if (Born)
                {
                    Energy += 1; // organism energy from hosting environment
                }
            }
        }

        #endregion
        #region Termination

        public void Terminate(string reason)
        {
            // CIET is set to -1 before the collection check, so it changes even when the method
            // then throws.
            CIET = -1;
            if (Organisms == null) throw new OrganismException("Organism does not belong to Organism collection");
            // Locks are taken in the order Alive, then Dead. The state change to Dead and the move
            // between collections happen only while the organism is still in Alive, so a second
            // call does nothing.
            if (Monitor.TryEnter(Organisms.Alive, Globals.CriticalAcquireLockTimeout))
            {
                try
                {
                    if (Monitor.TryEnter(Organisms.Dead, Globals.CriticalAcquireLockTimeout))
                    {
                        try
                        {
                            if (Organisms.Alive.Contains(this))
                            {
                                ActiveState = ActiveState.Dead;
                                Organisms.AliveRemove(this);
                                Organisms.DeadAdd(this);
                            }
                        }
                        finally
                        {
                            Monitor.Exit(Organisms.Dead);
                        }
                    }
                    else
                    {
                        throw new OrganismException("Unable to acquire lock on Organisms.Dead");
                    }
                }
                finally
                {
                    Monitor.Exit(Organisms.Alive);
                }
            }
            else
            {
                throw new OrganismException("Unable to acquire lock on Organisms.Alive");
            }
        }

        public void TerminateAndDestroy(string reason)
        {
            lock (this)
            {
                // A born organism's zygote is first deregistered from the physical environment
                // with ActionType.Delete.
                if (Born)
                {
                    HostingEnvironment.RegisterPhysicalCell(Zygote(), ActionType.Delete);
                }
                CIET = -1;
                // PendingDeletion is set before any collection moves and stays even if the
                // organism is in none of them.
                ActiveState = ActiveState.PendingDeletion;
                if (Organisms == null)
                    throw new OrganismException("Organism does not belong to Organism collection");

                // The organism is moved to Inactive from Alive and then from Dead. Each time the
                // source collection is locked before Inactive, and membership is checked again
                // once both locks are held.
                if (Monitor.TryEnter(Organisms.Alive, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        if (Organisms.Alive.Contains(this))
                        {
                            if (Monitor.TryEnter(Organisms.Inactive, Globals.CriticalAcquireLockTimeout))
                            {
                                try
                                {
                                    if (Organisms.Alive.Contains(this))
                                    {
                                        Organisms.AliveRemove(this);
                                        Organisms.InactiveAdd(this);
                                    }
                                }
                                finally
                                {
                                    Monitor.Exit(Organisms.Inactive);
                                }
                            }
                            else
                            {
                                throw new OrganismException("unable to acquire lock on Organisms.Inactive");
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(Organisms.Alive);
                    }
                }
                else
                {
                    throw new OrganismException("Unable to acquire lock on Organisms.Alive");
                }

                // Dead is handled after Alive, so an organism that Terminate already moved to Dead
                // also ends up in Inactive.
                if (Monitor.TryEnter(Organisms.Dead, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        if (Organisms.Dead.Contains(this))
                        {
                            if (Monitor.TryEnter(Organisms.Inactive, Globals.CriticalAcquireLockTimeout))
                            {
                                try
                                {
                                    if (Organisms.Dead.Contains(this))
                                    {
                                        Organisms.DeadRemove(this);
                                        Organisms.InactiveAdd(this);
                                    }
                                }
                                finally
                                {
                                    Monitor.Exit(Organisms.Inactive);
                                }
                            }
                            else
                            {
                                throw new OrganismException("Unable to acquire lock on Organisms.Inactive");
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(Organisms.Dead);
                    }
                }
                else
                {
                    throw new OrganismException("Unable to acquire lock on Organisms.Dead");
                }
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Defaults to Guid.Empty with zero energy and zero CIET.
        /// </summary>
        public Organism(IHostingEnvironment hostingEnvironment)
            : this(hostingEnvironment, Guid.Empty, 0, 0) {}

        public Organism(IHostingEnvironment hostingEnvironment, Guid guid, long initEnergy, long initCIET)
        {
            if (hostingEnvironment == null) throw new OrganismException("hostingEnvironment is null");

            if (hostingEnvironment.Organisms == null)
                throw new OrganismException("organims collection in hosting environment is null");

            HostingEnvironment = hostingEnvironment;
            Guid = guid;
            Organisms = hostingEnvironment.Organisms;
            // Assigning Location runs its setter, which raises LocationChange before anyone can
            // have subscribed.
            Location = new Location();

            InitCIET = CIET = initCIET;
            // Energy goes through its setter. A value of 0 is no change and raises nothing. A
            // negative value runs the death check, which only terminates organisms already in
            // Alive.
            InitEnergy = Energy = initEnergy;
        }

        #endregion
        #region ToString

        public override string ToString()
        {
            string zygote;
            if (Cells != null && Cells.FindPhysicalZygote() != null)
            {
                zygote = Zygote().ToString();
            }
            else
            {
                zygote = "Error : finding zygote";
            }

            string registered;
            if (HostingEnvironment != null && HostingEnvironment.HostingEnvironmentPhysical != null)
            {
                // bool.ToString gives "True" or "False", so taking the first letter yields T or F,
                // for example "... : E=5 : HB=12 : R=T : B=F ".
                registered = (HostingEnvironment.HostingEnvironmentPhysical.Registered(this)).ToString().Substring(0, 1);
            }
            else
            {
                // Without a hosting environment, R shows this error text instead of a letter.
                registered = "Error : Unable to check for registered organism";
            }

            // Reads _born directly, so ToString does not compute or latch the Born state.
            string hatched = _born.ToString().Substring(0, 1);

            return string.Format("{0} : E={1} : HB={2} : R={3} : B={4} ",
                zygote,
                Energy,
                HeartbeatCount,
                registered,
                hatched);
        }

        #endregion

        #endregion
        #region Dispose

        public void Dispose()
        {
            // Clearing the backing delegates drops all subscribers; the neural system is disposed
            // as well when present.
            _energySetEvent = null;
            _energyChangeEvent = null;
            _heartbeatChangeEvent = null;
            _registrationChangeEvent = null;
            _bornChangeEvent = null;

            if (NeuralSystem != null)
            {
                NeuralSystem.Dispose();
            }
        }

        #endregion
        #region equall values(not object hash)

        public bool EqualsValueTypes(IOrganism organism)
        {
            // Scalar state is compared first, including Born, whose getter may latch _born on
            // either organism.
            if (organism.ActiveState != ActiveState) return false;

            if (organism.CIET != CIET) return false;
            if (organism.InitCIET != InitCIET) return false;
            if (organism.HeartbeatCount != HeartbeatCount) return false;
            if (organism.BMEnergy != BMEnergy) return false;
            if (organism.Born != Born) return false;
            if (organism.Energy != Energy) return false;
            if (organism.InitEnergy != InitEnergy) return false;
            if (organism.FitnessValue != FitnessValue) return false;


            // Location reads dereference HostingEnvironmentPhysical, so a
            // MockHostingEnvironmentPhysical is installed on each side that lacks one for the
            // comparison and reset to null on both return paths.
            if (organism.HostingEnvironment.HostingEnvironmentPhysical == null)
            {
                bool mockThis = HostingEnvironment.HostingEnvironmentPhysical == null;
                // mockThis records whether this side also lacked an environment; if so, both sides
                // share the same mock, and only mocks installed here are removed.
                organism.HostingEnvironment.HostingEnvironmentPhysical = new MockHostingEnvironmentPhysical();
                if (mockThis) HostingEnvironment.HostingEnvironmentPhysical = organism.HostingEnvironment.HostingEnvironmentPhysical;
                if (!organism.Location.Equals(Location))
                {
                    organism.HostingEnvironment.HostingEnvironmentPhysical = null;
                    if (mockThis) HostingEnvironment.HostingEnvironmentPhysical = null;
                    return false;
                }
                organism.HostingEnvironment.HostingEnvironmentPhysical = null;
                if (mockThis) HostingEnvironment.HostingEnvironmentPhysical = null;
            }
            else if (HostingEnvironment.HostingEnvironmentPhysical == null)
            {
                // Same as above, for the case where only this side lacks a physical environment.
                HostingEnvironment.HostingEnvironmentPhysical = new MockHostingEnvironmentPhysical();
                if (!organism.Location.Equals(Location))
                {
                    HostingEnvironment.HostingEnvironmentPhysical = null;
                    return false;
                }
                HostingEnvironment.HostingEnvironmentPhysical = null;
            }
            else if (!organism.Location.Equals(Location)) return false;
            
            if (organism.ParentOrganisms != null && ParentOrganisms != null && organism.ParentOrganisms.Count != ParentOrganisms.Count) return false;

            // Cells must be null on both sides, or non-null on both with equal counts and equal
            // values.
            if (organism.Cells != null && Cells != null)
            {
                if (organism.Cells.Count != Cells.Count)
                    return false;
                if (!Cells.EqualsValueTypes(organism.Cells))
                    return false;
            }
            else if (organism.Cells != null || Cells != null)
                return false;

            if (ParentOrganisms != null && organism.ParentOrganisms != null)
            {
                if (ParentOrganisms.Count != organism.ParentOrganisms.Count) return false;
                // Parents are matched by Guid only: each parent here needs some parent with the
                // same Guid in the other list.
                foreach (IOrganism parentOrganism in ParentOrganisms)
                {
                    IOrganism foundParent = null;
                    foreach (IOrganism otherParent in organism.ParentOrganisms)
                    {
                        if (otherParent.Guid == parentOrganism.Guid)
                        {
                            foundParent = parentOrganism;
                            break;
                        }
                    }
                    if (foundParent == null) return false;
                }
            }
            else if (ParentOrganisms != null || organism.ParentOrganisms != null)
                return false;

            if (NeuralSystem != null && organism.NeuralSystem != null)
            {
                // Neural systems are compared by runtime type only, not by content.
                if (!NeuralSystem.GetType().Equals(organism.NeuralSystem.GetType())) return false;
            }
            else if (NeuralSystem != null || organism.NeuralSystem != null)
                return false;
            // Two null DNA values are equal; a null DNA here against a non-null one is not.
            if (DNA == null ? organism.DNA != null : !DNA.EqualsValueTypes(organism.DNA)) return false;
            return true;
        }

        #endregion
        #region knownTypes

        /// <summary>
        /// Called by name through the KnownType attribute on this class.
        /// </summary>
        public static Type[] GetKnownTypes()
        {
            return Mesopotamia.MSRBHost.GetKnownTypes();
        }

        #endregion
        #region GetIOManifest

        #region organism::zygote

        public ICell Zygote()
        {
            // Returns null when there are no cells; otherwise returns whatever FindPhysicalZygote
            // finds.
            if (Cells == null) return null;
            return Cells.FindPhysicalZygote();
        }

        #endregion

        public ReadOnlyCollection<SynapseIO> GetIOManifest()
        {
            // GetIOManifest and both GetSynapseIO overloads return null unless the zygote is an
            // IPhysical, which also covers a missing zygote.
            IPhysical iphysical = Zygote() as IPhysical;
            if (iphysical != null) return iphysical.IOManifest;

            return null;
        }

        public SynapseIO GetSynapseIO(string bindingName)
        {
            IPhysical iphysical = Zygote() as IPhysical;
            if (iphysical != null) return iphysical.GetSynapseIO(bindingName);

            return null;
        }

        public SynapseIO GetSynapseIO(Guid guid)
        {
            IPhysical iphysical = Zygote() as IPhysical;
            if (iphysical != null) return iphysical.GetSynapseIO(guid);

            return null;
        }

        #endregion
    }

    #endregion
}
