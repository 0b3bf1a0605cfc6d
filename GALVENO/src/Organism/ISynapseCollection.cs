/*
 * List of synapses with lookup of one synapse by Guid.
 */
using System;
using System.Collections.Generic;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    public interface ISynapseCollection : IList<ISynapse>
    {
        ISynapse Find(Guid guid);
    }
}
