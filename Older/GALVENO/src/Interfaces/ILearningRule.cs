using System;
namespace GALVENO.Interfaces
{
    /// <summary>
    /// Interface for Learning Rule.
    /// It exposes the two lernning rates (Gain and Loss) and
    /// makes itself and its child Synapse.
    /// </summary>
    public interface ILearningRule
    {
        Guid Guid { get;set; }

        void TargetNeuronFired(bool fired);
        double GainLearningRate { get; }
        double LossLearningRate { get; }

        ILearningRule Mutate(double mutationRate, ISynapse childSynapse);
        bool EqualsValueTypes(ILearningRule learningRule);
    }

}
