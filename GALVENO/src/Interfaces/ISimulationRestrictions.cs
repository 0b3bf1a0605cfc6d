/*
 * Hooks that check restrictions on a whole hosting environment and fitness on one organism.
 */
namespace GALVENO.Interfaces
{
    public interface ISimulationRestrictions
    {
        void RestrictionChecking(IHostingEnvironment hostingEnvironment);

        void FitnessChecking(Organism.IOrganism organism);
    }
}
