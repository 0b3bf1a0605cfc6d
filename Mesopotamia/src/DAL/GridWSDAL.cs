/*
 * Loads and saves a scenario's organisms through the inbound web service client, reusing XMLDAL's
 * static helpers so that this store and the file store pick organisms the same way. Loading
 * fetches the organisms for the environment and user ID and adds them alive to the hosting
 * environment. Saving sends the fittest list and succeeds when the service returns a count above
 * zero. Each call opens its own client and closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia.Properties;
using GALVENO.Mesopotamia.WebService;

namespace GALVENO.Mesopotamia.Dal
{
    /// <summary>
    /// Keeps a scenario's fittest organisms on the grid through the inbound web service.
    /// </summary>
    public class GridWSDAL : IDAL
    {
        public static bool GridOnline()
        {
            return ScenarioGrid.GridOnline();
        }

        public IHostingEnvironment LoadHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxLoadCount, List<Guid> selectedOrganismsToLoad)
        {
            var inbound = new InboundClient();
            try
            {
                // The selection is sent to the service, and AddOrganisms applies the same
                // selection again to whatever comes back.
                var organisms = inbound.LoadDal(environment, Settings.Default.UserID, maxLoadCount, selectedOrganismsToLoad.ToArray());
                // A null reply gives null, the same result XMLDAL gives when no file exists.
                return organisms == null ? null : XMLDAL.AddOrganisms(organisms, hostEnvironment, maxLoadCount, selectedOrganismsToLoad);
            }
            finally
            {
                // Close runs even when LoadDal or AddOrganisms throws.
                inbound.Close();
            }
        }

        public bool SaveHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxSaveCount)
        {
            var organisms = XMLDAL.FittestList(hostEnvironment, maxSaveCount);
            // With nothing to save, this returns false without opening a client.
            if (organisms.Count == 0) return false;

            var inbound = new InboundClient();
            try
            {
                return inbound.SaveDal(environment, organisms, Settings.Default.UserID) > 0;
            }
            finally
            {
                inbound.Close();
            }
        }
    }
}
