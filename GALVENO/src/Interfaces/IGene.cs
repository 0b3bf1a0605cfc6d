using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// The control logic - for a cell
    /// </summary>
    public interface IGene
    {
        Guid Guid { get; set; }

        IOrganism Organism { get; set;  }

        /// <summary>
        /// What action should this gene (or genome) do?
        /// </summary>
        ActionType ActionType { get; set; }

        bool Actioned { get; set; }

        IRequirementCollection Requirements { get; set; }

        bool Actionable();

        void Action();

        IGene Mutate(double mutationRate, IOrganism childOrganism);

        bool EqualsValueTypes(IGene gene);
    }
}
