/*
 * Disposable neural system holding an organism's neurons and synapses, plus waiting and processed
 * neuron lists. It has start and stop evaluation notification events and an update event. Neurons
 * are added and removed singly, AddToWaitingList queues one, and Mutate takes a mutation rate and
 * an organism.
 */
using System;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    public interface INeuralSystem : IDisposable
    {
        void Evaluate();

        event Action NotifyEvaluationStart;

        event Action NotifyEvaluationStop;

        void AddNeuron(INeuron neuron);

        void DelNeuron(INeuron neuron);

        IOrganism Organism { get; set; }

        INeuronCollection WaitingNeuralList { get; }

        INeuronCollection ProcessedNeuronList { get; }

        INeuronCollection Neurons { get; }

        ISynapseCollection Synapses { get; }

        void Mutate(double mutationRate, IOrganism parentOrganism);

        event Action NeuralSystemUpdateHandler;

        void AddToWaitingList(INeuron neuron);
    }
}
