/*
 * Declares checks over a whole hosting environment and over single organisms.
 */
using System.ServiceModel;

namespace GALVENO.Interfaces
{
    public interface ISimulationRestrictions
    {
        void RestrictionChecking(IHostingEnvironment hostingEnvironment);
        void FitnessChecking(IOrganism organism);
     
    }
}
