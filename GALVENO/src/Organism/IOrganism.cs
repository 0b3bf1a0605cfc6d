/*
 * An organism ties DNA, cells and a neural system to a hosting environment, and ActiveState tracks
 * its lifecycle. It carries energy and CIET values with their initial counterparts, a BM energy
 * and a fitness value. Events cover energy, heartbeat, registration, birth and location changes,
 * with matching methods for heartbeat, registration, birth and location. It also exposes its
 * synapse IO manifest with lookups by binding name or Guid, and Terminate and TerminateAndDestroy
 * each take a reason.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    #region Enums

    public enum ActiveState
    {
        Process,
        Ignore,
        Inactive,
        PendingDeletion,
        Dead
    }

    #endregion

    public interface IOrganism : IDisposable
    {
        IDNA DNA { get; set; }

        Guid Guid { get; }

        SynchronizedCollection<IOrganism> ParentOrganisms { get; }

        /// <summary>
        /// Both energy events share the SynapseIODelegate shape, so each handler receives one long
        /// value.
        /// </summary>
        event SynapseIODelegate EnergyChangeEvent;
        event SynapseIODelegate EnergySetEvent;

        event Action HeartbeatChangeEvent;

        event Action RegistrationChangeEvent;

        event Action BornChangeEvent;

        event Action<ILocation> LocationChangeEvent;

        INeuralSystem NeuralSystem { get; set; }

        void Heartbeat();

        void LocationChange(ILocation location);

        void RegistrationChange();

        void BornChange();

        void Terminate(string reason);

        void TerminateAndDestroy(string reason);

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

        ICell Zygote();

        ReadOnlyCollection<SynapseIO> GetIOManifest();

        SynapseIO GetSynapseIO(string bindingName);

        SynapseIO GetSynapseIO(Guid guid);
    }
}
