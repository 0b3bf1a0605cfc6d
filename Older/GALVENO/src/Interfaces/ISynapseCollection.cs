using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// public interface describes the behavior of a class which manages Synapses.
    /// In this particular case we are describing a collection which has some
    /// unique methods and properties which differentiate it from a simple Synapse.
    /// </summary>
	public interface ISynapseCollection : IList<ISynapse>, ICollection<ISynapse>, IEnumerable<ISynapse>, IEnumerable
	{
        /// <summary>
        /// This is a helper method for the Mutation Gene Mutation, where we have
        /// to have an approximate reference to a Synapse, but we will never know
        /// the GUID of a particular synapse.  I envision making it's own specific
        /// class object where the initating Synapse already has a valid TargetNeuron
        /// and then we, here, both find the resulting cell, and successfully also
        /// connect a new Synapse.
        /// We are, in this particular case, identifying a single Synapse using
        /// a bindingName.
        /// </summary>
        /// <param name="bindingName">Binding name is the property of the first Synapse</param>
        IList<ISynapse> ConnectBindingName(string bindingName);

        ISynapse Find(Guid guid);
	}

}
