/*
 * A physical cell type holding a synchronized collection of SynapseIO entries, found by binding
 * name or guid. Mutation yields a new cell in the child organism under the same guid. Value
 * comparison is the base Cell check of type, guid and heartbeats.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract(IsReference = true)]
    public class Amoeba : Cell, IPhysical, ICell
    {
        [DataMember]
        private System.Collections.Generic.SynchronizedCollection<SynapseIO> _ioManifest = new System.Collections.Generic.SynchronizedCollection<SynapseIO>();
        
        public Amoeba(IOrganism organism, System.Guid guid) : base(organism, guid) { }
        /// <summary>
        /// The base constructor adds the new cell to childOrganism.Cells. The IO manifest is not
        /// carried over, so the copy starts empty.
        /// </summary>
        public override ICell Mutate(double mutationRate, IOrganism childOrganism)
        {
            Amoeba cell = new Amoeba(childOrganism, this.Guid);
            cell.Guid = this.Guid;
            return cell;
        }

        #region publicInterfaces

        /// <summary>
        /// A read-only view over the live collection, not a snapshot.
        /// </summary>
        public ReadOnlyCollection<SynapseIO> IOManifest
        { get { return new ReadOnlyCollection<SynapseIO>(_ioManifest); } }

        /// <summary>
        /// Returns the first entry with that binding name, or null when none matches.
        /// </summary>
        public SynapseIO GetSynapseIO(string bindingName)
        {
            return _ioManifest.FirstOrDefault(io => io.BindingName == bindingName);
        }

        public SynapseIO GetSynapseIO(System.Guid guid)
        {
            return _ioManifest.FirstOrDefault(io => io.Guid == guid);
        }
        
        public void InternalHeartbeat()
        {
        }
        public override string ToString(string value)
        {
            return ToString();
        }
        public override string ToString()
        {
            return "Amoeba";
        }

        #endregion
        
        public override bool EqualsValueTypes(ICell cell)
        {
            return base.EqualsValueTypes(cell);
        }
    }
    
}
