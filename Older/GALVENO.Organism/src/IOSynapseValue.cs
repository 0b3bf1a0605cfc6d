/*
 * A requirement that finds a synapse in the organism's neural system by binding name and compares
 * its output value with a stored threshold under the chosen comparison type. Mutate leaves this
 * instance unchanged and returns a copy for a child organism. In that copy the binding name may be
 * redrawn from the child's physical zygote's IO manifest, and the threshold and comparison type
 * may be randomised. The Guid is kept.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Runtime.Serialization;

    using GALVENO.Interfaces;

    [DataContract]
    public class IOSynapseValue : Requirement, IRequirement
    {
        #region Constructors

        /// <summary>
        /// Rejects a null or empty binding name, and a null organism, with ArgumentException.
        /// </summary>
        public IOSynapseValue(String bindingName, long threshold, IOrganism organism, ComparisonType comparisonType, Guid guid)
            : base(guid)
        {
            if (String.IsNullOrEmpty(bindingName))
            {
                throw new ArgumentException("BindingName");
            }

            if (organism == null)
            {
                throw new ArgumentException("Organism");
            }

            _threshold = threshold;
            _bindingName = bindingName;
            this.Organism = organism;
            ComparisonType = comparisonType;
        }

        /// <summary>
        /// Leaves the binding name null and the threshold zero, so State finds no matching synapse
        /// and returns false until a name is supplied.
        /// </summary>
        public IOSynapseValue(IOrganism organism, ComparisonType comparisonType, Guid guid)
            : base(guid)
        {
            if (organism == null)
            {
                throw new ArgumentException("Organism");
            }

            this.Organism = organism;
            ComparisonType = comparisonType;
        }

        #endregion

        #region Properties

        [DataMember]
        public String BindingName
        {
            get { return _bindingName; }
            set { _bindingName = value; }
        }
        private String _bindingName;

        [DataMember]
        public long Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }
        private long _threshold;

        #endregion

        #region Functions

        public override bool State()
        {
            // Look for binding name
            ISynapse synapse = null;

            // A null synapse collection is treated as an error, while an empty one just means the
            // requirement is not met.
            if (Organism.NeuralSystem.Synapses == null)
            {
                throw new SystemException("Error testing state");
            }

            if (Organism.NeuralSystem.Synapses.Count == 0)
            {
                return false;
            }
            // The first synapse whose binding name equals this one under an ordinal,
            // case-sensitive comparison is used. Synapses without a name are skipped.
            foreach (ISynapse candidate in Organism.NeuralSystem.Synapses)
            {
                if (!String.IsNullOrEmpty(candidate.BindingName) && candidate.BindingName.Equals(BindingName))
                {
                    synapse = candidate;
                    break;
                }
            }

            if (synapse == null)
            {
                return false;
            }

            // Test against required threshold
            // If 'is equal to'
            if (ComparisonType == ComparisonType.Equal)
            {
                return synapse.OutputValue == Threshold;
            }
            else if (ComparisonType == ComparisonType.GreaterThan)
            {
                // Synapse output is greater than the threshold
                return synapse.OutputValue > Threshold;
            }
            else if (ComparisonType == ComparisonType.LessThan)
            {
                // Synapse output is less than the threshold
                return synapse.OutputValue < Threshold;
            }

            return false;
        }

        public override IRequirement Mutate(double mutationRate, IOrganism childOrganism)
        {
            if (childOrganism == null)
            {
                throw new ArgumentException("Organism");
            }

            String newBindingName = BindingName;

            // A name is redrawn when mutation fires or the current name is empty. Drawing repeats
            // until a nonempty name comes up, so the returned copy never carries an empty binding
            // name.
            do
            {
                if (Mutation.MutateState(mutationRate) || String.IsNullOrEmpty(newBindingName))
                {
                    // The child must have a physical zygote that implements IPhysical. A random
                    // index into its IO manifest picks the entry whose binding name is taken.
                    newBindingName = ((IPhysical)childOrganism.Cells.FindPhysicalZygote()).IOManifest[Mutation.CollectionSelect(((IPhysical)childOrganism.Cells.FindPhysicalZygote()).IOManifest)].bindingName;
                }
            } while (String.IsNullOrEmpty(newBindingName));

            // Threshold and comparison type mutate independently. With probability mutationRate
            // the threshold becomes a random 64-bit value, possibly negative, and the comparison
            // type becomes a value from 1 to one less than the member count.
            IOSynapseValue requirement = new IOSynapseValue
                                            (newBindingName,
                                                Mutation.Mutate(Threshold, mutationRate),
                                                childOrganism,
                                                Mutation.MutateState(mutationRate) ? (ComparisonType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ComparisonType)).Length) : ComparisonType,
                                                Guid
                                            );

            return requirement;
        }

        public override string ToString()
        {
            return base.ToString() + Environment.NewLine +
                    String.Format("Binding Name : {0}", BindingName) + Environment.NewLine +
                    String.Format("Threshold : {0}", Threshold);
        }

        /// <summary>
        /// The argument must be an IOSynapseValue, or the cast throws. Binding names are compared
        /// by value, then thresholds, then the base fields.
        /// </summary>
        public override bool EqualsValueTypes(IRequirement requirement)
        {
            if (BindingName != ((IOSynapseValue)requirement).BindingName)
            {
                return false;
            }

            if (Threshold != ((IOSynapseValue)requirement).Threshold)
            {
                return false;
            }

            return base.EqualsValueTypes(requirement);
        }

        #endregion
    }
}
