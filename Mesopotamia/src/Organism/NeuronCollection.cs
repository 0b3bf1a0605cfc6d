/*
 * Holds neurons in a SynchronizedCollection, which locks each individual operation, and is marked
 * as a collection data contract for serialization. It adds lookup by Guid, a copying constructor
 * and a one-line-per-neuron text dump.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [CollectionDataContract]
    public class NeuronCollection : SynchronizedCollection<INeuron>, INeuronCollection
    {
        #region INeuronCollection Members

        /// <summary>
        /// Linear scan that returns the first neuron with the given Guid, or null when none
        /// matches.
        /// </summary>
        public INeuron Find(Guid guid)
        {
            return this.FirstOrDefault(neuron => neuron.Guid == guid);
        }

        public NeuronCollection()
        {
        }

        public NeuronCollection(INeuronCollection neuronCollection)
        {
            // Takes an array snapshot of the source before adding; the same neuron instances are
            // added by reference, not cloned.
            var neurons = new INeuron[neuronCollection.Count];

            (neuronCollection).CopyTo(neurons, 0);

            foreach (var neuron in neurons)
            {
                Add(neuron);
            }
        }

        public override string ToString()
        {
            // Starts at null, so an empty collection returns null instead of an empty string.
            string strRet = null;
            foreach (INeuron neuron in this)
            {
                strRet += neuron + Environment.NewLine;
            }
            return strRet;
        }

        #endregion
    }

}
