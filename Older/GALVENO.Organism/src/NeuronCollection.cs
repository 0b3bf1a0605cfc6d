/*
 * Keeps neurons in a thread-synchronized list and adds lookup by Guid and a copy constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
  /// <summary>
  /// Holds a collection of INeuron objects.
  /// </summary>
  /// 
  [CollectionDataContract]
  public class NeuronCollection : SynchronizedCollection<INeuron>, INeuronCollection
  {
    #region INeuronCollection Members

    public INeuron Find(Guid guid)
    {
      // Searches a snapshot copy of the items, not the live collection.
      List<INeuron> list = new List<INeuron>(this);
      // If several neurons share the Guid, the last one added is returned; if none match, the
      // result is null.
      return list.FindLast((INeuron _neuron) => _neuron.Guid == guid);
    }

    #endregion

    public NeuronCollection() { }
    /// <summary>
    /// Copy a simple generic INeuronCollection.
    /// </summary>
    /// <param name="neuronCollection"></param>
    public NeuronCollection(INeuronCollection neuronCollection)
    {
      // Copies the source into an array first and then adds each neuron, keeping order and
      // duplicates.
      INeuron[] neurons = new INeuron[neuronCollection.Count];
      neuronCollection.CopyTo(neurons, 0);
      foreach (INeuron n in neurons)
        base.Add(n);
    }
  }
}
