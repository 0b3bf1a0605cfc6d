/*
 * Enforces limits on a running simulation each time RestrictionChecking is called. Past an early
 * heartbeat, it restarts the scenario when no alive organism is registered with the physical
 * environment. It trims the inactive pool down to its fittest members when the pool grows too
 * large, and destroys born organisms when the physical environment holds more entities than it
 * supports. Culling takes dead organisms before alive ones and prefers those without a neural
 * system, and a restart follows if culling cannot bring the count down. All checks run under a
 * lock on the instance.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
    public class SimpleSimulationRestrictions : ISimulationRestrictions
    {
        #region Members
        /// <summary>
        /// The serialized fields are configuration: every fifth eligible organism is culled, and
        /// the inactive pool is cut to 10 once it exceeds 20.
        /// </summary>
        [DataMember]
        private int _deleteNthElement = 5;
        /// <summary>
        /// Persists across purge passes and calls, so the spacing of deletions carries over from
        /// one pass to the next.
        /// </summary>
        private int _deleteCounter;
        [DataMember]
        private int _inactiveKeep = 10;
        [DataMember]
        private int _inactiveKeepCullThreshold = 20;
        /// <summary>
        /// Reusable scratch lists, one per source collection, so a purge iterates a snapshot while
        /// TerminateAndDestroy changes the live collection.
        /// </summary>
        protected readonly List<IOrganism> DeadList = new List<IOrganism>();
        protected readonly List<IOrganism> AliveList = new List<IOrganism>();
        protected readonly List<IOrganism> SeedsAliveList = new List<IOrganism>();
        protected readonly List<IOrganism> NeuralAliveList = new List<IOrganism>();
        // for simple restriction 
        [DataMember] 
        protected uint _checkForSeedsMinSystemHB = 10;
        protected readonly SimEnv SimEnv = GALVENO.SimEnv.Instance;
        #endregion

        #region Public Methods
        public virtual void RestrictionChecking( IHostingEnvironment hostingEnvironment )
        {
            if ( hostingEnvironment == null )
            {
                throw new ArgumentException("hostingEnvironment");
            }
            // The nested methods lock this instance again, which works because Monitor locks are
            // re-entrant on the same thread.
            lock (this)
            {
                CheckJustNotSeeds(hostingEnvironment);
                CheckInactiveCount( hostingEnvironment );
                CullOrganismsIfOverMaxEntitysSupported( hostingEnvironment );
            }
        }

        private void CheckJustNotSeeds( IHostingEnvironment hostingEnvironment )
        {
            lock ( this )
            {
                if ( hostingEnvironment.SystemHeartBeat > _checkForSeedsMinSystemHB )
                {
                    SeedsAliveList.Clear();
                    SeedsAliveList.AddRange(hostingEnvironment.Organisms.Alive);
                    // An empty alive list makes Any return false, which also triggers the restart.
                    bool anyRegistered =
                       SeedsAliveList.Any(organism => hostingEnvironment.HostingEnvironmentPhysical.Registered(organism));
                    if (!anyRegistered)
                    {
                        SimEnv.TriggerScenarioRestart("Only seeds left in simulation, breaking");
                    }
                }
            }
        }

        public void CheckInactiveCount( IHostingEnvironment hostingEnvironment )
        {
            if ( hostingEnvironment == null )
            {
                throw new ArgumentException("hostingEnvironment");
            }
            lock (this)
            {
                // Example: 21 inactive organisms are cut to the best 10, while 20 are left
                // untouched.
                if ( hostingEnvironment.Organisms.Inactive.Count > _inactiveKeepCullThreshold )
                {
                    // This is the same collection reference as Inactive, and it is fully
                    // enumerated before the Clear below.
                    var currentInactivesOrganisms = hostingEnvironment.Organisms.Inactive;
                    var trimmedInactiveOrganisms = TrimInactive(hostingEnvironment.Organisms.Inactive,
                                                                _inactiveKeep, hostingEnvironment.FitnessFunction);
                    // organisms with properties that aren't in the kept list
                    // will have their properties killed
                    foreach ( var inactiveOrganism in currentInactivesOrganisms )
                    {
                        if ( !trimmedInactiveOrganisms.Contains(inactiveOrganism))
                        {
                            // Dropped organisms lose their parent links, so IfParentAddFitness no
                            // longer credits any parent through them.
                            inactiveOrganism.ParentOrganisms.Clear();
                        }
                    }
                    // wipe the slate and put in the kept organisms
                    hostingEnvironment.Organisms.Inactive.Clear();
                    foreach (var inactiveOrganism in trimmedInactiveOrganisms)
                    {
                        hostingEnvironment.Organisms.InactiveAdd(inactiveOrganism);
                    }
                }
            }
        }

        public void CullOrganismsIfOverMaxEntitysSupported(IHostingEnvironment hostingEnvironment)
        {
            // Dead organisms are purged before alive ones, so alive organisms are touched only if
            // the count is still over the limit.
            if (hostingEnvironment.HostingEnvironmentPhysical.EntitysConsumed > hostingEnvironment.HostingEnvironmentPhysical.MaxEntitysSupported )
            {
                PurgeOrganismCollection(hostingEnvironment, hostingEnvironment.Organisms.Dead, DeadList, "Dead");
                PurgeOrganismCollection(hostingEnvironment, hostingEnvironment.Organisms.Alive, AliveList, "Alive");
            }
            // Rechecked after both purges. The restart runs only when they could not free enough
            // entities.
            if (hostingEnvironment.HostingEnvironmentPhysical.EntitysConsumed > hostingEnvironment.HostingEnvironmentPhysical.MaxEntitysSupported)
            {
                SimEnv.TraceLogger.LogWarn("Unable to free enough entitys in restriction checking, restarting sim");
                SimEnv.TriggerScenarioRestart("Unable to free enough entitys in restriction checking, restarting sim");   
            }
        }

        void PurgeOrganismCollection( IHostingEnvironment hostingEnvironment, 
            System.Collections.Generic.SynchronizedCollection<IOrganism> organisms,
            List<IOrganism> tempList, string listName )
        {
            // Computed once from the counts before purging and reduced per destruction. Example:
            // 105 consumed with a maximum of 100 gives 5.
            int amountToFree = hostingEnvironment.HostingEnvironmentPhysical.EntitysConsumed -
                               hostingEnvironment.HostingEnvironmentPhysical.MaxEntitysSupported;
            // Repeats whole passes until enough entities are freed or no born organism remains in
            // the collection.
            while (amountToFree > 0 && organisms.Count > 0 && BornOrganisms(organisms))
            {
                tempList.Clear();
                tempList.AddRange(organisms);
                // if there are neural organisms, then skip the non neural organisms
                int deleteNthElement = _deleteNthElement; 
                // When the snapshot size equals the Nth setting, or every born organism has a
                // neural system, every eligible organism is taken instead of every Nth.
                if (deleteNthElement == tempList.Count || AllBornOrganismsNeural(tempList))
                {
                    deleteNthElement = 1;
                }
                foreach (var organism in tempList)
                {
                    // Organisms with a neural system are skipped unless no born organism lacks
                    // one.
                    if (organism.NeuralSystem == null || AllBornOrganismsNeural(tempList))
                    {
                        // The && short-circuits, so the counter advances only for born organisms.
                        // Example: with the counter at 0 and 12 born non-neural organisms, the 5th
                        // and 10th are destroyed and the counter ends at 12.
                        if (organism.Born && ++_deleteCounter % deleteNthElement == 0)
                        {
                            organism.TerminateAndDestroy("Simulation restriction trimming organism - " + listName);
                            amountToFree--;
                            if (amountToFree <= 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unborn organisms are ignored, and an empty sequence yields true.
        /// </summary>
        static bool AllBornOrganismsNeural(IEnumerable<IOrganism> organisms)
        {
            bool allBornNeural = true;
            foreach (var organism in organisms)
            {
                if (organism.Born && organism.NeuralSystem == null)
                {
                    allBornNeural = false;
                    break;
                }
            }
            return allBornNeural;
        }

        static bool BornOrganisms(IEnumerable<IOrganism> organisms)
        {
            return organisms.Any(organism => organism.Born);
        }

        public void FitnessChecking(IOrganism organism)
        {
            if (organism == null)
            {
                throw new ArgumentException("organism");
            }
            // Bounds checking is delegated to the organism's hosting environment.
            organism.HostingEnvironment.BoundsChecking(organism);
        }

        /// <summary>
        /// Requires an IList. The organisms are placed in a fresh collection as inactive so Fittest
        /// reaches them through Inactive. It returns at most topCount organisms, highest fitness
        /// first. Organisms that Fittest drops for sharing a sort key are not kept.
        /// </summary>
        public static IList<IOrganism> TrimInactive(IEnumerable<IOrganism> inactiveOrganisms, 
            int topCount, IFitnessFunction fitnessFunction)
        {
            if (!(inactiveOrganisms is IList<IOrganism>))
            {
                throw new ArgumentException("organisms");   
            }
            if (fitnessFunction == null)
            {
                throw new ArgumentException("fitnessFunction");   
            }
            var organismCollection = new OrganismCollection();
            foreach (var organism in inactiveOrganisms)
            {
                organismCollection.InactiveAdd(organism);
            }
            var fittest = new List<IOrganism>((fitnessFunction.Fittest(organismCollection)));
            IList<IOrganism> topList = fittest;
            if (fittest.Count > topCount)
            {
                topList = fittest.GetRange(0, topCount);
            }
            return topList;
        }
        #endregion
    }
}
