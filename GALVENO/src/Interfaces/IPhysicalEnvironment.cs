/*
 * Contract for an organism's physical environment: binding and unbinding synapse input and output
 * for an organism, a base object for derived types, and cleanup.
 */
namespace GALVENO.Interfaces
{
    public interface IPhysicalEnvironment
    {
        void BindSynapseIO(ISynapse synapse, IOrganism organism);
        void UnBindSynapseIO(ISynapse synapse, IOrganism organism);
        /// <summary>
        /// Method for overriding with Derived types consumed by an instance of this interface
        /// Can effectively be used to extend the functionality of the Interface & Object Model
        /// </summary>
        object BaseObject { get; set; }
        IOrganism Organism { get; set; }
        void Cleanup();
    }
}
