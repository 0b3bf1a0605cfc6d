using System;
using System.Collections.ObjectModel;

namespace GALVENO.Interfaces
{
    ///<summary>
    ///Specializes ICell intended for physical and Hosting Environment use
    ///</summary> 
    public interface IPhysical : ICell
    {
        /// <summary>
        /// ReadOnlyCollection keeping track on which Synapse are Input and Output.
        /// </summary>
        ReadOnlyCollection<SynapseIO> IOManifest { get; }

        /// <summary>
        /// InternalHeartbeat is a special heartbeat reserved for
        /// scenario specific use.
        /// </summary>
        void InternalHeartbeat();
    }
    
}
