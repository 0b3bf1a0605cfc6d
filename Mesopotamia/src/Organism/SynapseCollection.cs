using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
  /// <summary>
  ///   Collection of synapses used by a liquid state machine.
  /// </summary>
  [CollectionDataContract(IsReference = true)]
  public class SynapseCollection : List<ISynapse>, ISynapseCollection
  {
    /// <summary>
    ///   Finds the specified Guid.
    /// </summary>
    /// <param name="guid">The Guid.</param>
    /// <returns></returns>
    public ISynapse Find(Guid guid)
    {
      return FindLast(synapse => synapse.Guid == guid);
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      string str = null;

      foreach (var synapse in this)
      {
        str += synapse + Environment.NewLine;
      }

      return str;
    }
  }
}
