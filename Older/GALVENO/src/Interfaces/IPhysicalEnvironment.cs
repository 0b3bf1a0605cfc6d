using System;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// Represents an object who's sole purpose in life is to act as an end point 
    /// for and input or output Synapse.
    /// </summary>
    public interface IPhysicalEnvironment
    {
        /// <summary>
        /// The Hosting Environment calls ME when som one adds a new Synapse
        /// with an IO tag to it.  The Reason being so the Host can register
        /// the input output Synapse.
        /// </summary>
        void BindSynapseIO(ISynapse synapse, IOrganism organism);


        /// <summary>
        /// The Hosting Environment calls ME when som one deletes Synapse
        /// with an IO tag to it.  The Reason being so the Host can register
        /// the input output Synapse and clean up any dangleing pointers
        /// </summary>
        void UnBindSynapseIO(ISynapse synapse, IOrganism organism);

        /// <summary>
        /// Allows one to have a second object (or stuff) associated with
        /// the Entity.  Via a BaseObject.
        /// </summary>
        Object BaseObject { get; set; }


        /// <summary>
        /// The organism owner
        /// </summary>
        IOrganism Organism { get; set; }

        /// <summary>
        /// Called to cleanup entity, break event listeners, so the Host can remove
        /// organisms for GC
        /// </summary>
        void Cleanup();
    }

}
