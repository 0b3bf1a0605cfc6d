using System;
using System.Collections.Generic;
using GALVENO.Interfaces;

namespace GALVENO.Mesopotamia.Dal
{
    /// <summary>
    /// The DAL of a scenario with nothing saved yet: nothing to load, the scenario's fallback
    /// organisms fill the environment, and nothing is kept.
    /// </summary>
    public class TestDAL : IDAL
    {
        public IHostingEnvironment LoadHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxLoadCount, List<Guid> selectedOrganismsToLoad)
        {
            return hostEnvironment;
        }

        public bool SaveHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxSaveCount)
        {
            return false;
        }
    }
}
