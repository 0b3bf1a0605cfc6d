/*
 * List of chromosomes that mutates as a whole for a child organism and finds a member by Guid.
 */
using System;
using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IChromosomeCollection : IList<IChromosome>
    {
        IChromosomeCollection Mutate(double mutationRate, IOrganism childOrganism);

        IChromosome Find(Guid guid);
    }
}
