/*
 * A chromosome is a Guid-identified gene collection that can be mutated for a child organism and
 * compared by value types.
 */
using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IChromosome
    {
        Guid Guid { get; set; }

        IGeneCollection Genes { get; set; }

        IChromosome Mutate(double mutationRate, IOrganism childOrganism);

        bool EqualsValueTypes(IChromosome chromosome);
    }
}
