using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    /// <summary>
    ///  This Requirement Collection is specifically a Collection of Requirements which are 
    ///  usable with DNA Mutation.
    /// </summary>
	public interface IRequirementCollection : IList<IRequirement>, ICollection<IRequirement>, IEnumerable<IRequirement>, IEnumerable
	{

        /// <summary>
        /// Mutate the Requirement Collection
        /// </summary>
        IRequirementCollection Mutate(double mutationRate, IOrganism childOrganism);

        /// <summary>
        /// Find a Requirement with the spcified guid.
        /// </summary>
        IRequirement Find(Guid guid);
	}

}
