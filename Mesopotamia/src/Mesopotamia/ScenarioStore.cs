namespace GALVENO.Mesopotamia
{
    using System.Collections.Generic;
    using GALVENO.WebService;

    /// <summary>
    /// Where a scenario is kept: a plain scenario has no store, ScenarioLocalXML and ScenarioGrid
    /// override these with theirs.
    /// </summary>
    public partial class Scenario
    {
        public virtual void Load()
        {
        }

        public virtual void Save()
        {
        }

        public virtual IEnumerable<string> GetScenariosAvailable()
        {
            return new List<string>();
        }

        /// <summary>
        /// The organisms kept for a scenario; null where the store keeps no list.
        /// </summary>
        public virtual ScenarioOrganismCollection GetScenarioOrganisms(string scenarioName, int startIndex, int endIndex)
        {
            return null;
        }
    }
}
