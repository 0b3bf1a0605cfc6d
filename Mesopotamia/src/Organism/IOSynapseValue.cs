/*
 * Defines a requirement that reads the current display value of the organism's IO synapse with a
 * given binding name and compares it to a threshold. Mutation may rebind it to another entry of
 * the child's IO manifest, and it nudges or replaces the threshold and comparison type.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract]
    public class IOSynapseValue : Requirement, IRequirement
    {
        [DataMember]
        public string BindingName { get; set; }  
     
        [DataMember]
        public long Threshold { get; set; }

        public IOSynapseValue(string bindingName, long threshold, IOrganism organism, ComparisonType comparisonType, Guid guid) : base(guid)
        {
            if (string.IsNullOrEmpty(bindingName)) { throw new ArgumentException("BindingName"); }
            if (organism == null) { throw new ArgumentException("Organism"); }

            Threshold = threshold;
            BindingName = bindingName;
            Organism = organism;
            ComparisonType = comparisonType;
        }

        /// <summary>
        /// Leaves BindingName null and Threshold 0. Mutate then always draws a binding name from
        /// the manifest when the manifest has entries.
        /// </summary>
        public IOSynapseValue(IOrganism organism, ComparisonType comparisonType, Guid guid) : base(guid)
        {
            if (organism == null) { throw new ArgumentException("Organism"); }

            Organism = organism;        
            ComparisonType = comparisonType;
        }

        public override bool State()
        {
            SynapseIO ioSynapse = null;
            if (Organism.NeuralSystem.Synapses == null)
            {
                throw new SystemException("Error testing state");             
            }
            
            ioSynapse = Organism.GetSynapseIO(BindingName);

            // A missing synapse for this binding name, or a zygote that is not IPhysical, makes
            // the requirement false rather than throwing.
            if (ioSynapse == null)
                return false;

            if (ComparisonType == ComparisonType.EqualTo) return ioSynapse.CurrentDisplayValue == Threshold;
            if (ComparisonType == ComparisonType.GreaterThan) return ioSynapse.CurrentDisplayValue > Threshold;
            if (ComparisonType == ComparisonType.LessThan)  return ioSynapse.CurrentDisplayValue < Threshold;

            return false;
        }

        public override IRequirement Mutate(double mutationRate, IOrganism childOrganism)
        {
            if (childOrganism == null) { throw new ArgumentException("Organism"); }
         
            string name = this.BindingName;
            System.Collections.ObjectModel.ReadOnlyCollection<SynapseIO> ioManifest = childOrganism.GetIOManifest();
            // A new name is drawn on a mutation hit or when the current one is empty, sampling
            // entries until a non-empty binding name comes up. If the manifest is empty and the
            // name is empty, the constructor below throws ArgumentException.
            if (ioManifest.Count > 0 && (Mutation.MutateState(mutationRate) || string.IsNullOrEmpty(name)))
            {
                while (true)
                {
                    name = ioManifest[Mutation.CollectionSelect(ioManifest)].BindingName;
                    if (!string.IsNullOrEmpty(name)) break;
                }                
            }

            // The threshold mutates independently of the name: for example 40 may stay 40, become
            // 39 or 41, or be replaced by a random long. The Guid is carried over to the child
            // unchanged.
            return new IOSynapseValue(
                name,                
                Mutation.MutateCrawlOrLeap(Threshold, mutationRate),
                childOrganism,
                Mutation.MutateState(mutationRate) ? (ComparisonType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ComparisonType)).Length) : ComparisonType,
                this.Guid);
        }

        public override string ToString()
        {
            return (base.ToString()
                + Environment.NewLine
                + string.Format("Binding Name : {0}", this.BindingName)
                + Environment.NewLine
                + string.Format("Threshold : {0}", this.Threshold));
        }

        public override bool EqualsValueTypes(IRequirement requirement)
        {
            // requirement must be an IOSynapseValue or the casts throw.
            if (this.BindingName != ((IOSynapseValue)requirement).BindingName) return false;
            if (this.Threshold != ((IOSynapseValue)requirement).Threshold) return false;
            return base.EqualsValueTypes(requirement);
        }
    }
}
