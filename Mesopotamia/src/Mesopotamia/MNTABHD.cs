/*
 * Adjusts organism energy from movement and bumper sensors, then filters fitness by how often an
 * organism has moved. UpdateOrganisms runs over organisms whose locations changed. Each alive one
 * gains energy on reaching a spot that does not overlap any spot it visited before, and loses
 * energy for each active bumper input. Visited locations are kept per organism and dropped once it
 * is no longer alive, while move counts are kept by Guid. The inherited parent-based score is
 * zeroed unless the organism made at least ten such moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
    public class MNTABHD : FitnessFunction, IFitnessLevelEvaluator
    {
        /// <summary>
        /// Visited locations per organism, removed by RemoveNonAliveOrganisms or RemoveOrganism.
        /// </summary>
        private readonly Dictionary<IOrganism, List<ILocation>> _organismLocations = new Dictionary<IOrganism, List<ILocation>>();

        #region Members
        /// <summary>
        /// Count of new-location moves per Guid, read by CalcFitnessBasedOnOrganismMovement.
        /// Nothing here removes entries.
        /// </summary>
        protected readonly Dictionary<Guid, int> OrganismMovementCount = new Dictionary<Guid, int>();
        private readonly SimEnv _simEnv = GALVENO.SimEnv.Instance;
        private const int MinFitEnoughMovementCount = 10;
        /// <summary>
        /// Fraction of CIET credited as energy for each new location.
        /// </summary>
        public static readonly decimal NewLocationMultiplier = .8M;
        #endregion

        #region Public Methods
        public override void UpdateOrganisms(IOrganismCollection organisms)
        {
            if (organisms == null)
            {
                throw new ArgumentException("organisms");
            }
            // Rebuilt before DirtyLocations is read, so only organisms that changed location in
            // this update are visited.
            organisms.DirtyLocationsRebuild();
            foreach (IOrganism organism in organisms.DirtyLocations)
            {
                if (organisms.Alive.Contains(organism))
                {
                    UpdateStrength(organism);
                }
            }
            // Runs after the strength updates, so location history for organisms no longer alive
            // is discarded.
            RemoveNonAliveOrganisms(organisms);
        }

        void RemoveNonAliveOrganisms(IOrganismCollection organisms)
        {
            // Iterates a copy so entries can be removed from the field without breaking the
            // enumerator.
            Dictionary<IOrganism, List<ILocation>> organismLocations = new Dictionary<IOrganism, List<ILocation>>(_organismLocations);
            foreach (var organismLocation in organismLocations)
            {
                if (!organisms.Alive.Contains(organismLocation.Key))
                {
                    _organismLocations.Remove(organismLocation.Key);
                }
            }
        }

        private void IncreaseOnMovement(IOrganism organism)
        {
            if (_organismLocations.ContainsKey(organism))
            {
                if (NoOverlap(organism))
                {
                   NewLocationSaved(organism); 
                }
            }
            else
            {
                // On first sighting the list is seeded with the current location. NewLocationSaved
                // then adds it again and credits a move, so an organism's first update always
                // counts as a new location.
                var locations = new List<ILocation>{organism.Location};
                _organismLocations.Add(organism, locations);
                NewLocationSaved(organism);
            }
            
        }

        private void NewLocationSaved(IOrganism organism)
        {
            // Example: CIET 5 gives 4. CIET 3 gives 2.4, which Convert.ToInt64 rounds to 2,
            // rounding to nearest with halves going to even.
            organism.Energy += Convert.ToInt64(NewLocationMultiplier * organism.CIET);
            _organismLocations[organism].Add(organism.Location);
            
            // must have at least moved 10.. a configurable distance apart
            if (!OrganismMovementCount.ContainsKey(organism.Guid))
            {
                OrganismMovementCount[organism.Guid] = 0;
            }
            OrganismMovementCount[organism.Guid]++;
        }

        private bool NoOverlap(IOrganism organism)
        {
            // A copy with zero radii is tested as a point against each stored location, which
            // keeps its own radii. Landing inside the radius of any earlier spot means the move is
            // not new.
            ILocation currentPoint = new Location(organism.Location);
            currentPoint.XRadius = 0;
            currentPoint.YRadius = 0;
            currentPoint.ZRadius = 0;
            foreach (ILocation oLocation in _organismLocations[organism])
            {
                if (LocationCollisions.LocationsCollide(oLocation, currentPoint))
                {
                    return false;
                }
            }
            return true;
        }

        void DecreaseOnCollisions(IOrganism organism)
        {
            if ((organism.NeuralSystem != null) && (organism.NeuralSystem != null))
            {
                foreach (INeuron neuron in new NeuronCollection(organism.NeuralSystem.ProcessedNeuronList))
                {
                    // loop through the inputs, look for a collision, if there is one, then dec
                    foreach (ISynapse synapse in neuron.InputSynapse)
                    {
                        if (synapse.SourceNotification is SynapseIO)
                        {
                            SynapseIO syn = synapse.SourceNotification as SynapseIO;
                            if ((syn.CurrentDisplayValue > 0) && (syn.BindingName.ToLower().Contains("bumper")))
                            {
                                // Applied once per matching synapse per update, so two active
                                // bumper inputs cost 2 × CIET.
                                organism.Energy -= organism.CIET; // decrement CIET
                            }
                        }
                    }
                }
            }
        }

        public void UpdateStrength(IOrganism organism)
        {
            IncreaseOnMovement(organism);
            DecreaseOnCollisions(organism);
        }

        /// <summary>
        /// Never upgrades an organism.
        /// </summary>
        public bool UpgradeToNextLevel(IOrganism organism)
        {
            return false;
        }
        
        public void RemoveOrganism(IOrganism organism)
        {
            _organismLocations.Remove(organism);
        }

        public override long EvaluateFitnessAndUpdateInternalFitnessValue(IOrganism organism)
        {
            long baseFitness = base.EvaluateFitnessAndUpdateInternalFitnessValue(organism);
            if ( baseFitness > 0 )
            {
                return CalcFitnessBasedOnOrganismMovement(organism, baseFitness);
            }
            return baseFitness;
        }
        
        /// <summary>
        /// Example: base fitness 120 with 9 recorded moves gives 0, and with 10 moves it stays 120.
        /// An organism with no entry gets 0.
        /// </summary>
        long CalcFitnessBasedOnOrganismMovement(IOrganism organism, long baseFitness)
        {
            int moveCount;
            if (!OrganismMovementCount.TryGetValue(organism.Guid, out moveCount))
            {
                // have to be able to move.. or fail
                baseFitness = 0;
            }
            else if (moveCount < MinFitEnoughMovementCount)
            {
                baseFitness = 0;
            }
            return baseFitness;
        }

        /// <summary>
        /// Ignores the argument and returns the object's default string.
        /// </summary>
        public string ToString( IOrganism organism )
        {
            return base.ToString();
        }
        #endregion
    }
}
