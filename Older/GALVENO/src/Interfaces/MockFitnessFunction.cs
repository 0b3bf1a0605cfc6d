using System.Collections.Generic;

using GALVENO.Genetics;
using GALVENO.Utility;
using GALVENO.Interfaces;
using GALVENO.Interfaces.Collections;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// This is a mock implementation of a fitness function. It is a good template to
    /// follow when implementing your own fitness function.
    /// </summary>
    public class MockFitnessFunction : IFitnessFunction
    {
        /// <summary>
        /// Updates the ranking that will be used when ordering the
        /// population. Typically will call CaclulateFitness for
        /// updating organisms ranking.
        /// </summary>
        /// <param name="organisms">The population of organisms to update.</param>
        public void UpdateOrganisms(IOrganismCollection organisms)
        {
        }

        /// <summary>
        /// Using a tournament selection model, this method will return the fittest
        /// of the population.
        /// </summary>
        /// <param name="organisms">The population of organisms to run the tournment against.</param>
        /// <returns>A list of the fittest organisms based on their tournment selection
        ///  criteria. Typically, this will return a collection of a single top
        ///  fittest organism.</returns>
        public List<IOrganism> Fittest(IOrganismCollection organisms)
        {
            return new List<IOrganism>(organisms);
        }

        /// <summary>
        /// The heart beat of the organism. Will be called in a regular interval
        /// by the environment. In general, will update the energy amounts of the
        /// organisms and update and current fitness  ranking.
        /// </summary>
        /// <param name="organism">The organism to evaluate.</param>
        public void Heartbeat(IOrganism organism)
        {
            organism.Energy += 1;
        }

        /// <summary>
        /// A function to evaluate and return the current fitness of the organism.
        /// </summary>
        /// <param name="organism">The organism to calculate the fitness of.</param>
        /// <returns>The currnt fitness ranking of the oranism.</returns>
        public long EvaluateFitness(IOrganism organism)
        {
            return 0;
        }
    }
}
