/*
 * A cell that exposes its synapse IO manifest read-only, with lookup of one entry by binding name
 * or Guid.
 */
using System;
using System.Collections.ObjectModel;
using GALVENO.Organism;

namespace GALVENO
{
    public interface IPhysical : Interfaces.ICell
    {
        ReadOnlyCollection<SynapseIO> IOManifest { get; }

        SynapseIO GetSynapseIO(string bindingName);

        SynapseIO GetSynapseIO(Guid guid);
    }
}
