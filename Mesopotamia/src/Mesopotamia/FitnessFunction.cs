/*
 * Ranks organisms for selection. Fittest scores every active and inactive organism and returns
 * them highest first, and scoring writes each score back into the organism's FitnessValue. The
 * base score rewards only organisms with a neural system that appear as a parent of some organism
 * in their own collection. It adds each child's starting energy plus the parent's net energy
 * change. Subclasses supply UpdateOrganisms and may refine the score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
    public abstract class FitnessFunction : IFitnessFunction
    {
        #region Members
        protected readonly SimEnv SimEnv = GALVENO.SimEnv.Instance;
        #endregion

        #region Public Methods
        public abstract void UpdateOrganisms(IOrganismCollection organisms);

        /// <summary>
        /// Scoring keys must be unique in the sorted list, so an organism whose key matches an
        /// earlier one is left out of the result. The list sorts ascending, and Reverse turns that
        /// into highest fitness first.
        /// </summary>
        public virtual List<IOrganism> Fittest( IOrganismCollection organisms )
        {
            if ( organisms == null )
            {
                throw new ArgumentException("organisms");
            }
            // weird bug overwriting older organisms so have to use a sorted list
            var sortedOrganisms = new SortedList<long, IOrganism>();
            foreach (IOrganism organism in organisms)
            {
                EvaluateAndSortOrganism(sortedOrganisms, organism);
            }
            foreach ( IOrganism organism in organisms.Inactive )
            {
                EvaluateAndSortOrganism(sortedOrganisms, organism);
            }
            return new List<IOrganism>(sortedOrganisms.Values.Reverse());
        }

        /// <summary>
        /// Positive fitness is scaled so the score outweighs the hash-code offset that separates
        /// ties. Example: fitness 3 gives key 300000000 plus the hash code. Fitness of zero or
        /// below is not scaled, so those organisms order by hash code alone.
        /// </summary>
        private void EvaluateAndSortOrganism(SortedList<long, IOrganism> sortedOrganisms, IOrganism organism)
        {
            const long multiplier = 100000000;
            long fitnessLevel = EvaluateFitnessAndUpdateInternalFitnessValue(organism);
            if ( fitnessLevel > 0 )
            {
                fitnessLevel = fitnessLevel*multiplier;
            }
            if (!sortedOrganisms.ContainsKey(fitnessLevel + organism.GetHashCode()))
            {
                sortedOrganisms.Add(fitnessLevel + organism.GetHashCode(), organism);
            }
        }

        public virtual long EvaluateFitnessAndUpdateInternalFitnessValue( IOrganism organism )
        {
            if (organism == null)
            {
                throw new ArgumentException("organism");
            }
            // Reset first so an earlier score does not carry over, because IfParentAddFitness adds
            // onto this value.
            organism.FitnessValue = 0;
            if (organism.NeuralSystem == null)
            {
                return organism.FitnessValue;
            }
            bool isParent = IfParentAddFitness(organism);
            if (!isParent)
            {
                organism.FitnessValue = 0;
                return organism.FitnessValue;
            }
            // Example: two children with InitEnergy 50 give 100, then Energy 120 against
            // InitEnergy 100 adds 20, for 120.
            organism.FitnessValue += organism.Energy - organism.InitEnergy;
            return organism.FitnessValue;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Searches the organism's own collection, active then inactive. Every matching parent
        /// entry adds that child's InitEnergy, so a child listing the same parent twice counts
        /// twice.
        /// </summary>
        protected static bool IfParentAddFitness( IOrganism organism )
        {
            bool found = false;
            // using an inactive organism property to find a child organism.. 
            if (organism.Organisms != null)
            {
                List<IOrganism> orderedSurvivors = new List<IOrganism>(organism.Organisms);
                orderedSurvivors.AddRange(organism.Organisms.Inactive);
                foreach (IOrganism survivor in orderedSurvivors)
                {
                    foreach (IOrganism parentOrganism in survivor.ParentOrganisms)
                    {
                        if (parentOrganism.Guid == organism.Guid) // this is my daddy
                        {
                            found = true;
                            organism.FitnessValue += survivor.InitEnergy;
                        }
                    }
                }
            }

            return found;
        }
        #endregion
    }
}
