using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IScenarioEntityRequirements
    {
        IPhysical OrganismType { get; set; }

        List<ILocation> Locations { get; set; }

        /// <summary>
        /// By setting this, the scenario will skip the DAL checks for this IPhysical
        /// </summary>
        bool UseFallBackOnly { get; set; }
    }
}
