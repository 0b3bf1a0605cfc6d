/*
 * Holds an organism's chromosomes, mutates them as a whole and finds them by Guid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [CollectionDataContract]
    public class ChromosomeCollection : List<IChromosome>, IChromosomeCollection
    {
        #region publicMethods

        /// <summary>
        /// Builds a new collection from each chromosome's mutated copy, in order. By chance it then
        /// adds one mutated chromosome with an empty gene list, and by chance removes one randomly
        /// chosen entry; this list itself is not changed.
        /// </summary>
        public GALVENO.Interfaces.IChromosomeCollection Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism)
        {
            ChromosomeCollection chromosomes = new ChromosomeCollection();
            foreach (IChromosome chromosome in this)
                chromosomes.Add(chromosome.Mutate(mutationRate, childOrganism));
            if (Mutation.MutateState(mutationRate))
            {
                IChromosome chromosome = new Chromosome(Guid.NewGuid());
                chromosome.Genes = new GALVENO.Organism.GeneCollection();
                chromosomes.Add(chromosome.Mutate(mutationRate, childOrganism));
            }
            if (Mutation.MutateState(mutationRate) && chromosomes.Count > 0)
                chromosomes.RemoveRange(Mutation.CollectionSelect(chromosomes), 1);
            return (chromosomes);
        }

        /// <summary>
        /// Returns the last match when Guids repeat, or null when none match.
        /// </summary>
        public IChromosome Find(Guid guid)
        {
            return (base.FindLast(delegate(IChromosome _chromosome)
            {
                return (_chromosome.Guid == guid);
            }));
        }

        #endregion
    }
}
