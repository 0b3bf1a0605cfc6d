using System;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// Defines the neuron type which is ICell.  This neuron will be held to be a
    /// perceptron with IO (Input Output) capability.
    /// </summary>
    public interface INeuron : ICell
    {


        ISynapseCollection InputSynapse { get; set; }
        ISynapseCollection OutputSynapse { get; set; }
        long ThresholdValue { get; set; }

        bool ActivationFunction(uint neuralSystemHB);
        event EventHandler ActivationEvent;
        void ActivationEventNotifier();

        INeuralSystem NeuralSystem { get; set; }
    }

}
