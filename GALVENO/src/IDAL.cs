/*
 * Contract for persisting a hosting environment under an environment name. A load can be capped
 * and limited to selected organism Guids, and a save reports success as a bool.
 */
using System;
using System.Collections.Generic;

namespace GALVENO
{
    public interface IDAL
    {
        Interfaces.IHostingEnvironment LoadHostingEnvironment(string environment, Interfaces.IHostingEnvironment hostEnvironment, int maxLoadCount, List<Guid> selectedOrganismsToLoad);

        bool SaveHostingEnvironment(string environment, Interfaces.IHostingEnvironment hostEnvironment, int maxSaveCount);
    }
}
