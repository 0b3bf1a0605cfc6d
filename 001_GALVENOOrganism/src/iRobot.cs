using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract]
    public class iRobot : Cell, IPhysical, ICell
    {
        [DataMember]
        private System.Collections.Generic.SynchronizedCollection<GALVENO.Interfaces.SynapseIO> _ioManifest = new System.Collections.Generic.SynchronizedCollection<GALVENO.Interfaces.SynapseIO>();

        public iRobot(IOrganism organism, System.Guid guid): base(organism, guid) 
        {
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("IROBOTLEFTFRONTBUMPER", "Left front bumper", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("IROBOTLEFTREARWHEELFORWARD", "Left rear wheel forward", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("IROBOTLEFTREARWHEELREVERSE", "Left rear wheel reverse", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("IROBOTRIGHTFRONTBUMPER", "Right front bumper", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("IROBOTRIGHTREARWHEELFORWARD", "Right rear wheel forward", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("IROBOTRIGHTREARWHEELREVERSE", "Right rear wheel reverse", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("energy", "Energy", ""));
            _ioManifest.Add(new GALVENO.Interfaces.SynapseIO("energyChange", "Energy Change", ""));
        }
        public override GALVENO.Interfaces.ICell Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism)
        {
            iRobot cell = new iRobot(childOrganism, this.Guid);
            cell.Guid = this.Guid;
            return cell;
        }

        #region publicInterfaces

        public ReadOnlyCollection<GALVENO.Interfaces.SynapseIO> IOManifest
        { get { return new ReadOnlyCollection<SynapseIO>(_ioManifest); } }
        public override string ToString(string value)
        {
            return ToString();
        }
        public override string ToString()
        {
            return "iRobot";
        }
        
        public void InternalHeartbeat()
        {
        }

        #endregion
        
        public override bool EqualsValueTypes(GALVENO.Interfaces.ICell cell)
        {
            return base.EqualsValueTypes(cell);
        }
    }
}
