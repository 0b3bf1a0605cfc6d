using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace GALVENO.Organism
{
    [DataContract]
    public class Amoeba : Cell, GALVENO.Interfaces.IPhysical, GALVENO.Interfaces.ICell
    {
        [DataMember]
        private System.Collections.Generic.SynchronizedCollection<GALVENO.Interfaces.SynapseIO> _ioManifest = new System.Collections.Generic.SynchronizedCollection<GALVENO.Interfaces.SynapseIO>();
        
        public Amoeba(GALVENO.Interfaces.IOrganism organism, System.Guid guid) : base(organism, guid) { }
        public override GALVENO.Interfaces.ICell Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism)
        {
            Amoeba cell = new Amoeba(childOrganism, this.Guid);
            cell.Guid = this.Guid;
            return cell;
        }

        #region publicInterfaces

        public ReadOnlyCollection<GALVENO.Interfaces.SynapseIO> IOManifest
        { get { return new ReadOnlyCollection<GALVENO.Interfaces.SynapseIO>(_ioManifest); } }
        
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
        
        public override bool EqualsValueTypes(GALVENO.Interfaces.ICell cell)
        {
            return base.EqualsValueTypes(cell);
        }
    }
    
}
