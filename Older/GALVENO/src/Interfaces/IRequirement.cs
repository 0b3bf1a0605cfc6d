using System;

namespace GALVENO.Interfaces
{
    public interface IRequirement
    {
        Guid Guid { get; set; }

        /// <summary>
        /// Testing method which describes if the Organism applying to our
        /// enviroment is fit.  Fitness is determined on a per scenario basis.
        /// </summary>
        /// <returns>True if the Organism is fit to enter the Scenario.</returns>
        Boolean State();

        IRequirement Mutate(double mutationRate, IOrganism childOrganism);

        ComparisonType ComparisonType { get; set; }

        bool EqualsValueTypes(IRequirement requirement);
    }
}
