/*
 * List of requirements that mutates as a whole for a child organism and finds one member by Guid.
 */
using System;
using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IRequirementCollection : IList<IRequirement>
    {
        IRequirementCollection Mutate(double mutationRate, IOrganism childOrganism);

        IRequirement Find(Guid guid);
    }
}
