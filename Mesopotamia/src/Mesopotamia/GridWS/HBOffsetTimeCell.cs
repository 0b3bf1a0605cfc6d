using System;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.Diagnostics;

using System.Runtime.Serialization;

namespace GALVENO.Mesopotamia.GridWS
{
    using GALVENO.Organism;

    [Serializable]
    [KnownType(typeof(string[]))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(Organism))]
    [KnownType(typeof(OrganismCollection))]
    [KnownType(typeof(DNA))]
    [KnownType(typeof(Chromosome))]
    [KnownType(typeof(ChromosomeCollection))]
    [KnownType(typeof(Gene))]
    [KnownType(typeof(GeneCollection))]
    [KnownType(typeof(GeneReproduction))]
    [KnownType(typeof(GeneReproductionAsexual))]
    [KnownType(typeof(GeneCellular))]
    [KnownType(typeof(Cell))]
    [KnownType(typeof(CellCollection))]
    [KnownType(typeof(Amoeba))]
    [KnownType(typeof(iRobot))]
    [KnownType(typeof(Location))]
    [KnownType(typeof(Neuron))]
    [KnownType(typeof(NeuronCollection))]
    [KnownType(typeof(StepNeuron))]
    [KnownType(typeof(Synapse))]
    [KnownType(typeof(SynapseCollection))]
    [KnownType(typeof(SimpleSynapse))]
    [KnownType(typeof(SimpleNeuralSystem))]
    [KnownType(typeof(SynapseIO))]
    [KnownType(typeof(SynapseIO[]))]
    [KnownType(typeof(IOSynapseValue))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(ComparisonType))]
    [KnownType(typeof(HBOffsetTime))]
    [KnownType(typeof(Requirement))]
    [KnownType(typeof(RequirementCollection))]
    [KnownType(typeof(Scenario))]
    [KnownType(typeof(ScenarioLocalXML))]
    [KnownType(typeof(ScenarioGrid))]
    [KnownType(typeof(Scenario.ScenarioEntityRequirements))]
    [KnownType(typeof(MSRBHost))]
    [KnownType(typeof(DALList))]
    [KnownType(typeof(LearningRule))]
    [KnownType(typeof(UseItOrLoseIt))]
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "HBOffsetTimeCell", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism")]
    public class HBOffsetTimeCell : HBOffsetTime
    {
        [OptionalField]
        private object CellField;

        [DataMember]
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
