/*
 * A synapse is a synaptic connection with input and output values, input wait, output hold,
 * current and initial input weights, and a learning rule. Evaluate takes the neural heartbeat, and
 * LastEvalHeartbeatCount is nullable. Targets and sources are attached through the two Add
 * methods.
 */
using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface ISynapse : ISynapticConnection
    {
        long InputValue { get; }

        long InputWait { get; set; }
        long OutputHold { get; set; }

        double InputWeight { get; set; }

        double InitInputWeight { get; set; }

        long OutputValue { get; }

        uint? LastEvalHeartbeatCount { get; }

        ISynapticConnection TargetNotification { get; }

        ISynapticConnection SourceNotification { get; }

        ISynapse Mutate(double mutationRate, IOrganism childOrganism);

        ILearningRule LearningRule { get; set; }

        bool Evaluate(uint neuralHB);

        event Action EvaluationComplete;

        bool EqualsValueTypes(ISynapse synapse);

        void ResetValues();

        void AddSynapticConnectionTarget(ISynapticConnection synapticConnection);

        void AddSynapticConnectionSource(ISynapticConnection synapticConnection);
    }
}
