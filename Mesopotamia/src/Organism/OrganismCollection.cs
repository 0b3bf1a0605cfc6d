using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;

using GALVENO.Interfaces;
using GALVENO.Utils;

namespace GALVENO.Organism
{
    /// <summary>
    /// Provides a simple interface for handling an organism collection.  The intent is that a derived class may override the 
    /// event calls to do further processing, like updating a display control, weakly bound.  The default implementation assumes
    /// no other behavior than placing the organism in the correct list type
    /// </summary>
    [DataContract(IsReference = true)]
    public class OrganismCollection : IOrganismCollection, IEnumerable<IOrganism>
    {        
        private SynchronizedCollection<IOrganism> _alive = new SynchronizedCollection<IOrganism>();
        [DataMember]
        public SynchronizedCollection<IOrganism> Alive { get { return _alive; } set { _alive = value; } }

        private SynchronizedCollection<IOrganism> _dead = new SynchronizedCollection<IOrganism>();
        [DataMember]
        public SynchronizedCollection<IOrganism> Dead { get { return _dead; } set { _dead = value; } }

        private SynchronizedCollection<IOrganism> _inactive = new SynchronizedCollection<IOrganism>();
        [DataMember]
        public SynchronizedCollection<IOrganism> Inactive { get { return _inactive; } set { _inactive = value; } }

        private IHostingEnvironment _hostEnvironment;
        [DataMember]
        public IHostingEnvironment hostEnvironment
        {
            get { return _hostEnvironment; }
            set
            {
                if (value == null) throw new ArgumentException("hostingEnvironment");
                _hostEnvironment = value;
                _hostEnvironment.Organisms = this;
            }            
        }

        public event Action<IOrganism> OnAliveAddEvent;
        public event Action<IOrganism> OnAliveRemoveEvent;
        public event Action<IOrganism> OnDeadAddEvent;
        public event Action<IOrganism> OnDeadRemoveEvent;        
        public event Action<IOrganism> OnInactiveAddEvent;
        public event Action<IOrganism> OnInactiveRemoveEvent;

        // DirtyLocations is Organisms with a grid cell attached
        private IList<IOrganism> _dirtyLocations = new List<IOrganism>();
        public IList<IOrganism> DirtyLocations { get { return _dirtyLocations; } set { _dirtyLocations = value; } }
        private long _lastDirtyRebuildHB;

        [OnDeserializing]
        private void InitDirtyLocations(StreamingContext context)
        {
            // Field initializers do not run for a deserialized collection
            _dirtyLocations = new List<IOrganism>();
        }

        /// <summary>
        /// Creates an OrganismCollection
        /// </summary>
        public OrganismCollection()
        {
        }

        /// <summary>
        /// Adds an organism to the Alive collection
        /// </summary>
        /// <param name="organism">The organism to add</param>
        public void AliveAdd(IOrganism organism)
        {
            this.Alive.Add(organism);
            if (this.OnAliveAddEvent != null) { this.OnAliveAddEvent(organism); }
        }

        /// <summary>
        /// Removes an organism from the Alive collection
        /// </summary>
        /// <param name="organism">The organism to remove</param>
        public void AliveRemove(IOrganism organism)
        {
            this.Alive.Remove(organism);
            if (this.OnAliveRemoveEvent != null) { this.OnAliveRemoveEvent(organism); }            
        }

        /// <summary>
        /// Adds an organisms to the Dead collection
        /// </summary>
        /// <param name="organism">The organism to add</param>
        public void DeadAdd(IOrganism organism)
        {
            this.Dead.Add(organism);
            if (this.OnDeadAddEvent != null) { this.OnDeadAddEvent(organism); }            
        }

        /// <summary>
        /// Removes an organism from the Dead collection
        /// </summary>
        /// <param name="organism">The organism to remove</param>
        public void DeadRemove(IOrganism organism)
        {
            this.Dead.Remove(organism);
            if (this.OnDeadRemoveEvent != null) { this.OnDeadRemoveEvent(organism); }
        }

