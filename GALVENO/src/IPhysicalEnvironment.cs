/*
 * Disposable wrapper that ties an organism to a base object, with calls to bind and unbind its
 * synapse IO.
 */
using System;
using GALVENO.Organism;

namespace GALVENO
{
    public interface IPhysicalEnvironment : IDisposable
    {
        void BindSynapseIO();

        void UnBindSynapseIO();

        object BaseObject { get; }

        IOrganism Organism { get; }
    }
}
