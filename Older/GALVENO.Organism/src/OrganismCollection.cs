/*
 * Keeps a simulation's organisms in three synchronized lists (Alive, Dead and Inactive) and offers
 * lookup, enumeration, a list of moved organisms and a fitness report over them. Every walk over a
 * list takes that list's monitor with Monitor.TryEnter and Globals.CriticalAcquireLockTimeout, and
 * throws OrganismException when the wait runs out rather than reading unlocked.
 * DirtyLocationsRebuild nests these locks: DirtyLocations first, then Alive, then Dead.
 * GetEnumerator holds this instance's own lock around its list locks. Setting hostEnvironment
 * links that environment back to this collection.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Threading;

    using GALVENO.Interfaces;
    
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an organism
    /// or environment reached through several paths, including the environment's link back to this
    /// collection, is written once.
    /// </summary>
    [DataContract(IsReference = true)]
    public class OrganismCollection : IOrganismCollection
    {
        #region Constructor(s)

        public OrganismCollection()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// All active organisms
        /// </summary>
        [DataMember]
        public SynchronizedCollection<IOrganism> Alive
        {
            get { return _alive; }
            set { _alive = value; }
        }

        /// <summary>
        /// Each list instance is also the lock object for every walk over that list, so replacing
        /// it through its setter changes what later callers lock on; the same holds for Dead and
        /// Inactive.
        /// </summary>
        private SynchronizedCollection<IOrganism> _alive = new SynchronizedCollection<IOrganism>();

        /// <summary>
        /// All dead organisms
        /// </summary>
        [DataMember]
        public SynchronizedCollection<IOrganism> Dead
        {
            get { return _dead; }
            set { _dead = value; }
        }

        private SynchronizedCollection<IOrganism> _dead = new SynchronizedCollection<IOrganism>();

        /// <summary>
        /// All the inactive organisms
        /// </summary>
        [DataMember]
        public SynchronizedCollection<IOrganism> Inactive
        {
            get { return _inactive; }
            set { _inactive = value; }
        }

        private SynchronizedCollection<IOrganism> _inactive = new SynchronizedCollection<IOrganism>();

        [DataMember]
        public IHostingEnvironment hostEnvironment
        {
            get { return _hostEnvironment; }
            set 
            {
                // A null value is rejected before the field is touched, so the previous
                // environment stays in place.
                if (value == null)
                {
                    throw new ArgumentException("hostingEnvironment");
                }
                _hostEnvironment = value;

                // Creates the two-way link, so the environment can reach the organisms it hosts
                // through this collection.
                _hostEnvironment.Organisms = this;
            }
        }

        private IHostingEnvironment _hostEnvironment;

        /// <summary>
        /// Contains all of the organisms that have been moved during the HB
        /// </summary>
        [DataMember]
        public IList<IOrganism> DirtyLocations
        {
            get { return _dirtyLocations; }
            set
            {
                _dirtyLocations = value;
            }
        }

        /// <summary>
        /// Holds the organisms found moved by the last DirtyLocationsRebuild; each rebuild clears
        /// and refills it, and the list itself is the lock taken while doing so.
        /// </summary>
        private IList<IOrganism> _dirtyLocations = new List<IOrganism>();

        /// <summary>
        /// Rebuilds the list of alive and dead organisms whose location has changed
        /// </summary>
        public void DirtyLocationsRebuild()
        {
            // DirtyLocations stays locked for the whole rebuild, so no reader sees a half-built
            // list, while Alive and Dead are locked one at a time inside it.
            if (Monitor.TryEnter(this.DirtyLocations, Globals.CriticalAcquireLockTimeout))
            {
                try
                {
                    // Start the list afresh
                    DirtyLocations.Clear();

                    // Go through alive checking where location has been specificlly set to dirty
                    if (Monitor.TryEnter(this.Alive, Globals.CriticalAcquireLockTimeout))
                    {
                        try
                        {
                            foreach (IOrganism organism in Alive)
                            {
                                // If the location is not already calculated to be different from the original then generate the accurate set
                                if (!organism.LocationDirty)
                                {
                                    // The value read here is never used; the read is kept for the
                                    // getter's own work, and LocationDirty is tested again after
                                    // it.
                                    ILocation location = organism.Location;
                                }

                                // If the location is referring to an object that is no longer physically (Due to the fact it has been killed off) then do not add to self auto check and calculate
                                if (organism.HostingEnvironment.HostingEnvironmentPhysical.Registered(organism))
                                {
                                    // If the location is still dirty then add as it has been moved
                                    if (organism.LocationDirty)
                                    {
                                        // Only organisms still registered with their physical
                                        // environment get here; unregistered ones are skipped with
                                        // LocationDirty left set, so they are looked at again on
                                        // the next rebuild.
                                        DirtyLocations.Add(organism);
                                        // Clearing the flag means each move is reported once; the
                                        // organism comes back only after LocationDirty is set
                                        // again.
                                        organism.LocationDirty = false;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            Monitor.Exit(this.Alive);
                        }
                    }
                    else
                    {
                        // Thrown after the list was cleared, so a timeout leaves DirtyLocations
                        // empty; the outer finally still releases its lock.
                        throw new OrganismException("Unable to acquire lock on Alive");
                    }

                    // Go through dead organism collection to check for legitimate movement - dead organisms auto move on initialization therefore perform a re-check
                    if (Monitor.TryEnter(this.Dead, Globals.CriticalAcquireLockTimeout))
                    {
                        try
                        {
                            foreach (IOrganism organism in Dead)
                            {
                                // If the location is not already calculated to be different from the original then generate the accurate set
                                if (!organism.LocationDirty)
                                {
                                    // Unlike the Alive walk, dead organisms get no registration
                                    // check and are added whenever they are dirty.
                                    ILocation location = organism.Location;
                                }

                                if (organism.LocationDirty)
                                {
                                    DirtyLocations.Add(organism);
                                    organism.LocationDirty = false;
                                }
                            }
                        }
                        finally
                        {
                            Monitor.Exit(this.Dead);
                        }
                    }
                    else
                    {
                        throw new OrganismException("unable to acquire lock on Dead");
                    }
                }
                finally
                {
                    Monitor.Exit(this.DirtyLocations);
                }
            }
            else
            {
                throw new OrganismException("Unable to acquire exception on DirtyLocations");
            }
        }

        /// <summary>
        /// Searches Alive, then Dead, then Inactive, and returns the first organism with a matching
        /// Guid. Each list is locked only while it is scanned, never two at once.
        /// </summary>
        public IOrganism Find(Guid guid)
        {
            if (Monitor.TryEnter(this.Alive, Globals.CriticalAcquireLockTimeout))
            {
                try
                {
                    foreach (IOrganism organism in Alive)
                    {
                        if (organism.Guid == guid)
                        {
                            // Returning inside the try still runs the finally, so the Alive lock
                            // is released before the caller gets the organism.
                            return organism;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this.Alive);
                }
            }
            else
            {
                throw new OrganismException("unable to acquire lock on Alive");
            }

            if (Monitor.TryEnter(this.Dead, Globals.CriticalAcquireLockTimeout))
            {
                try
                {
                    foreach (IOrganism organism in Dead)
                    {
                        if (organism.Guid == guid)
                        {
                            return organism;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this.Dead);
                }
            }
            else
            {
                throw new OrganismException("Unable to acquire lock on Dead");
            }

            if (Monitor.TryEnter(this.Inactive, Globals.CriticalAcquireLockTimeout))
            {
                try
                {
                    foreach (IOrganism organism in Inactive)
                    {
                        if (organism.Guid == guid)
                        {
                            return organism;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this.Inactive);
                }
            }
            else
            {
                throw new OrganismException("Unable to acquire lock on Inactive");
            }

            // Reached only when no list holds the Guid; callers must handle null.
            return null;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields all of Alive, then only those Dead entries whose ActiveState is Alive; Inactive
        /// is never yielded. Example: Alive = {A, B}, Dead = {C alive, D dead} gives A, B, C.
        /// </summary>
        public IEnumerator<IOrganism> GetEnumerator()
        {
            lock(this)
            {
                if (Monitor.TryEnter(this.Alive, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        foreach (IOrganism organism in Alive)
                        {
                            // The iterator pauses here still holding lock(this) and the Alive
                            // monitor, so the caller's loop body runs under both. Other threads
                            // wait up to the timeout and then throw. Breaking out of a foreach
                            // disposes the iterator, which runs the finally and releases the lock.
                            yield return organism;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(this.Alive);
                    }
                }
                else
                {
                    throw new OrganismException("Unable to acquire lock on Alive");
                }

                if (Monitor.TryEnter(this.Dead, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        foreach (IOrganism organism in Dead)
                        {
                            // Only organisms in Dead that are still flagged Alive are passed on.
                            if (organism.ActiveState == ActiveState.Alive)
                            {
                                yield return organism;
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(this.Dead);
                    }
                }
                else
                {
                    throw new OrganismException("Unable to acquire lock on Dead");
                }
            }   
        }

        /// <summary>
        /// Builds a text report. It starts with a header line, then for each organism returned by
        /// the fitness function it writes a name and Guid line, a line with its evaluated fitness,
        /// and its neural system text when there is one. An empty result gives the header alone.
        /// </summary>
        public string ToString(IFitnessFunction fitnessFunction)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Loop exiting, calculating fittest organism and dumping them to output");
            // Passes this collection to the fitness function, which picks the organisms to report.
            List<IOrganism> fittest = fitnessFunction.Fittest(this);

            foreach (IOrganism organism in fittest)
            {
                sb.AppendLine(String.Format("Organism {0} with guid {1}", organism.ToString(), organism.Guid));
                sb.AppendLine(String.Format("Strengh : {0}", fitnessFunction.EvaluateFitness(organism)));

                // Organisms without a neural system are reported without that part.
                if (organism.NeuralSystem != null)
                {
                    sb.AppendLine(organism.NeuralSystem.ToString());
                }
            }

            return sb.ToString();
        }

        #endregion
    }
}
