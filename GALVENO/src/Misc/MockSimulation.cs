/*
 * Placeholder restrictions whose restriction and fitness checks have empty bodies, so calling them
 * changes nothing.
 */
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Misc
{
    public class MockSimulation : ISimulationRestrictions
    {
        #region ISimulationRestrictions Members

        public void RestrictionChecking(IHostingEnvironment hostingEnvironment)
        {
            
        }

        public void FitnessChecking(IOrganism organism)
        {
            
        }

        #endregion
    }
}
