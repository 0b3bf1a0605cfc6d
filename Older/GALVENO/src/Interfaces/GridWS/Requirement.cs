namespace GALVENO.Interfaces.GridWS {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Requirement", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.HBOffsetTimeCell))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALVENO.Interfaces.GridWS.SimpleSynapse))]
    public class Requirement : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GALVENO.Interfaces.GridWS.ComparisonType ComparisonTypeField;
        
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
        public GALVENO.Interfaces.GridWS.ComparisonType ComparisonType {
            get {
                return this.ComparisonTypeField;
            }
            set {
                if ((this.ComparisonTypeField.Equals(value) != true)) {
                    this.ComparisonTypeField = value;
                    this.RaisePropertyChanged("ComparisonType");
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
