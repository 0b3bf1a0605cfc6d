/*
 * A cell that gives an organism the robot's inputs and outputs as a manifest of eight SynapseIO
 * endpoints keyed by binding name: two bumpers, three drive commands, Cyclops, Energy and Energy
 * Change. Mutate copies the manifest with the same guids, and AddCell feeds the organism's energy
 * events into the energy inputs once. BindSynapseIO connects synapses that touch these endpoints
 * to the host's callbacks.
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
    public class iRobot : Cell, IPhysical, ICell
    {
        /// <summary>
        /// Serialized with the cell, so the endpoints and their guids survive a save and load.
        /// </summary>
        [DataMember]
        private SynchronizedCollection<SynapseIO> _ioManifest = new SynchronizedCollection<SynapseIO>();

        /// <summary>
        /// Each new robot gets fresh guids; Mutate replaces them with the parent's.
        /// </summary>
        public iRobot(IOrganism organism, System.Guid guid): base(organism, guid) 
        {
            _ioManifest.Add(new SynapseIO(Globals.IROBOTLEFTFRONTBUMPER, "Left front bumper", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.IROBOTRIGHTFRONTBUMPER, "Right front bumper", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.IROBOTFORWARD, "Forward", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.IROBOTTURNLEFT, "Turn left", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.IROBOTTURNRIGHT, "Turn right", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.CYCLOPS, "Cyclops", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.ENERGY, "Energy", "", Guid.NewGuid()));
            _ioManifest.Add(new SynapseIO(Globals.ENERGYCHANGE, "Energy Change", "", Guid.NewGuid()));
        }
        public override ICell Mutate(double mutationRate, IOrganism childOrganism)
        {
            iRobot cell = new iRobot(childOrganism, this.Guid);
            cell.Guid = this.Guid;
            // The child keeps the parent's IO, so synapses find their endpoints by guid
            cell._ioManifest.Clear();
            foreach (SynapseIO io in _ioManifest)
            {
                // New objects with the parent's names and guids, so the child's endpoints carry
                // none of the parent's event subscriptions.
                cell._ioManifest.Add(new SynapseIO(io.BindingName, io.ShortName, io.Description, io.Guid));
            }
            return cell;
        }

        /// <summary>
        /// The organism's energy reaches its energy inputs once the robot is born
        /// </summary>
        public override void AddCell()
        {
            // Active is read before and after base.AddCell, so the energy events are subscribed
            // only on the call that turns Active from false to true; later calls, and calls that
            // leave it false, return without subscribing.
            bool wasBorn = Active;
            base.AddCell();
            if (wasBorn || !Active) return;
            Organism.EnergySetEvent += GetSynapseIO(Globals.ENERGY).FireInput;
            Organism.EnergyChangeEvent += GetSynapseIO(Globals.ENERGYCHANGE).FireInput;
        }

        /// <summary>
        /// Binds one synapse to the robot: a bumper input becomes the handler that the host calls on a
        /// hit, a drive output calls the host's output callback with its value.
        /// </summary>
        public static void BindSynapseIO(ISynapse synapse, IOrganism organism, ref BumperDelegate leftBumperHandler,
            ref BumperDelegate rightBumperHandler, BoundOuptutDelegate outputBoundServices)
        {
            var input = synapse.SourceNotification as SynapseIO;
            // A bumper handler is overwritten only when this synapse's source is that bumper, so
            // with several bumper synapses the last one bound wins.
            if (input != null && input.BindingName == Globals.IROBOTLEFTFRONTBUMPER) leftBumperHandler = input.FireInput;
            if (input != null && input.BindingName == Globals.IROBOTRIGHTFRONTBUMPER) rightBumperHandler = input.FireInput;

            var output = synapse.TargetNotification as SynapseIO;
            if (output == null) return;
            // Only the three drive outputs reach the host; any other output target is ignored
            // here.
            if (output.BindingName != Globals.IROBOTFORWARD && output.BindingName != Globals.IROBOTTURNLEFT &&
                output.BindingName != Globals.IROBOTTURNRIGHT) return;
            // The organism guid is read once at bind time and captured in the handler as a string.
            string compositeGuid = organism.Guid.ToString();
            output.ActivationEvent += outputValue => outputBoundServices(synapse, outputValue, output.BindingName, compositeGuid);
        }

        #region publicInterfaces

        /// <summary>
        /// A read-only view over the live manifest, not a copy, so later changes show through.
        /// </summary>
        public ReadOnlyCollection<SynapseIO> IOManifest
        { get { return new ReadOnlyCollection<SynapseIO>(_ioManifest); } }

        public SynapseIO GetSynapseIO(string bindingName)
        {
            // Returns the first match, or null when no endpoint has that binding name.
            return _ioManifest.FirstOrDefault(io => io.BindingName == bindingName);
        }

        public SynapseIO GetSynapseIO(Guid guid)
        {
            return _ioManifest.FirstOrDefault(io => io.Guid == guid);
        }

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
        
        public override bool EqualsValueTypes(ICell cell)
        {
            return base.EqualsValueTypes(cell);
        }
    }
}
