using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace GALVENO
{
    /// <summary>
    /// Action Delegate used in RegisterActors to allow organisms to be unregistered when dying
    /// </summary>
    /// <param></param>
    public delegate void ActionOrganismDelegate(Interfaces.IOrganism organism);
}

namespace GALVENO.Interfaces
{
    /// <summary>
    /// ActiveState defines Heartbeat attributes of a Cell or Organism
    /// Uncontrolled cells or organisms with no core control cell can be set to ignore
    /// </summary>
    public enum ActiveState
    {
        /// <summary>
        /// Process heartbeat initiated with method bypass index 0
        /// </summary>
        Process,
        /// <summary>
        /// Ignore heartbeat initiated with method bypass index 1
        /// </summary>
        Ignore
    }
}
