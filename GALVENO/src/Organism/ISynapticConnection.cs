/*
 * Disposable, Guid-identified endpoint that takes a long through FireInput and exposes
 * ActivationEvent.
 */
using System;

namespace GALVENO.Organism
{
    public interface ISynapticConnection : IDisposable
    {
        void FireInput(long inputValue);

        event Action<long> ActivationEvent;

        Guid Guid { get; }
    }
}
