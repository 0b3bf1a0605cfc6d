/*
 * A neuron is both a cell and a synaptic connection, with input and output synapses, a threshold
 * and a summed input.
 */
using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface INeuron : ICell, ISynapticConnection
    {
        /// <summary>
        /// Redeclared with new so that one Guid property resolves the clash between ICell's
        /// settable Guid and ISynapticConnection's get-only Guid.
        /// </summary>
        new Guid Guid { get; set; }

        ISynapseCollection InputSynapse { get; set; }

        ISynapseCollection OutputSynapse { get; set; }

        long ThresholdValue { get; }

        long SummedInputValue { get; set; }

        bool ActivationFunction(uint neuralSystemHB);

        event Action ActivationFunctionComplete;

        INeuralSystem NeuralSystem { get; }
    }
}
