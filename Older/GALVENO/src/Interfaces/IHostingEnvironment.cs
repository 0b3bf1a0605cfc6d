using System;
using System.ServiceModel;

namespace GALVENO.Interfaces
{
    ///<summary>
    ///High level Hosting Enviroment
    ///</summary> 
    public interface IHostingEnvironment
    {
        ///<summary>
        ///Collection containing Organism objects
        ///</summary>
        IOrganismCollection Organisms { get; set; }

        ///<summary>
        ///Sets and Gets the Simulation Restictions object for enforcing rules over Organism fitness
        ///</summary>
        ISimulationRestrictions Simulation { get; set; }

        ///<summary>
        ///Sets and gets the users fitness function used for Organism fitness evaluation
        ///</summary>
        IFitnessFunction FitnessFunction { get; set; }

        /// <summary>
        /// Set and get the minimum amount of time between host beats
        /// </summary>
        TimeSpan HBOrganismCollectionMin { get; set; }

        /// <summary>
        /// Controls breakpoint behavior.
        /// When true the Host will close and process kill itself.
        /// When false the host will Pause and await Unpause.
        /// </summary>
        bool BreakExit { get; set; }

        /// <summary>
        /// Scenario that is currently loaded.
        /// </summary>
        IScenario EnvironmentScenario { get; set; }

        /// <summary>
        /// Checks to see if an Organism has gone beyond the set bounds of the Environment.
        /// </summary>
        Boolean BoundsChecking(IOrganism organism);

        ///<summary>
        ///Text to describe the current processing state
        ///</summary>
        string ProcessingState { get; set; }

        ///<summary>
        ///Interface to expose the Hosting Environment's CenterStage
        ///</summary>
        IHostingEnvironmentPhysical HostingEnvironmentPhysical { get; set; }

        /// <summary>
        /// Amount of time between the last 2 higher frequency organism collection heartbeats.
        /// </summary>
        TimeSpan LagTime { get;set; }

        /// <summary>
        /// LowLevelSupport timer heartbeat count.
        /// </summary>
        uint SystemHeartBeat { get; }

        /// <summary>
        /// DateTime that the Host was started.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Set by the UserInterface thread to ask the Hosting Environment
        /// thread to Pause when possible
        /// </summary>
        bool PauseRequest { get; set; }

        /// <summary>
        /// Text containing the version number of DLL's in use by the Hosting Environment
        /// </summary>
        string VersionInformation { get; }

        ///<summary>
        ///Runs the Simulation (CI Imitation)
        ///</summary>
        void Start();

        void RegisterPhysicalCell(ICell _cell, ActionType _actionType);
    }
}
