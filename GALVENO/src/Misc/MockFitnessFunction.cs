/*
 * Placeholder fitness function: UpdateOrganisms does nothing and evaluation always returns 0, so
 * only Fittest changes organism state.
 */
using System.Collections.Generic;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Misc
{
    public class MockFitnessFunction : IFitnessFunction
    {
        public void UpdateOrganisms(IOrganismCollection organisms)
        {
        }

        public List<IOrganism> Fittest(IOrganismCollection organisms)
        {
            foreach (var organism in organisms)
            {
                // Fitness becomes the organism's initial CIET, so order and values reflect only
                // that starting figure.
                organism.FitnessValue = organism.InitCIET;
            }

            // Returns every organism, unsorted, in a new list, so callers can add or remove
            // entries without touching the collection.
            return new List<IOrganism>(organisms);
        }

        public long EvaluateFitnessAndUpdateInternalFitnessValue(IOrganism organism)
        {
            return 0;
        }
    }
}
