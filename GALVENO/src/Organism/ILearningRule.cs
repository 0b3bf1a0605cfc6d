/*
 * A learning rule is told whether its target neuron fired, exposes separate gain and loss learning
 * rates, and mutates for a child synapse.
 */
using System;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    public interface ILearningRule
    {
        Guid Guid { get; set; }

        void TargetNeuronFired(bool fired);

        double GainLearningRate { get; }

        double LossLearningRate { get; }

        ILearningRule Mutate(double mutationRate, ISynapse childSynapse);

        bool EqualsValueTypes(ILearningRule learningRule);
    }
}
