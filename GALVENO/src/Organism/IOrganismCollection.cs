/*
 * Organism collection split into three synchronized lists, Alive, Dead and Inactive. Each list has
 * add and remove methods and matching add and remove events that receive the organism. The
 * collection enumerates as IOrganism and holds a reference to its hosting environment. It keeps a
 * list of dirty locations with DirtyLocationsRebuild, finds organisms by Guid, checks membership,
 * and renders text with a fitness function.
 */
using System;
using System.Collections.Generic;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    public interface IOrganismCollection : IEnumerable<IOrganism>
    {
        SynchronizedCollection<IOrganism> Alive { get; set; }
        SynchronizedCollection<IOrganism> Dead { get; set; }
        SynchronizedCollection<IOrganism> Inactive { get; set; }

        IHostingEnvironment hostEnvironment { get; set; }

        event Action<IOrganism> OnAliveAddEvent;
        event Action<IOrganism> OnAliveRemoveEvent;

        event Action<IOrganism> OnDeadAddEvent;
        event Action<IOrganism> OnDeadRemoveEvent;

        event Action<IOrganism> OnInactiveAddEvent;
        event Action<IOrganism> OnInactiveRemoveEvent;

        void AliveAdd(IOrganism organism);
        void AliveRemove(IOrganism organism);

        void DeadAdd(IOrganism organism);
        void DeadRemove(IOrganism organism);

        void InactiveAdd(IOrganism organism);
        void InactiveRemove(IOrganism organism);

        IList<IOrganism> DirtyLocations { get; set; }

        void DirtyLocationsRebuild();

        IOrganism Find(Guid guid);

        bool Contains(IOrganism organism);

        string ToString(IFitnessFunction fitnessFunction);
    }
}
