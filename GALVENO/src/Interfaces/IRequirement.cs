/*
 * Requirements are Guid-identified conditions whose State returns a bool. Each is tagged with a
 * ComparisonType of equal to, greater than or less than, and can be mutated for a child organism.
 */
using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public enum ComparisonType	
    {
        Unknown,
        EqualTo,
        GreaterThan,
        LessThan
    }

    public interface IRequirement
    {
        Guid Guid { get; }

        bool State();

        IRequirement Mutate(double mutationRate, IOrganism childOrganism);

        ComparisonType ComparisonType { get; }

        bool EqualsValueTypes(IRequirement requirement);
    }
}
