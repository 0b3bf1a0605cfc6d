using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// This Organism Collection (actually class) is specifically a Collection of 
    /// Organisms that are IEnumerable.
    /// Uses SynchronizedCollection for concurent operations with dss services
    /// </summary>
    public interface IOrganismCollection : IEnumerable<IOrganism>
	{

	    SynchronizedCollection<IOrganism> Alive { get; set; }

	    SynchronizedCollection<IOrganism> Dead { get; set; }

	    SynchronizedCollection<IOrganism> Inactive { get; set; }

	    IHostingEnvironment hostEnvironment { get; set; }

        IList<IOrganism> DirtyLocations { get; set; }

        /// <summary>
        /// Rebuild the DirtyLocations list
        /// </summary>
        void DirtyLocationsRebuild();

        ///<summary>
        ///Allows for searching of contained Organisms using GUID
        ///</summary>
        IOrganism Find(Guid guid);

        ///<summary>
        ///Makes Easily Readable Text from OrganismCollection to ease assignment of Fitness Values
        ///and Annotations to Organisms.
        ///</summary>
        string ToString(IFitnessFunction fitnessFunction);
	}

}
