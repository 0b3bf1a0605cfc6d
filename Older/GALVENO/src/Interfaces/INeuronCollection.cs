using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    /// <summary>
    ///  This Neuron Collection is specifically a Collection of Neurons which are 
    ///  usable as a Neural System with DNA Mutation.  
    /// </summary>
	public interface INeuronCollection : IList<INeuron>, ICollection<INeuron>, IEnumerable<INeuron>, IEnumerable
	{
        /// <summary>
        /// Find a neuron with the specified guid.
        /// </summary>
        INeuron Find(Guid guid);
	}
}
