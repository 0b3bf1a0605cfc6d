/*
 * A list of cells that mutates as a whole for a child organism. It finds a cell by Guid or by
 * string, returns the physical zygote, and yields an INeuronCollection through Neurons().
 */
using System;
using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface ICellCollection : IList<ICell>
    {
        ICellCollection Mutate(double mutationRate, IOrganism childOrganism);

        ICell Find(Guid guid);

        ICell Find(string guid);

        ICell FindPhysicalZygote();

        INeuronCollection Neurons();

        bool EqualsValueTypes(ICellCollection cells);
    }
}
