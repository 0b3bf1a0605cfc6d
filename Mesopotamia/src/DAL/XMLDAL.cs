/*
 * Stores a scenario's fittest organisms as a DataContract-serialized DALList, in a file named
 * after the environment in the user's resource folder, and loads them back alive into a hosting
 * environment. Load and save build the same path from GetDalFilePath. GridWSDAL also uses the
 * static AddOrganisms and FittestList, so both stores filter and cap organisms alike. Loading
 * returns null when no file exists, and saving returns false when there is nothing to keep.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using GALVENO.DAL;
using GALVENO.Interfaces;
using GALVENO.Utils;

namespace GALVENO.Mesopotamia.Dal
{
    /// <summary>
    /// Keeps a scenario's fittest organisms as a DataContract DALList in the user's resource folder.
    /// </summary>
    public class XMLDAL : IDAL
    {
        /// <summary>
        /// Used here only for trace logging.
        /// </summary>
        private readonly SimEnv _simEnv = SimEnv.Instance;

        /// <returns>The hosting environment with the saved organisms alive in it; null when nothing is saved</returns>
        public IHostingEnvironment LoadHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxLoadCount, List<Guid> selectedOrganismsToLoad)
        {
            string file = GetDalFilePath(environment);
            // A missing file gives null, whereas TestDAL returns hostEnvironment unchanged.
            if (!File.Exists(file)) return null;

            using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                var organisms = (DALList)new DataContractSerializer(typeof(DALList)).ReadObject(stream);
                // With maxLoadCount zero nothing is logged, and Take(0) in AddOrganisms adds no
                // organisms.
                if (maxLoadCount > 0) _simEnv.TraceLogger.LogWarn(string.Format("Loading saved organisms of {0}", environment));
                return AddOrganisms(organisms, hostEnvironment, maxLoadCount, selectedOrganismsToLoad);
            }
        }

        public bool SaveHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxSaveCount)
        {
            DALList organisms = FittestList(hostEnvironment, maxSaveCount);
            if (organisms.Count == 0) return false;

            // FileMode.Create truncates an existing file, so each save replaces the earlier list.
            using (Stream stream = new FileStream(GetDalFilePath(environment), FileMode.Create, FileAccess.ReadWrite))
            {
                new DataContractSerializer(typeof(DALList)).WriteObject(stream, organisms);
            }
            _simEnv.TraceLogger.LogWarn(string.Format("Saved {0} organisms of {1}", organisms.Count, environment));
            return true;
        }

        /// <summary>
        /// Loaded organisms (the selected ones, when any are selected) join the hosting environment alive.
        /// </summary>
        public static IHostingEnvironment AddOrganisms(DALList organisms, IHostingEnvironment hostEnvironment, int maxLoadCount, List<Guid> selectedOrganismsToLoad)
        {
            // An empty selection lets every organism through; otherwise only those whose Guid is
            // listed pass.
            var loaded = organisms.Where(organism => selectedOrganismsToLoad.Count == 0 || selectedOrganismsToLoad.Contains(organism.Guid));
            // The cap applies after filtering. With 10 saved, 3 selected and a maxLoadCount of 2,
            // the first two selected organisms in stored order are added.
            foreach (var organism in loaded.Take(maxLoadCount))
            {
                organism.HostingEnvironment = hostEnvironment;
                organism.Organisms = hostEnvironment.Organisms;
                hostEnvironment.Organisms.AliveAdd(organism);
            }
            return hostEnvironment;
        }

        public static DALList FittestList(IHostingEnvironment hostEnvironment, int maxSaveCount)
        {
            var organisms = new DALList();
            // A maxSaveCount of zero or less gives an empty list, which makes both save methods
            // return false.
            organisms.AddRange(DalFactory.CreateFittestList(hostEnvironment).Take(maxSaveCount));
            return organisms;
        }

        private static string GetDalFilePath(string environment)
        {
            // The name ends in xml, so the installer's CleanOldFiles, which deletes *xml in this
            // folder, removes saved organisms too.
            return Path.Combine(ResourceFolders.UsersResourceFolder(), environment + ".organisms.xml");
        }
    }
}