        /// <summary>
        /// Adds an organism to the Inactive collection
        /// </summary>
        /// <param name="organism">The organism to add</param>
        public void InactiveAdd(IOrganism organism)
        {                                                
            this.Inactive.Add(organism);
            if (this.OnInactiveAddEvent != null) { this.OnInactiveAddEvent(organism); }
        }

        /// <summary>
        /// Removes an organism from the Inactive collection
        /// </summary>
        /// <param name="organism">The organism to remove</param>
        public void InactiveRemove(IOrganism organism)
        {
            this.Inactive.Remove(organism);  
            if (this.OnInactiveRemoveEvent != null) { this.OnInactiveRemoveEvent(organism); }
        }

        /// <summary>
        /// Builds a list of living organisms that are not currently in a cell, and that are currently marked location dirty.
        /// Called from SimEnvAgitationTimer event for an AntHillGrid, in order to have grid cells with more than one organism
        /// in a location cause all but the first to relocate.
        /// </summary>
        public void DirtyLocationsRebuild()
        {
            if (System.Threading.Monitor.TryEnter(this.DirtyLocations, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    if (this._lastDirtyRebuildHB == SimEnv.Instance.HostEnv.SystemHeartBeat) return;
                    this._lastDirtyRebuildHB = SimEnv.Instance.HostEnv.SystemHeartBeat;

                    this.DirtyLocations.Clear();

                    if (System.Threading.Monitor.TryEnter(Alive.SyncRoot, Globals.CriticalAcquireLockTimeout)) {
                        try {
                            foreach (IOrganism organism in this.Alive)
                            {
                                IfDirtyAddToDirtyListThenClear(organism);
                            }
                        } finally {
                            System.Threading.Monitor.Exit(Alive.SyncRoot);
                        }
                    } else {
                        throw new OrganismException("Unable to acquire lock on Alive");
                    }

                    if (System.Threading.Monitor.TryEnter(Dead.SyncRoot, Globals.CriticalAcquireLockTimeout))
                    {
                        try {
                            foreach (IOrganism organism in this.Dead)
                            {
                                IfDirtyAddToDirtyListThenClear(organism);
                            }
                        } finally {
                            System.Threading.Monitor.Exit(Dead.SyncRoot);
                        }
                    } else {
                        throw new OrganismException("unable to acquire lock on Dead");
                    }
                } finally {
                    System.Threading.Monitor.Exit(DirtyLocations);
                }
            } else {
                throw new OrganismException("Unable to acquire exception on DirtyLocations");
            }
        }

        /// <summary>
        /// Adds the specified organism to the Dirty Locations list if necessary.
        /// </summary>
        /// <param name="organism"></param>
        private void IfDirtyAddToDirtyListThenClear(IOrganism organism)
        {
            if (!organism.LocationDirty) { ILocation location = organism.Location; }
            if (!organism.HostingEnvironment.HostingEnvironmentPhysical.Registered(organism)) return;
            if (organism.LocationDirty)
            {
                this.DirtyLocations.Add(organism);
                organism.LocationDirty = false;
            }
        }

        /// <summary>
        /// Searches the collection for an organism with a given guid.
        /// </summary>
        /// <param name="guid">The guid of the desired organism</param>
        /// <returns>The organism, or null if none found</returns>
        /// <remarks>Note this function cannot be a property, even though it feels like one, because it takes a parameter</remarks>
        public IOrganism Find(Guid guid)
        {
            if (System.Threading.Monitor.TryEnter(Alive.SyncRoot, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    foreach (IOrganism organism in this.Alive)
                    {
                        if (organism.Guid == guid) return organism;
                    }
                } finally {
                    System.Threading.Monitor.Exit(Alive.SyncRoot);
                }
            } else {
                throw new OrganismException("unable to acquire lock on Alive");
            }

            if (System.Threading.Monitor.TryEnter(Dead.SyncRoot, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    foreach (IOrganism organism in this.Dead)
                    {
                        if (organism.Guid == guid) return organism;
                    }
                } finally {
                    System.Threading.Monitor.Exit(Dead.SyncRoot);
                }
            } else {
                throw new OrganismException("Unable to acquire lock on Dead");
            }

            if (System.Threading.Monitor.TryEnter(Inactive.SyncRoot, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    foreach (IOrganism organism in this.Inactive)
                    {
                        if (organism.Guid == guid) return organism;
                    }
                } finally {
                    System.Threading.Monitor.Exit(Inactive.SyncRoot);
                }
            } else {
                throw new OrganismException("Unable to acquire lock on Inactive");
            }

            return null;
        }

