/*
 * List of neurons with lookup of one neuron by Guid.
 */
using System;
using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface INeuronCollection : IList<INeuron>
    {
        INeuron Find(Guid guid);
    }
}
