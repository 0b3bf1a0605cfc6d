/*
 * Top-level simulation host holding the organism collection, the restriction and fitness
 * strategies, the scenario and the physical-environment bridge. It also exposes read-only timing:
 * start time, lag and the system heartbeat. Start begins the run, BoundsChecking judges one
 * organism, and RegisterPhysicalCell takes a cell with its ActionType.
 */
using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IHostingEnvironment
    {
        IOrganismCollection Organisms { get; set; }

        ISimulationRestrictions Simulation { get; set; }

        IFitnessFunction FitnessFunction { get; set; }

        TimeSpan HBOrganismCollectionMin { get; set; }

        IScenario EnvironmentScenario { get; set; }

        bool BoundsChecking(IOrganism organism);

        string ProcessingState { get; set; }

        IHostingEnvironmentPhysical HostingEnvironmentPhysical { get; set; }

        TimeSpan LagTime { get; }

        uint SystemHeartBeat { get; }

        DateTime StartTime { get; }

        string VersionInformation { get; }

        void Start();

        void RegisterPhysicalCell(ICell _cell, ActionType _actionType);
    }
}
