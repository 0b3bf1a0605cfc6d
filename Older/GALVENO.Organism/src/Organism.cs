using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.Interfaces;
using System.Threading;

namespace GALVENO.Organism
{
  /// <summary>
  /// Organisms are complex machines - this class provides a home for all the attributes (properties)
  /// and operations (methods) that are common to all organisms.
  /// </summary>
  /// 
  [DataContract(IsReference = true)]
  public class Organism : IOrganism
  {
    #region Constructors
    /// <summary>
    /// Initialises a new instance of the <see cref="Organism"/> class.
    /// </summary>
    /// <param name="hostingEnvironment">HostingEnvironement, which contains the organism.</param>
    public Organism(IHostingEnvironment hostingEnvironment)
      :this(hostingEnvironment, Guid.Empty,0,0)
    {
    }

    /// <summary>
    /// Initialises a new instance of the <see cref="Organism"/> class.
    /// </summary>
    /// <param name="hostingEnvironment">HostingEnvironement, which contains the organism.</param>
    /// <param name="guid">Identifier of the organism.</param>
    /// <param name="initEnergy">Initial energy.</param>
    /// <param name="initCIET">Initial CIET.</param>
    public Organism(IHostingEnvironment hostingEnvironment, Guid guid, long initEnergy, long initCIET)
    {
      if (hostingEnvironment == null)
        throw new OrganismException("hostingEnvironment is null");
      if (hostingEnvironment.Organisms == null)
        throw new OrganismException("organims collection in hosting environment is null");

      HostingEnvironment = hostingEnvironment;
      Guid = guid;
      Organisms = hostingEnvironment.Organisms;
      this.Location = new Location();
      InitCIET = CIET = initCIET;
      _initEnergy = _energy = initEnergy;
    }
    #endregion

    #region HeartBeatVariable
    TimeSpan LOCATIONCACHETIME = new TimeSpan(0,0,0,0,100);
    #endregion
    SynchronizedCollection<IOrganism> _parentOrganisms = new SynchronizedCollection<IOrganism>();
    ICellCollection _cells = new CellCollection();
    IDNA _dna;
    INeuralSystem _neuralSystem;
    ActiveState _activeState;
    Guid _Guid;
    [DataMember(IsRequired = false)]long _energy;
    long _initEnergy;
    long _bmenergy;
    long _ciet;
    bool _born;
    IOrganismCollection _organisms;
    [DataMember(IsRequired = false)]ILocation _location = new Location(0F, 0F, 0F, 0F, 0F, 0F);
    uint _heartbeatCount  ;
    DateTime _cachedLocationDateTime;
    IHostingEnvironment _hostingEnvironment;

    /// <summary>
    /// Gets or sets the DNA.
    /// </summary>
    /// <value>The DNA.</value>
    [DataMember(IsRequired = false)]
    public IDNA DNA
    {
      get { return _dna; }
      set { _dna = value; }
    }
    /// <summary>
    /// Gets or sets the sucessful output neural system.
    /// </summary>
    /// <value>The sucessful output neural system.</value>
    [DataMember(IsRequired = false)]
    public INeuralSystem NeuralSystem
    {
      get { return _neuralSystem; }
      set { _neuralSystem = value; }
    }
    /// <summary>
    /// Gets or sets the parentOrganisms.
    /// </summary>
    /// <value>The parent organisms.</value>
    [DataMember(IsRequired = false)]
    public SynchronizedCollection<IOrganism> ParentOrganisms
    {
      get { return _parentOrganisms; }
      set { _parentOrganisms = value; }
    }
    /// <summary>
    /// Gets or sets the state of the active.
    /// </summary>
    /// <value>The state of the active.</value>
    public ActiveState ActiveState
    {
      get { return _activeState; }
      set { _activeState = value; }
    }
    /// <summary>
    /// Gets or sets the GUID.
    /// </summary>
    /// <value>The GUID.</value>
    [DataMember(IsRequired = false)]
    public System.Guid Guid
    {
      get { return _Guid; }
      set { _Guid = value; }

    }

    /// <summary>
    /// Energy (long)
    /// </summary>
    /// 

