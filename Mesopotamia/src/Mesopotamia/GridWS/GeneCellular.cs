using System;

namespace GALVENO.Mesopotamia.GridWS
{
    using GALVENO.Organism;

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UseItOrLoseIt))]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GeneCellular", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism")]
    public class GeneCellular : Gene
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object CellField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Cell
        {
            get
            {
                return this.CellField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CellField, value) != true))
                {
                    this.CellField = value;
                    this.RaisePropertyChanged("Cell");
                }
            }
        }
    }
}
