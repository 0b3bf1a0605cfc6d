namespace GALVENO.Mesopotamia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using GALVENO.Interfaces;
    using GALVENO.Utils;
    using GALVENO.WebService;

    /// <summary>
    /// Scenario restrictions:
    ///   i)   Scenario must have at least one iRobot specified

    /// Scenario state at load:
    ///  - FitterDAL contains master organism collection loaded from live DAL with:
    ///     - Organism structure initialized at serialisation from Live DAL
    ///     - Each Organism.Organisms assigned pointing to MSRB
    ///     - Each Organism.HostingEnvironment assigned pointing to msrb
    ///     - FitterDAL sorted by Organism.Creation
    ///  - FallBackOrganisms configured as per scenario file (not part of live organsims)

    /// Scenario Load:
    /// .   Clear MSRB.Organisms.Alive                                              scenario.Load
    /// .   All existing organisms loaded from fitter DAL with Live = false         scenario.Load
    /// .   Flagged as not-live but do not remove Organism.Organisms pointer        RestartHostingEnvironment
    ///         that remains pointing at current working fitter collection
    /// .   Add each Create DAL/Scenario organism into FitterAlive                  RestartHostingEnvironment 
    ///         with Organism.Organisms assigned FitterAlive
    /// .   FitterCollection added to Organisms Alive and set to Live 
    ///     via RestartHostingEnvironment->AddScenarioOrganisms 
    ///     and HostEnv.MSRBAddOrganismsAndSetLive            
    ///         (resetting existing ocll.Alive to Live=false 
    ///         and rebinding to FitterAlive)
    /// .   Scenario bounaries checked against scenario requirements                RestartHostingEnvironment - CompareEnvironmentUpdateRequirements
    /// </summary>
    public class ScenarioLocalXML : Scenario
    {
        public override void Load()
        {
            if (String.IsNullOrEmpty(this.ScenarioName))
            {
                throw new ArgumentException("ScenarioName");
            }
            try
            {
                using (Stream stream = new FileStream(GetScenarioFilePath(), FileMode.Open, FileAccess.Read))
                {
                    DataContractSerializer serializer = new DataContractSerializer(this.GetType());
                    IScenario loadedScenario = (IScenario)serializer.ReadObject(stream);
                    this.CopyScenario(loadedScenario, this);
                }
            }
            catch (Exception ex)
            {
                this.SimEnv.TraceLogger.LogException("Error Loading Scenario", ex);
                throw;
            }
        }
        private string GetScenarioFilePath()
        {
            return Path.Combine(ResourceFolders.UsersResourceFolder(), this.ScenarioName + Globals.ScenarioMatch);
        }

        public override void Save()
        {
            if (String.IsNullOrEmpty(this.ScenarioName))
            {
                throw new ArgumentException("ScenarioName");
            }
            try
            {
                using (Stream stream = new FileStream(GetScenarioFilePath(), FileMode.Create, FileAccess.ReadWrite))
                {

                    DataContractSerializer serializer = new DataContractSerializer(GetType());
                    serializer.WriteObject(stream, this);
                }
            }
            catch (Exception e)
            {
                this.SimEnv.TraceLogger.LogException("Error saving Scenario", e);
                throw;
            }
        }

        public override IEnumerable<string> GetScenariosAvailable()
        {
            List<string> scenarios = new List<string>();

            var scenarioFiles = Directory.GetFiles(ResourceFolders.UsersResourceFolder(), "*" + Globals.ScenarioMatch);
            if (scenarioFiles != null && scenarioFiles.Length > 0)
            {
                foreach (string scenario in scenarioFiles)
                {
                    scenarios.Add(scenario.ToLower().Replace(ResourceFolders.UsersResourceFolder().ToLower() + "\\", "").Replace(Globals.ScenarioMatch, ""));
                }
            }

            return scenarios;
        }
    }
}
