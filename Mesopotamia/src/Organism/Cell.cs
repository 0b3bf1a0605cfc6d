namespace GALVENO.Organism
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading;
    using GALVENO.Interfaces;


    /// <summary>
    /// 	Base class for all objects that can be mutated.
    ///     This class acts as a default implementation
    ///     for non-physical objects used in the construction
    ///     of organisms / genes. 
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class Cell
    {
        protected static SimEnv SimEnv
        {
            get { return SimEnv.Instance; }
        }

        #region IMutable Members
        /// <summary>
        /// Mutates the current 
        /// <see cref="Cell"/>
        /// using the specified 
        /// <param name=mutationRate>Mutation rate is a scaling variable which helps determine scope of mutation process. The higher the rate the greater the variation in degree of random mutation.</param>
        /// <param name=childOrganism>in line with being a return variable - we are returning this cell as a member of this organism.</param>
        /// mutation rate.
        /// </summary>
        /// <returns>
        /// The mutated IMutable instance.
        /// </returns>
        public abstract ICell Mutate(double mutationRate, IOrganism childOrganism);

        /// <summary>
        /// Creates an <see cref="System.String"/>
        /// from a<see cref="Cell"/>
        /// with pretty format.
        /// </summary>
        /// <param name="value">
        /// Format string to apply to the output.
        /// </param>
        /// <returns>
        /// A string representing the instance.
        /// </returns>
        public abstract string ToString(string value);

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the unique identifier of the cell.
        /// </summary>
        [DataMember()]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the Heartbeat for when
        /// this cell was created within the MSRB.
        /// </summary>
        public uint HBTSAlive { get; set; }

        /// <summary>
        /// Gets or sets the Heartbeat for when
        /// this cell was removed from the MSRB.
        /// </summary>
        public uint HBTSDead { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Organism"/>
        /// that this cell belongs to.
        /// Note that <see cref="Cell"/> will work 
        /// either as the blueprint within a live 
        /// organism or as a instance of evolution.
        /// As such, most check methods need checking
        /// in this case.
        /// </summary>
        [DataMember()]
        public IOrganism Organism { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 
        /// this gene is active.
        /// </summary>
        public bool Active { get; set; }

        #endregion

        /// <summary>
        /// Adds this gene to the organism chromosome,
        /// neural system and if the organism is live,
        /// the organism.
        /// </summary>
        public virtual void AddCell()
        {
            // Heartbeat count
            this.HBTSAlive = this.Organism.HeartbeatCount;

            if (this is IPhysical)
            {
                if (this.Organism.HostingEnvironment.Simulation != null)
                {
                    this.Organism.HostingEnvironment.Simulation.RestrictionChecking(this.Organism.HostingEnvironment);
                }

                // Add this gene to hosting environemt and organism collection
                this.Organism.Organisms.hostEnvironment.RegisterPhysicalCell((ICell)this, ActionType.LinkCell);
                this.Organism.RegistrationChange();
                this.Organism.BornChange();
                // Set state active based on if the scheduling call succeeded
                Active = this.Organism.HostingEnvironment.HostingEnvironmentPhysical.Registered(this.Organism);
            }
            else
            {
                Active = true;
            }
        }

        /// <summary>
        /// Deletes the IGene from the chromosome,
        /// neural system and, if the organism is live,
        /// from the MSRB.
        /// </summary>
        public virtual void DelCell()
        {
            if (!this.Active)
            {
                this.Organism.Terminate("Attemping to delete a not yet active cell");
                return;
            }

            // Heartbeat count
            HBTSDead = this.Organism.HeartbeatCount;

            if (this is IPhysical)
            {
                if (SimEnv.Instance.UsingHW)
                {
                    if (SimEnv.HostEnv != null)
                    {
                        SimEnv.HostEnv.ProcessingState = "Organism has died, restarting scenario";
                    }
                    SimEnv.TriggerScenarioRestart("Organism has died, restarting scenario");
                    return;
                }
                else
                {
                    if (Monitor.TryEnter(Organism.Organisms, GALVENO.Globals.CriticalAcquireLockTimeout))
                    {
                        try
                        {
                            // This actions move the organism from the alive chromosome list of genes 
                            // to the list of genes awaiting addition to the DAL. It also notifies
                            // the hosting environment so that the gene can be tracked and propburly 
                            // disposed of within the MSRB.
                            this.Organism.Organisms.AliveRemove(Organism);
                            this.Organism.Organisms.DeadAdd(Organism);
                            this.Organism.Organisms.hostEnvironment.RegisterPhysicalCell((ICell)this, ActionType.UnlinkCell);
                            this.Organism.RegistrationChange();
                        }
                        finally
                        {
                            Monitor.Exit(Organism.Organisms);
                        }
                    }
                    else
                    {
                        throw new CellException("Unable to acquire lock on Organism.Organisms");
                    }
                }
            }

            Active = false;
        }

        public class CellException : Exception
        {
            public CellException(string message) : base(message) { }
        }
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="Cell"/>
        /// class for the specified organism and guid
        /// and adds it to the organism's cells.
        /// </summary>
        /// <param name="organism">the owning organism; must not be null</param>
        /// <param name="guid">the cell guid; must not be empty</param>
        public Cell(IOrganism organism, Guid guid)
        {
            Active = false;

            if (organism == null)
            {
                throw new ArgumentException("Organism");
            }
            if (guid == Guid.Empty)
            {
                throw new ArgumentException("guid");
            }

            Guid = guid;
            this.Organism = organism;

            // Add this cell as never added before to organism
            // chromosome genes.
            this.Organism.Cells.Add((ICell)this);

            Active = false;
        }

        #region Methods

        /// <summary>
        /// Creates a new instance of a 
        /// <see cref="Cell"/>
        /// using the specified 
        /// <param name=mutationRate>Mutation rate is a scaling variable which helps determine scope of mutation process. The higher the rate the greater the variation in degree of random mutation.</param> 
        /// and 
        /// <param name=childOrganism>in line with being a return variable - we are returning this cell as a member of this organism.</param>
        /// .
        /// </summary>
        /// <returns>
        /// an appropriately created gene (<see cref="Cell"/>).
        /// </returns>
        public static ICell CreateNewCell(double mutationRate, IOrganism childOrganism)
        {
            if (object.ReferenceEquals(childOrganism, null))
            {
                throw new ArgumentException("Organism");
            }

            var concreteClasses = Globals.GetConcreteClasses(typeof(ICell));

            Type type;

            // check organism for zygote to exclude use in zygotic organism
            bool hasZygote = !(childOrganism.Zygote() == null);
            do
            {
                type = (Type)concreteClasses[GALVENO.Organism.Mutation.CollectionSelect(concreteClasses)];

                if(type.IsClass && !type.IsAbstract)
                {
                    // exclude use of IPhysical classes in a Zynote - no neuralsystem call to scheduler
                    if ((typeof(IPhysical).IsAssignableFrom(type) && hasZygote))
                    {
                        continue;
                    }
                    // no neural system in a Primordial
                    if (typeof(INeuron).IsAssignableFrom(type) && childOrganism.NeuralSystem == null)
                    {
                        continue;
                    }
                    break;
                }
            }
            while (true); //until found of the actions of continue

            // Invoke the constructor on the cell and cast it as an interface
            ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(IOrganism), typeof(Guid) });
            ICell cell = ci.Invoke(new object[] { childOrganism, Guid.NewGuid() }) as ICell;

            if (!cell.GetType().Equals(typeof(Cell)))
            {
                // Remove it from organism cell collection as we need to mutate this - and the original has been created.
                childOrganism.Cells.Remove(cell);
                // Mutate all elements of the gene
                cell = cell.Mutate(mutationRate, childOrganism);
            }

            // Return gene
            return cell;
        }

        #region IBaseOperations Members

        /// <summary>
        /// value compare all members of cell
        /// </summary>
        public virtual bool EqualsValueTypes(ICell cell)
        {
            if (cell == null)
            {
                return false;
            }

            if (!this.GetType().Equals(cell.GetType()))
            {
                return false;
            }

            if (cell.Guid != this.Guid)
            {
                return false;
            }
            if (cell.HBTSAlive != this.HBTSAlive)
            {
                return false;
            }
            if (cell.HBTSDead != this.HBTSDead)
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion
    }
}
