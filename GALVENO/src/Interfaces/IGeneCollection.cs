/*
 * List of genes that mutates as a whole for a child organism and finds one gene by Guid.
 */
using System;
using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IGeneCollection : IList<IGene>
    {
        IGeneCollection Mutate(double mutationRate, IOrganism childOrganism);

        IGene Find(Guid guid);
    }
}
