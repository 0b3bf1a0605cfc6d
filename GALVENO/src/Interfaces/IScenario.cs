/*
 * A scenario is a named setup with a description and a manifest file name. It holds boundary
 * radius maxima on each axis, the fitness function and simulation restrictions as strings, load
 * and save caps, required and fallback organisms, and an IDAL for external organisms.
 * CompareEnvironmentUpdateRequirements takes the organisms and the host and returns a synchronized
 * organism collection. GetScenarioOrganisms takes a scenario name with a start and an end index.
 */
using System.Collections.Generic;
using GALVENO.Organism;
using GALVENO.WebService;

namespace GALVENO.Interfaces
{
    public interface IScenario
    {
        string ScenarioName { get; set; }

        string ManifestFile { get; set; }

        string HostingEnvironmentVersionInformation { get; }

        string ScenarioDescription { get; set; }

        float BoundryXRadiusMax { get; set; }

        float BoundryYRadiusMax { get; set; }

        float BoundryZRadiusMax { get; set; }

        string FitnessFunction { get; set; }

        string SimulationRestrictions { get; set; }

        int MaxLoadCount { get; set; }

        int MaxSaveCount { get; set; }

        List<IScenarioEntityRequirements> RequiredOrganisms { get; set; }

        List<IOrganism> FallBackOrganisms { get; set; }

        IDAL ExternalOrganisms { get; set; }

        void Load();

        void Save();

        SynchronizedCollection<IOrganism> CompareEnvironmentUpdateRequirements(IOrganismCollection organisms, IHostingEnvironment hostingEnvironment);

        IEnumerable<string> GetScenariosAvailable();

        ScenarioOrganismCollection GetScenarioOrganisms(string scenarioName, int startIndex, int endIndex);

        bool EqualsValueTypes(IScenario scenario);

    }
}
