using System;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// Defines a Standard Synapse object which is a fully gened BioElement
    /// not to be confused with a MinSynapse which is for DNA Mutation.
    /// 
    /// A Synapse object is defined in a Neural System to connect
    /// InputSynapse object with a target Neuron or output SynapseIO.
    /// ALSO,
    /// outputSynapse which are attached to a SynapseIO (input/output)
    /// EventHandler CAN Depends on InputValue but NOT Active on this particular Synapse.
    /// </summary>
    public interface ISynapse
    {
        /// <summary>
        /// String binding name for SynapseIO objects to be able to talk with outside world.
        /// </summary>
        string BindingName { get; set; }

        long InputValue { get; set; }

        long InputWait { get; set; }

        long OutputHold { get; set; }

        double InputWeight { get; set; }

        double InitInputWeight { get; set; }

        long OutputValue { get; }

        Guid Guid { get; set; }

        uint LastEvalHeartbeatCount { get; set; }
        INeuron TargetNeuron { get; }

        INeuron SourceNeuron { get; }

        /// <summary>
        /// External synapse (axon) to the Neural System to be
        /// bound to an attached cell or other networked neural
        /// system.
        /// </summary>
        event BoundInputDelegate InboundFiringListeners;
        event BoundOuptutDelegate OutboundFiringListeners;

        void FireInput(long inputValue);

        void FireOutput();

        void CleanupEventHandlers();

        /// <summary>
        /// Mutate the Synapse and all associated BioElements this includes a
        /// LearningRule as well.
        /// </summary>
        ISynapse Mutate(double mutationRate, IOrganism childOrganism);

        /// <summary>
        /// Learning rule bound to a given synapse.
        /// </summary>
        ILearningRule LearningRule { get; set; }

        bool Evaluate(uint neuralSystemHB);


        bool EqualsValueTypes(ISynapse synapse);
    }

}
