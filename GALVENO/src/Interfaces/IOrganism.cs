/*
 * Contract for one organism: its DNA, identifying Guid, parents, neural system, cells, location
 * and hosting environment, plus energy, CIET and fitness values. Energy changes and assignments
 * are announced through EnergyDelegate events, and heartbeat, registration and birth changes
 * through parameterless action events, alongside the Heartbeat, RegistrationChange and BornChange
 * methods. ActiveState decides whether a heartbeat is processed or ignored.
 */
using System.Collections.Generic;

namespace GALVENO.Interfaces
{    /// <summary>
    /// Organism Interface
    /// Local State Variables
    /// </summary>
    public interface IOrganism
    {
        IDNA DNA { get; set; }
        System.Guid Guid { get; set; }              // Persistent Guid assignated to an Organism out of all other active organisms
        /// <summary>
        /// Getter only, so callers change the parent list's contents rather than replace it;
        /// SynchronizedCollection locks each individual operation.
        /// </summary>
        SynchronizedCollection<IOrganism> ParentOrganisms { get; }
        event EnergyDelegate EnergyChangeEvent;  // Event handler for subscription based notification of change to the energy level
        event EnergyDelegate EnergySetEvent;      // Event Handler For subscription based notification of an assignment to the energy level
        event System.Action HeartbeatChangeEvent;       // Event Handler For subscription based notification of a change in Heartbeat
        event System.Action RegistrationChangeEvent;    // Event Handler For subscription based notification of a change in Registration
        event System.Action BornChangeEvent;            // Event Handler For subscription based notification of a born change
        INeuralSystem NeuralSystem { get; set; }
        void Heartbeat();                           // Organism Heartbeat
        void RegistrationChange();                  // Organism Stipulated change to registration
        void BornChange();                          // Organism Stipulated Born has occured
        void Terminate(string reason);
        void TerminateAndDestroy(string reason);
        ActiveState ActiveState { get; set; }       // Controls Reaction to Heartbeat
        long Energy { get; set; }             // Energy Level
        long InitEnergy { get; set; }         // InitEnergy Level set at constructor
        long BMEnergy { get; set; }           // Basic Metabolic Energy Level   
        long CIET { get; set; }               // CIET Level
        long InitCIET { get; set; }           // InitCI Level set at constructor
        long FitnessValue { get; set; }
        uint HeartbeatCount { get; set; }
        IHostingEnvironment HostingEnvironment { get; set; }
        ILocation Location { get; set; }            // Location within Environment
        bool LocationDirty { get; set; }            // When True Axis has changed position somewhere in the tree
        IOrganismCollection Organisms { get; set; }
        ICellCollection Cells { get; set; }
        /// <summary>
        /// Read-only here, unlike most members; BornChange is the method this contract declares for
        /// a birth.
        /// </summary>
        bool Born { get; }
        bool EqualsValueTypes(IOrganism organism);
    }
}
