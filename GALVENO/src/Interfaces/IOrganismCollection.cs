/*
 * Contract for a group of organisms kept in three synchronized lists, Alive, Dead and Inactive,
 * each with add and remove methods and matching add and remove events that receive the affected
 * organism. Enumeration, Find by Guid across the lists, a list of organisms with dirty locations
 * and its rebuild, and a fitness-based text form complete it.
 */
using System;
using System.Collections.Generic;


namespace GALVENO.Interfaces
{
    public interface IOrganismCollection : IEnumerable<IOrganism>
    {
        SynchronizedCollection<IOrganism> Alive { get; set; }
        SynchronizedCollection<IOrganism> Dead { get; set; }
        SynchronizedCollection<IOrganism> Inactive { get; set; }
        IHostingEnvironment hostEnvironment { get; set; }
        IList<IOrganism> DirtyLocations { get; set; }

        event ActionOrganismDelegate OnAliveAddEvent;
        event ActionOrganismDelegate OnAliveRemoveEvent;
        event ActionOrganismDelegate OnDeadAddEvent;
        event ActionOrganismDelegate OnDeadRemoveEvent;
        event ActionOrganismDelegate OnInactiveAddEvent;
        event ActionOrganismDelegate OnInactiveRemoveEvent;

        void AliveAdd(IOrganism organism);
        void AliveRemove(IOrganism organism);
        void DeadAdd(IOrganism organism);
        void DeadRemove(IOrganism organism);
        void InactiveAdd(IOrganism organism);
        void InactiveRemove(IOrganism organism);
        void DirtyLocationsRebuild();

        /// <summary>
        /// OrganismCollection level the Find returns an organism from any of the lists based upon the guid
        /// </summary>
        /// <param name="guid"> The guid stored as a member of the organism class that is used to identify the organism</param>
        /// <returns> An Instance of the organism matching the guid passed as an argument </returns>
        IOrganism Find(Guid guid);
        /// <summary>
        /// An overload taking a fitness function, separate from the parameterless
        /// object.ToString().
        /// </summary>
        string ToString(IFitnessFunction fitnessFunction);
    }
}
