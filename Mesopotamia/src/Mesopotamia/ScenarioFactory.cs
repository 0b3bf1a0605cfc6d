using System;
using System.Collections.Generic;
using GALVENO.Interfaces;

using GALVENO.Mesopotamia.Properties;
using System.IO;
using GALVENO.Utils;

namespace GALVENO.Mesopotamia
{
    public class ScenarioFactory  
    {

        private readonly ScenarioGrid _sg = new ScenarioGrid();
        private readonly ScenarioLocalXML _sxml = new ScenarioLocalXML();
        private readonly SimEnv _simEnv = SimEnv.Instance;

        /// <summary>
        /// Purpose: Determines whether or not to use local xml or grid based scenario
        /// </summary>
        /// <returns></returns>
        public IScenario GetScenario()
        {
            IScenario scenario;
            if (ScenarioGrid.GridOnline())
            {
                scenario = _sg;
            }
            else
            {
                scenario = _sxml;
            }
            return scenario;
        }
        
        /// <summary>
        /// Purpose: Gets the preferred scenario name from the grid when it is online,
        ///          otherwise from the local resources
        /// </summary>
        public string GetPreferredScenarioName()
        {
            return ScenarioGrid.GridOnline() ? GetPreferredScenarioNameFromGrid() : GetPreferredScenarioNameFromLocalResources();
        }

        /// <summary>
        /// Choose scenario based on the most recently created scenario xml file
        /// </summary>
        /// <returns></returns>
        public string GetPreferredScenarioNameFromLocalResources()
        {
            string preferredScenarioName = null;
            DirectoryInfo resourceFolder =
                new DirectoryInfo(ResourceFolders.UsersResourceFolder());
            FileInfo[] scenarioFiles = resourceFolder.GetFiles("*" + Globals.ScenarioMatch);            
            if (scenarioFiles != null && scenarioFiles.Length > 0)
            {
                DateCompare comparer = new DateCompare();
                System.Array.Sort(scenarioFiles, comparer);
                preferredScenarioName = scenarioFiles[0].Name.ToLower().Replace(Globals.ScenarioMatch, "");
            }
            return preferredScenarioName;
        }        
        
        /// <summary>
        /// Get preferred scenario based on grid services
        /// </summary>
        /// <returns></returns>
        private string GetPreferredScenarioNameFromGrid()
        {
            string preferredScenarioName = null;
            Mesopotamia.WebService.InboundClient proxy = new Mesopotamia.WebService.InboundClient();
            try
            {
                preferredScenarioName = proxy.GetPreferredScenario(
                    _sg.HostingEnvironmentVersionInformation,
                    Settings.Default.UserID).Trim();
            }
            catch
            {
            }
            finally
            {
                if (proxy.State == System.ServiceModel.CommunicationState.Faulted) proxy.Abort(); else proxy.Close();
            }
            return preferredScenarioName;
        }

        /// <summary>
        /// Build comparer object that sorts FileInfo objects by date in descending order
        /// </summary>
        private sealed class DateCompare : System.Collections.Generic.IComparer<System.IO.FileInfo>
        {
            public int Compare(FileInfo fileInfo1, FileInfo fileInfo2)
            {
                System.DateTime fileInfo1LastWriteTime = fileInfo1 == null ? Convert.ToDateTime(System.Data.SqlTypes.SqlDateTime.Null) : fileInfo1.LastWriteTime;
                System.DateTime fileInfo2LastWriteTime = fileInfo2 == null ? Convert.ToDateTime(System.Data.SqlTypes.SqlDateTime.Null) : fileInfo2.LastWriteTime;
                if (fileInfo1LastWriteTime > fileInfo2LastWriteTime)
                    return -1;
                else if (fileInfo1LastWriteTime < fileInfo2LastWriteTime)
                    return 1;
                else
                    return 0;
            }
        }
    }
}
