namespace GALVENO.Organism
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;
    using GALVENO.Interfaces;

    /// <summary>
    /// 	Base class for all components in 
    /// 	a neural system.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class Neuron : Cell, INeuron, ICell, ISynapticConnection, IDisposable
    {
        protected static SimEnv _simEnv
        {
            get { return SimEnv.Instance; }
        }

        /// <summary>
        /// Gets or sets the input synapse collection.
        /// </summary>
        /// <value>The input synapse collection of <see cref="ISynapse" />.</value>
        [DataMember()]
        public ISynapseCollection InputSynapse { get; set; }

        /// <summary>
        /// Gets or sets the output synapse collection.
        /// </summary>
        /// <value>The output synapse collection of <see cref="ISynapse" />.</value>
        [DataMember()]
        public ISynapseCollection OutputSynapse { get; set; }

        /// <summary>
        /// Gets or sets the threshold value.
        /// </summary>
        /// <value>The threshold value.</value>
        [DataMember()]
        public long ThresholdValue { get; set; }

        /// <summary>
        /// Gets the summed input value.
        /// </summary>
        /// <value>The summed input value.</value>
        public long SummedInputValue { get; set; }

        /// <summary>
        /// Gets the neural system to which the neuron belongs..
        /// </summary>
        /// <value>The neural system which which the neuron belongs.</value>
        [DataMember()]
        public INeuralSystem NeuralSystem { get; set; }
        
        #region INeuron Members

        public abstract bool ActivationFunction(uint neuralSystemHB);

        public abstract void FireInput(long inputValue);

        public event Action<long> ActivationEvent;

        public event Action ActivationFunctionComplete;

        #endregion

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Neuron"/> class using the
        /// specified <param name=neuralSystem> and <param name="guid">. 
        /// <param name="thresholdValue">
        /// The threshold value of the new
        /// neuron.
        /// </param>
        public Neuron(long thresholdValue, INeuralSystem neuralSystem, Guid guid)
            : base((neuralSystem ?? throw new ArgumentException("NeuralSystem")).Organism, guid)
        {
            ThresholdValue = 0;
            if (neuralSystem == null)
            {
                throw new ArgumentException("NeuralSystem");
            }
            if (guid == Guid.Empty)
            {
                throw new ArgumentException("guid");
            }

            ThresholdValue = thresholdValue;
            NeuralSystem = neuralSystem;
            InputSynapse = new SynapseCollection();
            OutputSynapse = new SynapseCollection();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Neuron"/> class using the
        /// specified <param name=neuralSystem> and <param name="guid">. 
        /// </summary>
        public Neuron(IOrganism organism, Guid guid) : this(0, organism.NeuralSystem, guid) { }

        #region IMutable Members

        /// <summary>
        /// Mutates the current 
        /// <see cref="ICell"/> 
        /// using the specified rate.
        /// </summary>
        /// <param name="mutationRate">
        /// The mutation rate.
        /// </param>
        /// <returns>
        /// The mutated ICell instance.
        /// </returns>
        public override ICell Mutate(double mutationRate, IOrganism childOrganism)
        {
            // Invoke the constructor on the interfaced object to 
            // obtain a new instance of ICell then cast the return object.
            ConstructorInfo ci = GetType().GetConstructor(new Type[] { typeof(long), typeof(INeuralSystem), typeof(Guid) });
            INeuron neuron = ci.Invoke(new object[] { Mutation.MutateCrawlOrLeap(ThresholdValue, mutationRate), childOrganism.NeuralSystem, Guid }) as INeuron;

            // Mutate chromsome and gene collections.
            // Invoke call to create new collection on mutate to new neuron
            // Then foreach child on property call mutate 
            neuron.InputSynapse = new SynapseCollection();
            neuron.OutputSynapse = new SynapseCollection();
            
            foreach (ISynapse synapse in InputSynapse)
            {
                neuron.InputSynapse.Add(synapse.Mutate(mutationRate, childOrganism));
            }

            foreach (ISynapse synapse in OutputSynapse)
            {
                neuron.OutputSynapse.Add(synapse.Mutate(mutationRate, childOrganism));
            }

            return neuron;
        }

        #endregion

        #region IGene Members

        /// <summary>
        /// Adds the to the organism chromosome,
        /// neural system and, if the organism
        /// is live, the MSRB.
        /// </summary>
        public override void AddCell()
        {
            base.AddCell();
            this.NeuralSystem.AddNeuron(this);
        }

        /// <summary>
        /// Deletes the from the chromosome,
        /// neural system and, if the organism
        /// is live, the MSRB.
        /// </summary>
        public override void DelCell()
        {
            base.DelCell();
            this.NeuralSystem.DelNeuron(this);
        }

        #endregion

        public void ActivationEventNotifier(long summedInputValue)
        {
            if (ActivationEvent != null)
            {
                ActivationEvent(summedInputValue);
            }
        }

        public void RaiseActivationFunctionComplete()
        {
            if (ActivationFunctionComplete != null)
            {
                ActivationFunctionComplete();
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            ActivationEvent = null;
            ActivationFunctionComplete = null;
        }

        #endregion

        /// <summary>
        /// Creates an <see cref="System.String"/>
        /// from a <see cref="Neuron"/>
        /// with pretty format.
        /// </summary>
        /// <param name="value">
        /// Format string to apply to the output.
        /// </param>
        /// <returns>
        /// A string representing the instance.
        /// </returns>
        public override string ToString(string value)
        {
            StringBuilder retVal = new StringBuilder();
            retVal.Append("Threshold Value : ");
            retVal.Append(this.ThresholdValue);

            retVal.Append(Environment.NewLine);
            retVal.Append("Input Synapes : ");
            retVal.Append(InputSynapse.Count);
            foreach (ISynapse synapse in this.InputSynapse)
            {
                retVal.Append(Environment.NewLine);
                retVal.Append(synapse.ToString());
            }

            retVal.Append(Environment.NewLine);
            retVal.Append("Output Synapes : ");
            retVal.Append(OutputSynapse.Count);
            foreach (ISynapse synapse in this.OutputSynapse)
            {
                retVal.Append(Environment.NewLine);
                retVal.Append(synapse.ToString());
            }
            return retVal.ToString();
        }

        /// <summary>
        /// value compare threshold value and synapses of the neuron.
        /// </summary>
        public override bool EqualsValueTypes(ICell cell)
        {
            if (this.ThresholdValue != ((INeuron)cell).ThresholdValue)
            {
                return false;
            }
            if (this.InputSynapse.Count != ((INeuron)cell).InputSynapse.Count)
            {
                return false;
            }
            if (this.OutputSynapse.Count != ((INeuron)cell).OutputSynapse.Count)
            {
                return false;
            }
            foreach (ISynapse synapse in this.OutputSynapse)
            {
                ISynapse testSynapse = ((INeuron)cell).OutputSynapse.Find(synapse.Guid);
                if (testSynapse == null)
                {
                    return false;
                }
                if (!synapse.EqualsValueTypes(testSynapse))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
