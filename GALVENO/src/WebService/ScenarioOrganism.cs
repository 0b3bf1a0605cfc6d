/*
 * WCF data contract summarising one scenario organism: its Guid, timestamp, energy, fitness,
 * initial CIET and counts of chromosomes, genes, neurons and synapses. Under
 * DataContractSerializer, only the DataMember properties are serialized.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using GALVENO.Organism;

namespace GALVENO.WebService
{
    [DataContract]
    public class ScenarioOrganism
    { 
        [DataMember] public Guid Guid { get; set; }

        [DataMember] public int ChromosomesCount { get; set; }

        [DataMember] public DateTimeOffset DateTimeStamp { get; set; }

        [DataMember] public long Energy { get; set; }

        [DataMember] public long Fitness { get; set; }

        [DataMember] public int GenesCount { get; set; }

        [DataMember] public int NeuronsCount { get; set; }

        [DataMember] public int SynapseCount { get; set; }

        [DataMember] public long InitCIET { get; set; }
    }
}
