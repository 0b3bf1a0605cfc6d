/*
 * One weighted link between a source and a target, wired through events: the source's
 * ActivationEvent calls FireInput, and the synapse's ActivationEvent calls the target's FireInput.
 * Subclasses implement FireInput and Evaluate and publish through RaiseActivationEvent and
 * RaiseEvaluationComplete. Weights, InputWait, OutputHold, endpoints and the learning rule are
 * serialized. InputValue, OutputValue and LastEvalHeartbeatCount are run state cleared by
 * ResetValues, and the event wiring is rebuilt after deserialization.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    /// <summary>
    /// Base of the synapses: a weighted connection from a source (a neuron or an input
    /// <see cref="SynapseIO"/>) to a target (a neuron or an output <see cref="SynapseIO"/>).
    /// The synapse listens to its source's activation and its target listens to the synapse's.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class Synapse : ISynapse
    {
        [DataMember]
        public Guid Guid { get; set; }

        public long InputValue { get; protected set; }

        [DataMember]
        public long InputWait { get; set; }

        [DataMember]
        public long OutputHold { get; set; }

        [DataMember]
        public double InputWeight { get; set; }

        [DataMember]
        public double InitInputWeight { get; set; }

        protected long _outputValue;

        public long OutputValue
        {
            get { return _outputValue; }
        }

        /// <summary>
        /// Null after ResetValues; only subclasses can set it.
        /// </summary>
        public uint? LastEvalHeartbeatCount { get; protected set; }

        [DataMember]
        public ISynapticConnection TargetNotification { get; private set; }

        [DataMember]
        public ISynapticConnection SourceNotification { get; private set; }

        [DataMember]
        public ILearningRule LearningRule { get; set; }

        /// <summary>
        /// Null when the endpoint is not a neuron, for example an IO endpoint.
        /// </summary>
        protected INeuron TargetNeuron
        {
            get { return TargetNotification as INeuron; }
        }

        protected INeuron SourceNeuron
        {
            get { return SourceNotification as INeuron; }
        }

        public event Action<long> ActivationEvent;

        public event Action EvaluationComplete;

        public abstract bool Evaluate(uint neuralHB);

        public abstract void FireInput(long inputValue);

        public abstract ISynapse Mutate(double mutationRate, IOrganism childOrganism);

        protected void RaiseActivationEvent(long value)
        {
            // The delegate is copied first, so the null check and the call see the same handlers
            // even if one unsubscribes in between.
            Action<long> handler = ActivationEvent;
            if (handler != null) handler(value);
        }

        protected void RaiseEvaluationComplete()
        {
            Action handler = EvaluationComplete;
            if (handler != null) handler();
        }

        public void AddSynapticConnectionTarget(ISynapticConnection synapticConnection)
        {
            // The old target is unsubscribed before the new one is set, so re-pointing a synapse
            // leaves a single listener; passing null detaches it.
            if (TargetNotification != null) ActivationEvent -= TargetNotification.FireInput;
            TargetNotification = synapticConnection;
            if (TargetNotification != null) ActivationEvent += TargetNotification.FireInput;
        }

        public void AddSynapticConnectionSource(ISynapticConnection synapticConnection)
        {
            // Same order for the source: the synapse stops listening to the old source before it
            // listens to the new one.
            if (SourceNotification != null) SourceNotification.ActivationEvent -= FireInput;
            SourceNotification = synapticConnection;
            if (SourceNotification != null) SourceNotification.ActivationEvent += FireInput;
        }

        [OnDeserialized]
        private void Reconnect(StreamingContext context)
        {
            // Events are not serialized: listen again to the deserialized source and target
            AddSynapticConnectionSource(SourceNotification);
            // Reusing the setters is enough because removing a handler that was never added does
            // nothing, so each call subscribes exactly once.
            AddSynapticConnectionTarget(TargetNotification);
        }

        public void ResetValues()
        {
            // Weights, InputWait and OutputHold are kept; only the run state is cleared.
            InputValue = 0;
            _outputValue = 0;
            LastEvalHeartbeatCount = null;
        }

        /// <summary>
        /// Compares the serialized configuration. The current InputWeight and the learning rule are
        /// not compared, and endpoints match by guid, so copies in different organisms can be
        /// equal.
        /// </summary>
        public virtual bool EqualsValueTypes(ISynapse synapse)
        {
            if (synapse == null) return false;
            if (Guid != synapse.Guid) return false;
            if (InitInputWeight != synapse.InitInputWeight) return false;
            if (InputWait != synapse.InputWait) return false;
            if (OutputHold != synapse.OutputHold) return false;
            if ((SourceNotification == null) != (synapse.SourceNotification == null)) return false;
            if (SourceNotification != null && SourceNotification.Guid != synapse.SourceNotification.Guid) return false;
            if ((TargetNotification == null) != (synapse.TargetNotification == null)) return false;
            if (TargetNotification != null && TargetNotification.Guid != synapse.TargetNotification.Guid) return false;
            return true;
        }

        public void Dispose()
        {
            if (SourceNotification != null) SourceNotification.ActivationEvent -= FireInput;
            // Clearing ActivationEvent also detaches the target, which listens on this event.
            ActivationEvent = null;
            EvaluationComplete = null;
        }
    }
}
