namespace GALVENO.Interfaces.GridWS {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HBOffsetTime", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTimeCell))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class HBOffsetTime : GALVENO.Interfaces.GridWS.Requirement {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint HBOffsetField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint HBOffset {
            get {
                return this.HBOffsetField;
            }
            set {
                if ((this.HBOffsetField.Equals(value) != true)) {
                    this.HBOffsetField = value;
                    this.RaisePropertyChanged("HBOffset");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HBOffsetTimeCell", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DALList))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Requirement))]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class HBOffsetTimeCell : GALVENO.Interfaces.GridWS.HBOffsetTime {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object CellField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Cell {
            get {
                return this.CellField;
            }
            set {
                if ((object.ReferenceEquals(this.CellField, value) != true)) {
                    this.CellField = value;
                    this.RaisePropertyChanged("Cell");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IOSynapseValue", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class IOSynapseValue : GALVENO.Interfaces.GridWS.Requirement {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BindingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ThresholdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BindingName {
            get {
                return this.BindingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BindingNameField, value) != true)) {
                    this.BindingNameField = value;
                    this.RaisePropertyChanged("BindingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Threshold {
            get {
                return this.ThresholdField;
            }
            set {
                if ((this.ThresholdField.Equals(value) != true)) {
                    this.ThresholdField = value;
                    this.RaisePropertyChanged("Threshold");
                }
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="iRobot", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    public class iRobot : GALVENO.Interfaces.GridWS.Cell {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GALVENO.Interfaces.GridWS.SynapseIO[] _ioManifestField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALVENO.Interfaces.GridWS.SynapseIO[] _ioManifest {
            get {
                return this._ioManifestField;
            }
            set {
                if ((object.ReferenceEquals(this._ioManifestField, value) != true)) {
                    this._ioManifestField = value;
                    this.RaisePropertyChanged("_ioManifest");
                }
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Amoeba", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class Amoeba : GALVENO.Interfaces.GridWS.Cell {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GALVENO.Interfaces.GridWS.SynapseIO[] _ioManifestField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALVENO.Interfaces.GridWS.SynapseIO[] _ioManifest {
            get {
                return this._ioManifestField;
            }
            set {
                if ((object.ReferenceEquals(this._ioManifestField, value) != true)) {
                    this._ioManifestField = value;
                    this.RaisePropertyChanged("_ioManifest");
                }
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GeneReproduction", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproductionAsexual))]
    public class GeneReproduction : GALVENO.Interfaces.GridWS.Gene {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MutationRateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MutationRate {
            get {
                return this.MutationRateField;
            }
            set {
                if ((this.MutationRateField.Equals(value) != true)) {
                    this.MutationRateField = value;
                    this.RaisePropertyChanged("MutationRate");
                }
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GeneReproductionAsexual", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class GeneReproductionAsexual : GALVENO.Interfaces.GridWS.GeneReproduction {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GeneCellular", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DALList))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Location))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Synapse))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class GeneCellular : GALVENO.Interfaces.GridWS.Gene {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object CellField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Cell {
            get {
                return this.CellField;
            }
            set {
                if ((object.ReferenceEquals(this.CellField, value) != true)) {
                    this.CellField = value;
                    this.RaisePropertyChanged("Cell");
                }
            }
        }
    }
}
