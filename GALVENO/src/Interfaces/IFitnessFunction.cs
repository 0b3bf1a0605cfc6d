using System.Collections.Generic;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IFitnessFunction
    {
        void UpdateOrganisms(IOrganismCollection organisms);

        List<IOrganism> Fittest(IOrganismCollection organisms);

        /// <summary>
        /// Only updates internally the fitness value of the provided organism
        /// </summary>
        /// <param name="organism"></param>
        /// <returns>Organisms latest fitness value</returns>
        long EvaluateFitnessAndUpdateInternalFitnessValue(IOrganism organism);
    }
}
