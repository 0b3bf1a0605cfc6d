using System;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    public interface INeuralSystem
    {
        void Evaluate();

        void AddNeuron(INeuron neuron);

        void DelNeuron(INeuron neuron);

        /// <summary>
        /// Organism which owns this NeuralSystem
        /// </summary>
        IOrganism Organism { get; set; }
        
        /// <summary>
        /// List of Neurons which have not been Activated yet.
        /// </summary>
        INeuronCollection WaitingNeuralList { get; set; }

        /// <summary>
        /// List of Output Neurons which tried to fire but couldnt.
        /// </summary>
        INeuronCollection HoldingOutputNeuronList { get; }
        
        /// <summary>
        /// List of Neurons that have been processed on this Heartbeat cycle.
        /// </summary>
        INeuronCollection ProcessedNeuronList { get; }

        /// <summary>
        /// List of Output Synapse which have a value to output.
        /// </summary>
        ISynapseCollection BoundOutputSynapseList { get; }

        /// <summary>
        /// Collection containing all the neurons in this Neural System.
        /// </summary>
        INeuronCollection Neurons { get; set; }
        
        /// <summary>
        /// Collection containing all the synapses in this Neural System.
        /// </summary>
        ISynapseCollection Synapses { get; set; }

        /// <summary>
        /// Mutate the Neural System by the indicated rate.
        /// </summary>
        void Mutate(double mutationRate, IOrganism parentOrganism);

        /// <summary>
        /// Event which can be listened to by class's that need to know the neural system has updated.
        /// </summary>
        event EventHandler NeuralSystemUpdateHandler;
    }
}
