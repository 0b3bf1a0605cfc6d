using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace GALVENO.Interfaces.GridWS
{
    [Serializable]
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "LearningRule", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism", IsReference = true)]
    [KnownType(typeof(RequirementCollection))]
    [KnownType(typeof(Chromosome))]
    [KnownType(typeof(SimpleNeuralSystem))]
    [KnownType(typeof(CellCollection))]
    [KnownType(typeof(DALList))]
    [KnownType(typeof(UseItOrLoseIt))]
    [KnownType(typeof(Scenario))]
    [KnownType(typeof(ScenarioLocalXML))]
    [KnownType(typeof(ScenarioGrid))]
    [KnownType(typeof(Scenario.ScenarioEntityRequirements))]
    [KnownType(typeof(MSRBHost))]
    [KnownType(typeof(string[]))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(ComparisonType))]
    [KnownType(typeof(SynapseIO[]))]
    [KnownType(typeof(SynapseIO))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(Organism))]
    [KnownType(typeof(OrganismCollection))]
    [KnownType(typeof(GeneCollection))]
    [KnownType(typeof(DNA))]
    [KnownType(typeof(Location))]
    [KnownType(typeof(Cell))]
    [KnownType(typeof(ChromosomeCollection))]
    [KnownType(typeof(NeuronCollection))]
    [KnownType(typeof(SynapseCollection))]
    [KnownType(typeof(StepNeuron))]
    [KnownType(typeof(Neuron))]
    [KnownType(typeof(HBOffsetTime))]
    [KnownType(typeof(Requirement))]
    [KnownType(typeof(HBOffsetTimeCell))]
    [KnownType(typeof(IOSynapseValue))]
    [KnownType(typeof(iRobot))]
    [KnownType(typeof(Amoeba))]
    [KnownType(typeof(GeneReproductionAsexual))]
    [KnownType(typeof(GeneReproduction))]
    [KnownType(typeof(Gene))]
    [KnownType(typeof(GeneCellular))]
    [KnownType(typeof(SimpleSynapse))]
    [KnownType(typeof(Synapse))]
    public class LearningRule : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private Guid GuidField;

        [OptionalField]
        private double _gainLearningRateField;

        [OptionalField]
        private double _lossLearningRateField;

        [OptionalField]
        private object _synapseField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public Guid Guid
        {
            get { return GuidField; }
            set
            {
                if (!GuidField.Equals(value))
                {
                    GuidField = value;
                    RaisePropertyChanged("Guid");
                }
            }
        }

        [DataMember]
        public double _gainLearningRate
        {
            get { return _gainLearningRateField; }
            set
            {
                if (!_gainLearningRateField.Equals(value))
                {
                    _gainLearningRateField = value;
                    RaisePropertyChanged("_gainLearningRate");
                }
            }
        }

        [DataMember]
        public double _lossLearningRate
        {
            get { return _lossLearningRateField; }
            set
            {
                if (!_lossLearningRateField.Equals(value))
                {
                    _lossLearningRateField = value;
                    RaisePropertyChanged("_lossLearningRate");
                }
            }
        }

        [DataMember]
        public object _synapse
        {
            get { return _synapseField; }
            set
            {
                if (!ReferenceEquals(_synapseField, value))
                {
                    _synapseField = value;
                    RaisePropertyChanged("_synapse");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "Synapse", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism", IsReference = true)]
    [KnownType(typeof(NeuronCollection))]
    [KnownType(typeof(Cell))]
    [KnownType(typeof(DALList))]
    [KnownType(typeof(Scenario))]
    [KnownType(typeof(ScenarioLocalXML))]
    [KnownType(typeof(ScenarioGrid))]
    [KnownType(typeof(Scenario.ScenarioEntityRequirements))]
    [KnownType(typeof(MSRBHost))]
    [KnownType(typeof(string[]))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(ComparisonType))]
    [KnownType(typeof(SynapseIO[]))]
    [KnownType(typeof(SynapseIO))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(Organism))]
    [KnownType(typeof(OrganismCollection))]
    [KnownType(typeof(GeneCollection))]
    [KnownType(typeof(RequirementCollection))]
    [KnownType(typeof(DNA))]
    [KnownType(typeof(SimpleNeuralSystem))]
    [KnownType(typeof(CellCollection))]
    [KnownType(typeof(Location))]
    [KnownType(typeof(ChromosomeCollection))]
    [KnownType(typeof(SimpleSynapse))]
    [KnownType(typeof(SynapseCollection))]
    [KnownType(typeof(StepNeuron))]
    [KnownType(typeof(Neuron))]
    [KnownType(typeof(HBOffsetTime))]
    [KnownType(typeof(Requirement))]
    [KnownType(typeof(HBOffsetTimeCell))]
    [KnownType(typeof(IOSynapseValue))]
    [KnownType(typeof(iRobot))]
    [KnownType(typeof(Amoeba))]
    [KnownType(typeof(GeneReproductionAsexual))]
    [KnownType(typeof(GeneReproduction))]
    [KnownType(typeof(Gene))]
    [KnownType(typeof(GeneCellular))]
    [KnownType(typeof(Chromosome))]
    [KnownType(typeof(UseItOrLoseIt))]
    [KnownType(typeof(LearningRule))]
    public class Synapse : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string BindingNameField;

        [OptionalField]
        private Guid GuidField;

        [OptionalField]
        private double InitInputWeightField;

        [OptionalField]
        private long InputWaitField;

        [OptionalField]
        private object LearningRuleField;

        [OptionalField]
        private long OutputHoldField;

        [OptionalField]
        private object _neuralSystemField;

        [OptionalField]
        private object _sourceNeuronField;

        [OptionalField]
        private object _targetNeuronField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public string BindingName
        {
            get { return BindingNameField; }
            set
            {
                if (!ReferenceEquals(BindingNameField, value))
                {
                    BindingNameField = value;
                    RaisePropertyChanged("BindingName");
                }
            }
        }

        [DataMember]
        public Guid Guid
        {
            get { return GuidField; }
            set
            {
                if (!GuidField.Equals(value))
                {
                    GuidField = value;
                    RaisePropertyChanged("Guid");
                }
            }
        }

        [DataMember]
        public double InitInputWeight
        {
            get { return InitInputWeightField; }
            set
            {
                if (!InitInputWeightField.Equals(value))
                {
                    InitInputWeightField = value;
                    RaisePropertyChanged("InitInputWeight");
                }
            }
        }

        [DataMember]
        public long InputWait
        {
            get { return InputWaitField; }
            set
            {
                if (!InputWaitField.Equals(value))
                {
                    InputWaitField = value;
                    RaisePropertyChanged("InputWait");
                }
            }
        }

        [DataMember]
        public object LearningRule
        {
            get { return LearningRuleField; }
            set
            {
                if (!ReferenceEquals(LearningRuleField, value))
                {
                    LearningRuleField = value;
                    RaisePropertyChanged("LearningRule");
                }
            }
        }

        [DataMember]
        public long OutputHold
        {
            get { return OutputHoldField; }
            set
            {
                if (!OutputHoldField.Equals(value))
                {
                    OutputHoldField = value;
                    RaisePropertyChanged("OutputHold");
                }
            }
        }

        [DataMember]
        public object _neuralSystem
        {
            get { return _neuralSystemField; }
            set
            {
                if (!ReferenceEquals(_neuralSystemField, value))
                {
                    _neuralSystemField = value;
                    RaisePropertyChanged("_neuralSystem");
                }
            }
        }

        [DataMember]
        public object _sourceNeuron
        {
            get { return _sourceNeuronField; }
            set
            {
                if (!ReferenceEquals(_sourceNeuronField, value))
                {
                    _sourceNeuronField = value;
                    RaisePropertyChanged("_sourceNeuron");
                }
            }
        }

        [DataMember]
        public object _targetNeuron
        {
            get { return _targetNeuronField; }
            set
            {
                if (!ReferenceEquals(_targetNeuronField, value))
                {
                    _targetNeuronField = value;
                    RaisePropertyChanged("_targetNeuron");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class InboundClient : ClientBase<IInbound>, IInbound
    {
        public InboundClient()
        {
        }

        public InboundClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public InboundClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public InboundClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public InboundClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public void UploadLogs(byte[] bytes, string logName)
        {
            Channel.UploadLogs(bytes, logName);
        }

        public void UploadLogsForUser(byte[] bytes, string logName, int UserID)
        {
            Channel.UploadLogsForUser(bytes, logName, UserID);
        }

        public string GetPreferredScenario(string hostVersion, int UserID)
        {
            return Channel.GetPreferredScenario(hostVersion, UserID);
        }

        public int GetNewUserID(string machineName, string hostVersion)
        {
            return Channel.GetNewUserID(machineName, hostVersion);
        }

        public string[] GetScenarioList(string hostVersion, int UserID)
        {
            return Channel.GetScenarioList(hostVersion, UserID);
        }

        public Scenario LoadScenario(string scenarioName, int UserID)
        {
            return Channel.LoadScenario(scenarioName, UserID);
        }

        public DALList LoadDAL(string scenarioName, int UserID, int organismCount)
        {
            return Channel.LoadDAL(scenarioName, UserID, organismCount);
        }

        public int SaveDAL(string scenarioName, DALList organisms, int UserID)
        {
            return Channel.SaveDAL(scenarioName, organisms, UserID);
        }

        public int Increment(int number)
        {
            return Channel.Increment(number);
        }
    }
}
