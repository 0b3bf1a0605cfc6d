using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    /// <summary>
    ///  This IGene Collection is specifically a Collection of Genes which are 
    ///  usable as a group of BioElements which can represent a Neural System
    ///  via DNA Mutation.  
    ///  This elements that make up a neural system are Neurons, Synapses and LearningRules.
    /// </summary>
	public interface IGeneCollection : IList<IGene>, ICollection<IGene>, IEnumerable<IGene>, IEnumerable
	{
        /// <summary>
        /// Mutates the IGenes in the Collection.  The mutationRate is the
        /// percentage chance that a given mutation is actually going to happen.
        /// </summary>
        IGeneCollection Mutate(double mutationRate, IOrganism childOrganism);

        /// <summary>
        /// Find a Gene with the specified guid.
        /// </summary>
        IGene Find(Guid guid);
	}

}
