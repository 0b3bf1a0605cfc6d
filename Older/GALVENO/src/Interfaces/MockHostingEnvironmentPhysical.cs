using System;
using System.Collections.Generic;
using System.Linq;


using GALVENO.Interfaces;
using GALVENO.Interfaces.Collections;
using GALVENO.Physics.Euclidean;

/// <summary>
///  This is a collection of mock Interface Classes, used for testing and also as examples
///  of minimal implementation of a class realising a particular interface.
/// </summary>
namespace GALVENO.Interfaces
{
    public class MockHostingEnvironmentPhysical : IHostingEnvironmentPhysical
    {
        private Dictionary<IOrganism, ILocation> _location = new Dictionary<IOrganism, ILocation>();

        /// <summary>
        /// Get the location of the given cell from the _location dictionary
        /// </summary>
        public ILocation GetLocation(IOrganism organism)
        {
            return _location[organism];
        }

        /// <summary>
        /// Remove the (organism, location) pair from the dictionary, then
        /// add the pair back with the new location
        /// </summary>
        public ILocation SetLocation(IOrganism organism, ILocation location)
        {
            if (_location.ContainsKey(organism))
            {
                _location.Remove(organism);
            }
            _location.Add(organism, location);
            // Keep the purity.
            organism.Location = location;
            return _location[organism];
        }

        public bool RegisterCell(ICell cell, ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.AddCell:
                    _location[cell.Organism] = cell.Organism.Location;
                    break;
                case ActionType.RemoveCell:
                    _location.Remove(cell.Organism);
                    break;
            }
            return true;
        }

        public void BindSynapseIO(ISynapse synapse, IOrganism organism)
        {
        }

        public bool Registered(IOrganism organism)
        {
            return (_location.ContainsKey(organism));
        }

        public void UnBindSynapseIO(ISynapse synapse, IOrganism organism)
        {
            throw new NotImplementedException();
        }

        public Dictionary<Guid, IPhysicalEnvironment> Entitys
        {
            get { throw new NotImplementedException(); }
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
            get { return Int32.MaxValue; }
        }

        public int EntitysConsumed
        {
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
            get { throw new NotImplementedException(); }
        }
    }
}
