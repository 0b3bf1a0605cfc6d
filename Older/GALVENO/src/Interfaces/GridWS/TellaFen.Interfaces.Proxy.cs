namespace GALVENO.Interfaces.GridWS
{
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MSRBHost", Namespace="http://schemas.datacontract.org/2004/07/CI.Mesopotamia", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DALList))]
    public class MSRBHost : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object OrganismsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool PauseRequestField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ProcessingStateField;

        [System.Runtime.Serialization.OptionalField()]
        private object[] _aliveListField;

        [System.Runtime.Serialization.OptionalField()]
        private long _maxMemThresholdField;

        [System.Runtime.Serialization.OptionalField()]
        private int _memSleepPauseField;

        [System.Runtime.Serialization.OptionalField()]
        private int _pauseRequestSleepField;

        [System.Runtime.Serialization.OptionalField()]
        private long _recoveryMemThresholdField;

        [System.Runtime.Serialization.OptionalField()]
        private long _restartMemThresholdField;

        [System.Runtime.Serialization.OptionalField()]
        private long _safeMemThresholdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Organisms {
            get {
                return this.OrganismsField;
            }
            set {
                if ((object.ReferenceEquals(this.OrganismsField, value) != true)) {
                    this.OrganismsField = value;
                    this.RaisePropertyChanged("Organisms");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PauseRequest {
            get {
                return this.PauseRequestField;
            }
            set {
                if ((this.PauseRequestField.Equals(value) != true)) {
                    this.PauseRequestField = value;
                    this.RaisePropertyChanged("PauseRequest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessingState {
            get {
                return this.ProcessingStateField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessingStateField, value) != true)) {
                    this.ProcessingStateField = value;
                    this.RaisePropertyChanged("ProcessingState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] _aliveList {
            get {
                return this._aliveListField;
            }
            set {
                if ((object.ReferenceEquals(this._aliveListField, value) != true)) {
                    this._aliveListField = value;
                    this.RaisePropertyChanged("_aliveList");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _maxMemThreshold {
            get {
                return this._maxMemThresholdField;
            }
            set {
                if ((this._maxMemThresholdField.Equals(value) != true)) {
                    this._maxMemThresholdField = value;
                    this.RaisePropertyChanged("_maxMemThreshold");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _memSleepPause {
            get {
                return this._memSleepPauseField;
            }
            set {
                if ((this._memSleepPauseField.Equals(value) != true)) {
                    this._memSleepPauseField = value;
                    this.RaisePropertyChanged("_memSleepPause");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _pauseRequestSleep {
            get {
                return this._pauseRequestSleepField;
            }
            set {
                if ((this._pauseRequestSleepField.Equals(value) != true)) {
                    this._pauseRequestSleepField = value;
                    this.RaisePropertyChanged("_pauseRequestSleep");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _recoveryMemThreshold {
            get {
                return this._recoveryMemThresholdField;
            }
            set {
                if ((this._recoveryMemThresholdField.Equals(value) != true)) {
                    this._recoveryMemThresholdField = value;
                    this.RaisePropertyChanged("_recoveryMemThreshold");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _restartMemThreshold {
            get {
                return this._restartMemThresholdField;
            }
            set {
                if ((this._restartMemThresholdField.Equals(value) != true)) {
                    this._restartMemThresholdField = value;
                    this.RaisePropertyChanged("_restartMemThreshold");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _safeMemThreshold {
            get {
                return this._safeMemThresholdField;
            }
            set {
                if ((this._safeMemThresholdField.Equals(value) != true)) {
                    this._safeMemThresholdField = value;
                    this.RaisePropertyChanged("_safeMemThreshold");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SynapseIO", Namespace="http://schemas.datacontract.org/2004/07/CI.Interfaces")]
    public struct SynapseIO : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string bindingNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string descriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string shortNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string bindingName {
            get {
                return this.bindingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.bindingNameField, value) != true)) {
                    this.bindingNameField = value;
                    this.RaisePropertyChanged("bindingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.descriptionField, value) != true)) {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string shortName {
            get {
                return this.shortNameField;
            }
            set {
                if ((object.ReferenceEquals(this.shortNameField, value) != true)) {
                    this.shortNameField = value;
                    this.RaisePropertyChanged("shortName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.DataContractAttribute(Name="Organism", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    public class Organism : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long BMEnergyField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long CIETField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object CellsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object DNAField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FitnessValueField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Guid GuidField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object HostingEnvironmentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long InitEnergyField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object NeuralSystemField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object OrganismsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object[] ParentOrganismsField;

        [System.Runtime.Serialization.OptionalField()]
        private long _energyField;

        [System.Runtime.Serialization.OptionalField()]
        private object _locationField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long BMEnergy {
            get {
                return this.BMEnergyField;
            }
            set {
                if ((this.BMEnergyField.Equals(value) != true)) {
                    this.BMEnergyField = value;
                    this.RaisePropertyChanged("BMEnergy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CIET {
            get {
                return this.CIETField;
            }
            set {
                if ((this.CIETField.Equals(value) != true)) {
                    this.CIETField = value;
                    this.RaisePropertyChanged("CIET");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Cells {
            get {
                return this.CellsField;
            }
            set {
                if ((object.ReferenceEquals(this.CellsField, value) != true)) {
                    this.CellsField = value;
                    this.RaisePropertyChanged("Cells");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object DNA {
            get {
                return this.DNAField;
            }
            set {
                if ((object.ReferenceEquals(this.DNAField, value) != true)) {
                    this.DNAField = value;
                    this.RaisePropertyChanged("DNA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FitnessValue {
            get {
                return this.FitnessValueField;
            }
            set {
                if ((this.FitnessValueField.Equals(value) != true)) {
                    this.FitnessValueField = value;
                    this.RaisePropertyChanged("FitnessValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Guid {
            get {
                return this.GuidField;
            }
            set {
                if ((this.GuidField.Equals(value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object HostingEnvironment {
            get {
                return this.HostingEnvironmentField;
            }
            set {
                if ((object.ReferenceEquals(this.HostingEnvironmentField, value) != true)) {
                    this.HostingEnvironmentField = value;
                    this.RaisePropertyChanged("HostingEnvironment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long InitEnergy {
            get {
                return this.InitEnergyField;
            }
            set {
                if ((this.InitEnergyField.Equals(value) != true)) {
                    this.InitEnergyField = value;
                    this.RaisePropertyChanged("InitEnergy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object NeuralSystem {
            get {
                return this.NeuralSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.NeuralSystemField, value) != true)) {
                    this.NeuralSystemField = value;
                    this.RaisePropertyChanged("NeuralSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Organisms {
            get {
                return this.OrganismsField;
            }
            set {
                if ((object.ReferenceEquals(this.OrganismsField, value) != true)) {
                    this.OrganismsField = value;
                    this.RaisePropertyChanged("Organisms");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] ParentOrganisms {
            get {
                return this.ParentOrganismsField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentOrganismsField, value) != true)) {
                    this.ParentOrganismsField = value;
                    this.RaisePropertyChanged("ParentOrganisms");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long _energy {
            get {
                return this._energyField;
            }
            set {
                if ((this._energyField.Equals(value) != true)) {
                    this._energyField = value;
                    this.RaisePropertyChanged("_energy");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public object _location {
            get {
                return this._locationField;
            }
            set {
                if ((object.ReferenceEquals(this._locationField, value) != true)) {
                    this._locationField = value;
                    this.RaisePropertyChanged("_location");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrganismCollection", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    public class OrganismCollection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object[] AliveField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object[] DeadField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object[] DirtyLocationsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object[] InactiveField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object hostEnvironmentField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] Alive {
            get {
                return this.AliveField;
            }
            set {
                if ((object.ReferenceEquals(this.AliveField, value) != true)) {
                    this.AliveField = value;
                    this.RaisePropertyChanged("Alive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] Dead {
            get {
                return this.DeadField;
            }
            set {
                if ((object.ReferenceEquals(this.DeadField, value) != true)) {
                    this.DeadField = value;
                    this.RaisePropertyChanged("Dead");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] DirtyLocations {
            get {
                return this.DirtyLocationsField;
            }
            set {
                if ((object.ReferenceEquals(this.DirtyLocationsField, value) != true)) {
                    this.DirtyLocationsField = value;
                    this.RaisePropertyChanged("DirtyLocations");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] Inactive {
            get {
                return this.InactiveField;
            }
            set {
                if ((object.ReferenceEquals(this.InactiveField, value) != true)) {
                    this.InactiveField = value;
                    this.RaisePropertyChanged("Inactive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object hostEnvironment {
            get {
                return this.hostEnvironmentField;
            }
            set {
                if ((object.ReferenceEquals(this.hostEnvironmentField, value) != true)) {
                    this.hostEnvironmentField = value;
                    this.RaisePropertyChanged("hostEnvironment");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="GeneCollection", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", ItemName="anyType")]
    public class GeneCollection : System.Collections.Generic.List<object> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="RequirementCollection", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", ItemName="anyType")]
    public class RequirementCollection : System.Collections.Generic.List<object> {
    }
}
