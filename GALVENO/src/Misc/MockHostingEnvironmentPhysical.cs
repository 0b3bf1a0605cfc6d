/*
 * Keeps organism locations in memory in place of a physical hosting environment. SetLocation and
 * RegisterCell write the map that GetLocation, Registered and EntitysConsumed read; the remaining
 * members either do nothing or throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Misc
{
    public class MockHostingEnvironmentPhysical : IHostingEnvironmentPhysical
    {
        private readonly Dictionary<IOrganism, ILocation> _location = new Dictionary<IOrganism, ILocation>();

        public ILocation GetLocation(IOrganism organism)
        {
            // An organism that was never set or registered throws KeyNotFoundException.
            return _location[organism];
        }

        public ILocation SetLocation(IOrganism organism, ILocation location)
        {
            // Removing first lets Add replace an existing entry instead of throwing on a duplicate
            // key.
            if (_location.ContainsKey(organism)) _location.Remove(organism);

            _location.Add(organism, location);

            // The organism's own Location is kept equal to the stored value.
            organism.Location = location;

            return _location[organism];
        }

        public bool RegisterCell(ICell cell, ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.AddCell:
                    // The indexer adds or overwrites, storing whatever Location the cell's
                    // organism already holds.
                    _location[cell.Organism] = cell.Organism.Location;
                    break;

                case ActionType.RemoveCell:
                    // The whole organism entry is dropped on the first removed cell, whatever
                    // other cells it has. Other action types change nothing, and the result is
                    // always true.
                    _location.Remove(cell.Organism);
                    break;
            }

            return true;
        }

        public bool Registered(IOrganism organism)
        {
            return _location.ContainsKey(organism);
        }

        public Dictionary<Guid, IPhysicalEnvironment> Entitys
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public void CleanUp()
        {
            throw new NotImplementedException();
        }

        public void WaitForIdle()
        {
            
        }

        public void SanityCheck()
        {
            
        }

        public int MaxEntitysSupported
        {
            get { return int.MaxValue; }
        }

        public int EntitysConsumed
        {
            // Counts organisms, not cells, so two cells of one organism count once.
            get { return _location.Count; }
        }

        public void Break()
        {
            throw new NotImplementedException();
        }

        public void HideExternalCameraWindow(bool hide)
        {
            throw new NotImplementedException();
        }

        public int EntitysTolerence
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public UserControl DisplayControl
        {
            get { throw new NotImplementedException(); }
        }

        public void ShutDownService()
        {
            throw new NotImplementedException();
        }

        public void BindSynapseIO(IOrganism organism)
        {
            
        }

        public void UnBindSynapseIO(IOrganism organism)
        {
            throw new NotImplementedException();
        }
    }
}