    public delegate void EnergyDelegate(long inputValue);
    public EnergyDelegate energyDelegate;
    public EnergyDelegate energyChangeDelegate;
    public long Energy
    {
        get
        {
            return _energy;
        }
        set
        { 
            if (energyDelegate != null)
            {
                energyDelegate(_energy);
            }
            if (energyChangeDelegate != null && _energy != value)
            {                
                energyChangeDelegate(value - _energy);
            }
            _energy = value;
            if (_energy <= 0)
            {
                if (System.Threading.Monitor.TryEnter(Organisms.Alive, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        if (this.Organisms.Alive.Contains(this))
                        {
                            Terminate("Organism Energy reserve is 0 and hence dead");

                        }
                    }
                    finally
                    {
                        Monitor.Exit(this.Organisms.Alive);
                    }
                }
                else
                {
                    throw new OrganismException("Unable to acquire lock on this.Organisms.Alive");
                }
            }
        }
    }
    /// <summary>
    /// InitEnergy
    /// </summary>
    [DataMember(IsRequired = false)]
    public long InitEnergy
    {
        get 
        { return _initEnergy;  }
        set 
        { _initEnergy = value; }
    }
    /// <summary>
    /// BMEnergy
    /// </summary>
    [DataMember(IsRequired = false)]
    public long BMEnergy
    {
        get
        { return _bmenergy; }
        set
        { _bmenergy = value; }
    }
    /// <summary>
    /// CIET
    /// </summary>
    [DataMember(IsRequired = false)]
    public long CIET
    {
        get
        { return _ciet; }
        set
        { _ciet = value; }
    }
    /// <summary>
    /// InitCIET
    /// </summary>
    [DataMember(IsRequired = false)]
    public long InitCIET
    {
        get;
        set;
    } 
    /// <summary>
    /// FitnessValue
    /// </summary>
    [DataMember(IsRequired = false)]
    public long FitnessValue
    {
        get;
        set;
    }

