/*
 * An abstract neural cell that belongs to a neural system, holds a firing threshold and its own
 * input and output synapse collections, and raises ActivationEvent for listeners. Concrete
 * subclasses must override ActivationFunction. They must also provide a (long, INeuralSystem,
 * Guid) constructor, because Mutate rebuilds the neuron through it by reflection. Adding or
 * deleting the cell also adds it to or removes it from the neural system.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract(IsReference = true)]
    public abstract class Neuron : Cell, INeuron
    {
        #region Accessor
        [DataMember]
        public ISynapseCollection InputSynapse
        {
            get { return _inputSynapses; }
            set { _inputSynapses = value; }
        }

        [DataMember]
        public ISynapseCollection OutputSynapse
        {
            get { return _outputSynapses; }
            set { _outputSynapses = value; }
        }

        [DataMember]
        public long ThresholdValue
        {
            get { return _thresholdValue; }
            set { _thresholdValue = value; }
        }

        [DataMember]
        public INeuralSystem NeuralSystem
        {
            get { return _neuralSystem; }
            set { _neuralSystem = value; }
        }
        #endregion

        private ISynapseCollection _inputSynapses;
        private ISynapseCollection _outputSynapses;
        private long _thresholdValue;
        private INeuralSystem _neuralSystem;

        public event EventHandler ActivationEvent;

        /// <summary>
        /// The null check inside the base call throws before the base constructor reads the
        /// system's Organism. An empty Guid is rejected as well.
        /// </summary>
        public Neuron(long thresholdValue, INeuralSystem neuralSystem, Guid guid)
            : base((neuralSystem ?? throw new ArgumentException("NeuralSystem")).Organism, guid)
        {
            if (neuralSystem == null)
                throw new ArgumentException("NeuralSystem");

            if (guid == Guid.Empty)
                throw new ArgumentException("guid");

            //  Initialise
            _thresholdValue = thresholdValue;
            _neuralSystem = neuralSystem;
            // Both collections are created fresh and owned by this neuron, so every new neuron
            // starts with no synapses.
            _inputSynapses = new SynapseCollection(this);
            _outputSynapses = new SynapseCollection(this);
        }

        /// <summary>
        /// Uses the organism's neural system with a threshold of zero.
        /// </summary>
        public Neuron(IOrganism organism, Guid guid)
            : this(0, organism.NeuralSystem, guid)
        {
        }

        public virtual bool ActivationFunction(uint neuralSystemHB)
        {
            throw new Exception("The method should be overriden by inheriting class");
        }

        public override ICell Mutate(double mutationRate, IOrganism childOrganism)
        {
            // Creates the same concrete type for the child's neural system, keeping the Guid. With
            // probability mutationRate the threshold becomes a random 64-bit value. The new neuron
            // starts with empty synapse collections rather than copies of these.
            return GetType().GetConstructor(new Type[]{typeof(long),typeof(INeuralSystem),typeof(Guid)}).Invoke(
                new object[]{
                    Mutation.Mutate(ThresholdValue, mutationRate),
                    childOrganism.NeuralSystem,
                    Guid
                    }) as INeuron;
        }

        public override void AddCell()
        {
            // Base cell bookkeeping runs before the neuron is added to the neural system; removal
            // follows the same order.
            base.AddCell();
            _neuralSystem.AddNeuron(this);
        }

        public override void DelCell()
        {
            base.DelCell();
            _neuralSystem.DelNeuron(this);
        }

        public void ActivationEventNotifier()
        {
            // Raises the event with null event data, and does nothing when no handler is attached.
            if (ActivationEvent != null)
                ActivationEvent(this, null);
        }

        #region ToString
        public override string ToString(string value)
        {
            StringBuilder b = new StringBuilder();
            b.Append("Threshold Value : ");
            b.Append(ThresholdValue);
            b.Append(Environment.NewLine);
            b.Append("Input Synapes : ");
            b.Append(InputSynapse.Count);
            foreach(ISynapse synapse in InputSynapse)
            {
                b.Append(Environment.NewLine);
                b.Append(synapse.ToString());
            }
            b.Append(Environment.NewLine);
            b.Append("Output Synapes : ");
            b.Append(OutputSynapse.Count);
            foreach(ISynapse synapse in OutputSynapse)
            {
                b.Append(Environment.NewLine);
                b.Append(synapse.ToString());
            }
            return b.ToString();
        }
        #endregion

        /// <summary>
        /// The cell must be an INeuron. Thresholds and both synapse counts must match, but only
        /// output synapses are compared by content.
        /// </summary>
        public override  bool EqualsValueTypes(ICell cell)
        {
            //threshold value
            if (ThresholdValue != (cell as INeuron).ThresholdValue)
                return false;

            //check count
            if (InputSynapse.Count != (cell as INeuron).InputSynapse.Count)
                return false;
            if (OutputSynapse.Count != (cell as INeuron).OutputSynapse.Count)
                return  false;

            //compare values
            foreach (ISynapse synapse in OutputSynapse)
            {
                // Output synapses are paired by Guid rather than by position, so their order in
                // the collections does not matter.
                ISynapse compareWith = (cell as INeuron).OutputSynapse.Find(synapse.Guid);
                if (compareWith == null)
                    return false;
                if (!synapse.EqualsValueTypes(compareWith))
                    return false;
            }

            return true;

        }
    }
}
