/*
 * Declares an organism that a host drives through Heartbeat and ends through Terminate or
 * TerminateAndDestroy, each taking a reason string. It ties DNA, neural system, cells, location
 * and hosting environment to energy, fitness and heartbeat counters.
 */
using System;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    public interface IOrganism
    {
        void Heartbeat();
        void Terminate(string reason);
        void TerminateAndDestroy(string reason);

        IDNA DNA { get; set; }
        Guid Guid { get; set; }
        /// <summary>
        /// Get-only, so callers change this synchronized collection's contents rather than replace
        /// it.
        /// </summary>
        SynchronizedCollection<IOrganism> ParentOrganisms { get; }
        INeuralSystem NeuralSystem { get; set; }

        ActiveState ActiveState { get; set; }
        long Energy { get; set; }
        long InitEnergy { get; set; }
        long BMEnergy { get; set; }
        long CIET { get; set; }
        long InitCIET { get; set; }
        long FitnessValue { get; set; }
        uint HeartbeatCount { get; set; }

        IHostingEnvironment HostingEnvironment { get; set; }
        ILocation Location { get; set; }
        bool LocationDirty { get; set; }
        IOrganismCollection Organisms { get; set; }
        ICellCollection Cells { get; set; }
        bool Born { get; }

        bool EqualsValueTypes(IOrganism organism);
    }

}
