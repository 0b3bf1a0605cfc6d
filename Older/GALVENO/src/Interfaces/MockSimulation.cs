using GALVENO.Interfaces;

namespace GALVENO.Interfaces
{
    public class MockSimulation : ISimulationRestrictions
    {
        /// <summary>
        /// Performs restriction checking on the environment. For example if not allowed
        /// to collide with other objects, the body would be expanded to include looking
        /// for collisions and disallowing them.
        /// </summary>
        /// <param name="hostingEnvironment"></param>
        public void RestrictionChecking(IHostingEnvironment hostingEnvironment)
        {
        }

        /// <summary>
        /// Checks the fitness of the passed in organism. Typically, called in
        /// the Heartbeat of an organism.
        /// </summary>
        /// <param name="organism"></param>
        public void FitnessChecking(IOrganism organism)
        {
        }
    }
}
