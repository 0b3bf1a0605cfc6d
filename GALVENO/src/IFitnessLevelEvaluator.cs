/*
 * Contract for per-organism fitness levels: updating strength, deciding promotion to the next
 * level, removal, and text output.
 */
using GALVENO.Organism;

namespace GALVENO
{
    public interface IFitnessLevelEvaluator
    {
        void UpdateStrength(IOrganism organism);

        bool UpgradeToNextLevel(IOrganism organism);

        void RemoveOrganism(IOrganism organism);

        string ToString(IOrganism organism);
    }
}
