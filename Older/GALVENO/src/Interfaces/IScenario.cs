using System;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
	public interface IScenario
	{
        string ScenarioName { get; set; }
        
        string ManifestFile { get; set; }

        string HostingEnvironmentVersionInformation{get;}

        /// <summary>
        /// Textual description of the Scenario.
        /// Should include
        ///     What is expected of an organism;
        ///     Objectives of the scenario
        /// </summary>
        String ScenarioDescription { get; set; }
        
        /// <summary>
        /// Maximum allowable X radius for Organism environment entry.
        /// </summary>
        float BoundryXRadiusMax { get; set; }
        /// <summary>
        /// Maximum allowable Y radius for Organism environment entry.
        /// </summary>
        float BoundryYRadiusMax { get; set; }
        /// <summary>
        /// Maximum allowable Z radius for Organism environment entry.
        /// </summary>
        float BoundryZRadiusMax { get; set; }
        
        /// <summary>
        /// XAML string for the fitness function.
        /// </summary>
        string FitnessFunction { get; set; }

        /// <summary>
        /// XAML string for the Simulation/fitness restrictions.
        /// </summary>
		string SimulationRestrictions { get; set; }

		int maxLoadCount { get; set; }

        int maxSaveCount { get; set; }

        /// <summary>
        /// List of organisms that are required to exist in this environment.
        /// </summary>
        List<IScenarioEntityRequirements> RequiredOrganisms { get; set; }

        /// <summary>
        /// List of handmade organisms used for fallback when no external organisms are available.
        /// </summary>
        List<IOrganism> FallBackOrganisms { get; set; }

        /// <summary>
        /// Access to organisms coming from external Data Access Layer (DAL)
        /// </summary>
        IDAL ExternalOrganisms { get; set; }

        void Load();

        void Save();

		///<summary>
		///Compares user organisms to the requirements of the scenario and returns a list
		///of organisms that do not meet the requiements of the scenario.
		///Used mainly for loading new scnearios.
		///</summary>
        SynchronizedCollection<IOrganism> CompareEnvironmentUpdateRequirements(IOrganismCollection organisms, IHostingEnvironment hostingEnvironment);

        /// <summary>
        /// Retreive list of existing scenarios from file system.  Returns names without extentions.
        /// </summary>
        List<string> GetScenariosAvailable();

        bool EqualsValueTypes(IScenario scenario);
    }

	public interface IScenarioEntityRequirements
	{
        IPhysical OrganismType { get; set; }
        List<ILocation> Locations { get; set; }
        bool UseFallBackOnly { get; set; }
    }
}
