/*
 * Serializable wrapper around a list of ScenarioOrganism; the list stays null until assigned.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using GALVENO.Utils;

namespace GALVENO.WebService
{

    [DataContract]
    public class ScenarioOrganismCollection
    {
        [DataMember]
        public List<ScenarioOrganism> Organisms { get; set; }
    }
}
