namespace GALVENO.Interfaces.GridWS {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseIO))]
    [System.Runtime.Serialization.DataContractAttribute(Name="DNA", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    public partial class DNA : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object ChromosomesField;
        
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
        public object Chromosomes {
            get {
                return this.ChromosomesField;
            }
            set {
                if ((object.ReferenceEquals(this.ChromosomesField, value) != true)) {
                    this.ChromosomesField = value;
                    this.RaisePropertyChanged("Chromosomes");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.StepNeuron))]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleNeuralSystem", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseIO[]))]
    public partial class SimpleNeuralSystem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object OrganismField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object SynapsesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object WaitingNeuralListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object _boundOutputSynapseListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object _executingNeuralListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object _holdingOutputNeuronListField;
        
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
        public object Organism {
            get {
                return this.OrganismField;
            }
            set {
                if ((object.ReferenceEquals(this.OrganismField, value) != true)) {
                    this.OrganismField = value;
                    this.RaisePropertyChanged("Organism");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Synapses {
            get {
                return this.SynapsesField;
            }
            set {
                if ((object.ReferenceEquals(this.SynapsesField, value) != true)) {
                    this.SynapsesField = value;
                    this.RaisePropertyChanged("Synapses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object WaitingNeuralList {
            get {
                return this.WaitingNeuralListField;
            }
            set {
                if ((object.ReferenceEquals(this.WaitingNeuralListField, value) != true)) {
                    this.WaitingNeuralListField = value;
                    this.RaisePropertyChanged("WaitingNeuralList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object _boundOutputSynapseList {
            get {
                return this._boundOutputSynapseListField;
            }
            set {
                if ((object.ReferenceEquals(this._boundOutputSynapseListField, value) != true)) {
                    this._boundOutputSynapseListField = value;
                    this.RaisePropertyChanged("_boundOutputSynapseList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object _executingNeuralList {
            get {
                return this._executingNeuralListField;
            }
            set {
                if ((object.ReferenceEquals(this._executingNeuralListField, value) != true)) {
                    this._executingNeuralListField = value;
                    this.RaisePropertyChanged("_executingNeuralList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object _holdingOutputNeuronList {
            get {
                return this._holdingOutputNeuronListField;
            }
            set {
                if ((object.ReferenceEquals(this._holdingOutputNeuronListField, value) != true)) {
                    this._holdingOutputNeuronListField = value;
                    this.RaisePropertyChanged("_holdingOutputNeuronList");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Location", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    public partial class Location : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float XAxisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float XRadiusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float YAxisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float YRadiusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float ZAxisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float ZRadiusField;
        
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
        public float XAxis {
            get {
                return this.XAxisField;
            }
            set {
                if ((this.XAxisField.Equals(value) != true)) {
                    this.XAxisField = value;
                    this.RaisePropertyChanged("XAxis");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float XRadius {
            get {
                return this.XRadiusField;
            }
            set {
                if ((this.XRadiusField.Equals(value) != true)) {
                    this.XRadiusField = value;
                    this.RaisePropertyChanged("XRadius");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float YAxis {
            get {
                return this.YAxisField;
            }
            set {
                if ((this.YAxisField.Equals(value) != true)) {
                    this.YAxisField = value;
                    this.RaisePropertyChanged("YAxis");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float YRadius {
            get {
                return this.YRadiusField;
            }
            set {
                if ((this.YRadiusField.Equals(value) != true)) {
                    this.YRadiusField = value;
                    this.RaisePropertyChanged("YRadius");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ZAxis {
            get {
                return this.ZAxisField;
            }
            set {
                if ((this.ZAxisField.Equals(value) != true)) {
                    this.ZAxisField = value;
                    this.RaisePropertyChanged("ZAxis");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ZRadius {
            get {
                return this.ZRadiusField;
            }
            set {
                if ((this.ZRadiusField.Equals(value) != true)) {
                    this.ZRadiusField = value;
                    this.RaisePropertyChanged("ZRadius");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DALList))]
    [System.Runtime.Serialization.DataContractAttribute(Name="Cell", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleSynapse))]
    public partial class Cell : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid GuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object OrganismField;
        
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
        public object Organism {
            get {
                return this.OrganismField;
            }
            set {
                if ((object.ReferenceEquals(this.OrganismField, value) != true)) {
                    this.OrganismField = value;
                    this.RaisePropertyChanged("Organism");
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
}