    public bool Born
    {
      get
      {
        if (_born)
          return true;

        if (Cells == null || Cells.FindPhysicalZygote() == null)
          return false;

        // Get for the physical present in the organism
        if (Cells.FindPhysicalZygote().Active == true)
        {
          _born = true;
        }
        // Check for virtual or logical cells
        else
        {
        if (Organisms.hostEnvironment != null && Organisms.hostEnvironment.HostingEnvironmentPhysical != null && Organisms.hostEnvironment.HostingEnvironmentPhysical.Registered(this))
          _born = true;
        }


        return _born;
      }
    }
    /// <summary>
    /// Gets or sets the organism collection container within which this organism resides.
    /// </summary>
    /// <value>The organisms.</value>
    [DataMember(IsRequired = false)]
    public IOrganismCollection Organisms
    {
      get { return _organisms; }
      set { _organisms = value; }
    }
    /// <summary>
    /// Gets the cells collection container that all the cells in this organism belong to.
    /// </summary>
    /// <value>The cells collection container that this cell belongs to.</value>
    [DataMember(IsRequired = false)]
    public ICellCollection Cells
    {
      get { return _cells; }
      set { _cells = value; }
    }
    /// <summary>
    /// Gets or sets the heartbeat count.
    /// </summary>
    /// <value>The heartbeat count.</value>
    public uint HeartbeatCount
    {
      get { return _heartbeatCount; }
      set
      {
        if (value == uint.MaxValue)
          throw new OrganismException("Heartbeat Maximum Error");
        _heartbeatCount = value;
      }
    } 
    /// <summary>
    /// Gets or sets the location.
    /// </summary>
    /// <value>The location.</value>
    public ILocation Location
    {
      //return location stored in this _location. To set a new destination in the HostingEnvironment, use the MoveTo method.
      get
      {
        if (HostingEnvironment.HostingEnvironmentPhysical.Registered(this))
        {
          //update cached location if 100ms has elapsed. HostingEnvironment location query is an expensive operation
          if (_cachedLocationDateTime.Add(LOCATIONCACHETIME) > DateTime.Now)
          {
            return _location;
          }

          //retrieve location from hosting environment
          ILocation l = HostingEnvironment.HostingEnvironmentPhysical.GetLocation(this);
          //if outside world, keep the last known location
          if (l.CompareAxis(new Location()))
            return _location;

          _cachedLocationDateTime = DateTime.Now;
          if (!_location.CompareAxis(l))
            LocationDirty = true;
          //created a new updated location to preserve radius commands
          _location = new Location(l.XAxis, l.YAxis, l.ZAxis, _location.XRadius, _location.YRadius, _location.ZRadius);
        }
        return _location;
      }
      set 
      {
        if (!_location.CompareAxis(value))
          LocationDirty = true;
        _location = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether [location dirty].
    /// Flag is set if there is a new destination for location so as to update
    /// the hostingenvironment. Set to true to force an update.
    /// </summary>
    /// <value><c>true</c> if [location dirty]; otherwise, <c>false</c>.</value>
    public bool LocationDirty { get; set; }

    /// <summary>
    /// Gets and Sets the Hosting Environment within which this organism is instantiated.
    /// </summary>
    /// <value></value>
    [DataMember(IsRequired = false)]
    public IHostingEnvironment HostingEnvironment
    {
      get { return _hostingEnvironment; }
      set { _hostingEnvironment = value; }
    } 
    #region Heartbeat
    public virtual void Heartbeat()
    {
      if (this.DNA == null)
        throw new OrganismException("DNA is Empty(null)");

      this.DNA.Grow();
      ICell zygote;
      if (Cells != null)
      {
          zygote = Cells.FindPhysicalZygote();
          if (zygote != null && zygote is IPhysical)
          {
              (zygote as IPhysical).InternalHeartbeat();
          }
      }
      lock (this)
      {
      this.HeartbeatCount = this.HeartbeatCount + 1;
      if (HostingEnvironment != null && HostingEnvironment.EnvironmentScenario.FitnessFunction != null)
                HostingEnvironment.FitnessFunction.Heartbeat(this);
      }
    }
    #endregion
    #region Terminate type methods
    /// <summary>
    /// Only moves the organism between active and dead but does not delete it.
    /// </summary>
    /// <param name="reason"></param>
    /// 
    public void Terminate(string reason)
    {
      this.CIET = -1;
      if (this.Organisms == null)
        throw new OrganismException("Organism does not belong to Organism collection");
      if (Monitor.TryEnter(this.Organisms.Alive, Globals.CriticalAcquireLockTimeout))
      {
          try
          {
          if (Monitor.TryEnter(this.Organisms.Dead, Globals.CriticalAcquireLockTimeout))
          {
            try
            {
              if (this.Organisms.Alive.Contains(this))
              {
                this.Organisms.Alive.Remove(this);
                this.Organisms.Dead.Add(this);
              }

              return;
            }
            finally
            {
              Monitor.Exit(this.Organisms.Dead);
            }

          }
          throw new OrganismException("Unable to acquire lock on Organisms.Dead");
        }
        finally
        {
          Monitor.Exit(this.Organisms.Alive);
        }
      }
      else
      {
        throw new OrganismException("Unable to acquire lock on Organisms.Alive");
      }
    }

    /// <summary>
    /// Terminates this instance and destroys physical element from hostingEnvironment.
    /// </summary>
    public void TerminateAndDestroy(string reason)
    {
      lock (this)
      {
        if (this.Born == true)
        {
          this.HostingEnvironment.HostingEnvironmentPhysical.RegisterCell(this.Cells.FindPhysicalZygote(), ActionType.DEACTIVATE);
        }
        this.CIET = -1;
        this.ActiveState = ActiveState.DESTROYED;
        if (this.Organisms == null)
          throw new OrganismException("Organism does not belong to Organism collection");


        if (Monitor.TryEnter(this.Organisms.Alive, Globals.CriticalAcquireLockTimeout))
        {
            try
            {
            if (this.Organisms.Alive.Contains(this))
            {
              if (Monitor.TryEnter(this.Organisms.Inactive, Globals.CriticalAcquireLockTimeout))
              {
                try
                {
                  if (this.Organisms.Alive.Contains(this))
                  {
                    this.Organisms.Alive.Remove(this);
                    this.Organisms.Inactive.Add(this);
                  }
                }
                finally
                {
                  Monitor.Exit(this.Organisms.Inactive);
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
            Monitor.Exit(this.Organisms.Alive);
          }

        }
        else
        {
          throw new OrganismException("Unable to acquire lock on Organisms.Alive");
        }

        if (Monitor.TryEnter(this.Organisms.Dead, Globals.CriticalAcquireLockTimeout))
        {
            try
            {
            if (this.Organisms.Dead.Contains(this))
            {
              if (Monitor.TryEnter(this.Organisms.Inactive, Globals.CriticalAcquireLockTimeout))
              {
                try
                {
                  if (this.Organisms.Dead.Contains(this))
                  {
                    this.Organisms.Dead.Remove(this);
                    this.Organisms.Inactive.Add(this);
                  }
                  return;
                }
                finally
                {
                  Monitor.Exit(this.Organisms.Inactive);
                }
              }
              else
              {
                throw new OrganismException("Unable to acquire lock on Organisms.Inactive");
              }
            }
            return;
          }
          finally
          {
            Monitor.Exit(this.Organisms.Dead);
          }
        }
        else
        {
          throw new OrganismException("Unable to acquire lock on Organisms.Dead");
        }
      }
}
    #endregion

    public override string ToString()
    {
      string zygote;

      if (Cells != null && Cells.FindPhysicalZygote() != null)
        zygote = Cells.FindPhysicalZygote().ToString();
      else
        zygote = "Error : finding zygote";

      string registered;
      if (HostingEnvironment != null && HostingEnvironment.HostingEnvironmentPhysical != null)
        registered = HostingEnvironment.HostingEnvironmentPhysical.Registered(this).ToString().Substring(0, 1);
      else
        registered = "Error : Unable to check for registered organism";
      return String.Format("{0} : E={1} : HB={2} : R={3} : B={4} ", zygote, this.Energy, this.HeartbeatCount, registered, this._born.ToString().Substring(0, 1));
    }

    #region IOrganism Members
    public bool EqualsValueTypes(IOrganism organism)
    {
        if (organism.ActiveState != this.ActiveState)
            return false;
        if (organism.CIET != this.CIET)
            return false;
        if (organism.InitCIET != this.InitCIET)
            return false;
        if (organism.HeartbeatCount != this.HeartbeatCount)
            return false;
        if (organism.BMEnergy != this.BMEnergy)
            return false;
        if (organism.Born != this.Born)
            return false;
        if (organism.Energy != this.Energy)
            return false;
        if (organism.InitEnergy != this.InitEnergy)
            return false;
        if (organism.FitnessValue != this.FitnessValue)
            return false;
        if (organism.HostingEnvironment.HostingEnvironmentPhysical == null)
        {
            bool mockThis = this.HostingEnvironment.HostingEnvironmentPhysical == null;
            organism.HostingEnvironment.HostingEnvironmentPhysical = new MockHostingEnvironmentPhysical();
            if (mockThis) this.HostingEnvironment.HostingEnvironmentPhysical = organism.HostingEnvironment.HostingEnvironmentPhysical;
            if (!organism.Location.Equals(this.Location))
            {
                organism.HostingEnvironment.HostingEnvironmentPhysical = null;
                if (mockThis) this.HostingEnvironment.HostingEnvironmentPhysical = null;
                return false;
            }
            organism.HostingEnvironment.HostingEnvironmentPhysical = null;
            if (mockThis) this.HostingEnvironment.HostingEnvironmentPhysical = null;
        }
        else if (this.HostingEnvironment.HostingEnvironmentPhysical == null)
        {
            this.HostingEnvironment.HostingEnvironmentPhysical = new MockHostingEnvironmentPhysical();
            if (!organism.Location.Equals(this.Location))
            {
                this.HostingEnvironment.HostingEnvironmentPhysical = null;
                return false;
            }
            this.HostingEnvironment.HostingEnvironmentPhysical = null;
        }
        else
        {
            if (!organism.Location.Equals(this.Location))
                return false;
        }
        if (organism.ParentOrganisms != null && this.ParentOrganisms != null && organism.ParentOrganisms.Count != this.ParentOrganisms.Count)
            return false;

        if (organism.Cells != null && this.Cells != null )
        {
            if (organism.Cells.Count != this.Cells.Count)
                return false;
            if (!this.Cells.EqualsValueTypes(organism.Cells))
                return false;
        }
        else if(organism.Cells != null || this.Cells != null)
            return false;

        if (this.ParentOrganisms != null && organism.ParentOrganisms != null)
        {
            if (this.ParentOrganisms.Count != organism.ParentOrganisms.Count)
                return false;
            foreach (IOrganism o in this.ParentOrganisms)
            {
                IOrganism match = null;
                foreach (IOrganism oo in organism.ParentOrganisms)
                {
                    if (oo.Guid == o.Guid)
                    {
                        match = o;
                        break;
                    }
                }
                if (match == null)
                    return false;
            }

        }
        else if (this.ParentOrganisms != null || organism.ParentOrganisms != null)
            return false;

        if (this.NeuralSystem != null && organism.NeuralSystem != null)
        {
            if (!this.NeuralSystem.GetType().Equals(organism.NeuralSystem.GetType()))
                return false;
        }
        else if (this.NeuralSystem != null || organism.NeuralSystem != null)
            return false;

        if (this.DNA == null ? organism.DNA != null : !this.DNA.EqualsValueTypes(organism.DNA))
            return false;

        return true;

    }
    #endregion
  }
}