        /// <summary>
        /// Searches the collections for the specified organism
        /// </summary>
        /// <param name="searchOrganism">The organism to find</param>
        /// <returns>True of the organism has been found</returns>
        public bool Contains(IOrganism searchOrganism)
        {
            if (System.Threading.Monitor.TryEnter(Alive.SyncRoot, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    foreach (IOrganism organism in this.Alive)
                    {
                        if (organism == searchOrganism) return true;
                    }
                } finally {
                    System.Threading.Monitor.Exit(Alive.SyncRoot);
                }
            } else {
                throw new OrganismException("unable to acquire lock on Alive");
            }

            if (System.Threading.Monitor.TryEnter(Dead.SyncRoot, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    foreach (IOrganism organism in this.Dead)
                    {
                        if (organism == searchOrganism) return true;
                    }
                } finally {
                    System.Threading.Monitor.Exit(Dead.SyncRoot);                    
                }
            } else {
                throw new OrganismException("Unable to acquire lock on Dead");
            }

            if (System.Threading.Monitor.TryEnter(Inactive.SyncRoot, Globals.CriticalAcquireLockTimeout))
            {
                try {
                    foreach (IOrganism organism in this.Inactive)
                    {
                        if (organism == searchOrganism) return true;
                    }
                } finally {
                    System.Threading.Monitor.Exit(Inactive.SyncRoot);
                }
            } else {
                throw new OrganismException("Unable to acquire lock on Inactive");
            }

            return false;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets an enumerator for IEnumerable
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator<IOrganism> GetEnumerator()
        {
            // let's push alive onto the enumerator first, then the dead
            lock (this)
            {
                if (System.Threading.Monitor.TryEnter(Alive.SyncRoot, Globals.CriticalAcquireLockTimeout))
                {
                    try {
                        foreach (IOrganism organism in this.Alive) yield return organism;
                    } finally {
                        System.Threading.Monitor.Exit(Alive.SyncRoot);
                    }
                } else {
                    throw new OrganismException("Unable to acquire lock on Alive");
                }

                if (System.Threading.Monitor.TryEnter(Dead.SyncRoot, Globals.CriticalAcquireLockTimeout))
                {
                    try {
                        foreach (IOrganism organism in this.Dead) if (organism.ActiveState == ActiveState.Dead) yield return organism;
                    } finally {
                        System.Threading.Monitor.Exit(Dead.SyncRoot);
                    }
                } else {
                    throw new OrganismException("Unable to acquire lock on Dead");
                }
            }
        }

        /// <summary>
        /// Lists every organism in the simulation and evaluates its fitness
        /// </summary>
        /// <param name="fitnessFunction">The fitness function to use</param>
        /// <returns>A string containing strength strings from the organisms in the manifest</returns>
        public string ToString(IFitnessFunction fitnessFunction)
        {
            StringBuilder returnValueBuilder = new StringBuilder();
            returnValueBuilder.AppendLine("Loop exiting, calculating fittest organism and dumping them to output");
            if (fitnessFunction == null) return returnValueBuilder.ToString() + "No Fitness function defined";

            List<IOrganism> fittest = fitnessFunction.Fittest(this);
            foreach (IOrganism organism in fittest)
            {
                returnValueBuilder.AppendLine(string.Format("Organism {0} with guid {1}", organism, organism.Guid));
                returnValueBuilder.AppendLine(string.Format("Strengh : {0}", fitnessFunction.EvaluateFitnessAndUpdateInternalFitnessValue(organism)));
               
                if (organism.NeuralSystem != null)
                {
                    returnValueBuilder.AppendLine(organism.NeuralSystem.ToString());
                }                
            }

            return returnValueBuilder.ToString();
        }       
    }
}
