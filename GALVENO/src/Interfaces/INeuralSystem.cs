/*
 * Contract for an organism's neural system: neurons and synapses held in collections, with
 * separate waiting, holding-output and processed neuron lists and a bound output synapse list;
 * Evaluate runs the network, and Mutate varies it at a given rate against a parent organism.
 */
using System;

namespace GALVENO.Interfaces
{
    public interface INeuralSystem
    {
        void Evaluate();
        event EventHandler NotifyEvaluationStart;  // Notify that the Neural Network Evaluation has begun
        IOrganism Organism { get; set; }

        // List Of Neurons 
        void AddNeuron(INeuron neuron);
        void DelNeuron(INeuron neuron);
        INeuronCollection WaitingNeuralList { get; set; }
        INeuronCollection HoldingOutputNeuronList { get; }
        INeuronCollection ProcessedNeuronList { get; }
        ISynapseCollection BoundOutputSynapseList { get; }

        INeuronCollection Neurons { get; set; }
        ISynapseCollection Synapses { get; set; }
        void Mutate(double mutationRate, IOrganism parentOrganism);
        event EventHandler NeuralSystemUpdateHandler;
    }
}
