/*
 * Serves as an abstract serializable base holding a Guid, an organism and a ComparisonType, with
 * subclasses supplying Mutate and State. CreateNewRequirement picks a random implementing type by
 * reflection, builds it and mutates it before returning it.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.Serialization;

    using GALVENO.Interfaces;

    [DataContract]
    public abstract class Requirement
    {
        #region Properties

        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public IOrganism Organism
        {
            get { return _organism; }
            set { _organism = value; }
        }

        private IOrganism _organism;

        [DataMember]
        public ComparisonType ComparisonType
        {
            get { return _comparisonType; }
            set { _comparisonType = value; }
        }

        private ComparisonType _comparisonType;

        #endregion

        #region Constructors

        /// <summary>
        /// An empty Guid is rejected, so every instance carries a real identity.
        /// </summary>
        public Requirement(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                throw new System.ArgumentException("guid");
            }

            Guid = guid;
        }

        #endregion

        #region Functions

        public abstract IRequirement Mutate(double mutationRate, IOrganism childOrganism);

        public abstract bool State();

        public override string ToString()
        {
            return String.Format("Comparison Type : {0}", ComparisonType);
        }

        public static IRequirement CreateNewRequirement(double mutationRate, IOrganism organism)
        {
            if (organism == null)
            {
                throw new ArgumentException("Organism");
            }

            // GetConcreteClasses lists the IRequirement types from the assembly that calls it,
            // which here is this one.
            ArrayList concreteTypes = Globals.GetConcreteClasses(typeof(IRequirement));

            Type requirementType = null;
            // No point adding these requirements as there are no synapses that could trigger them as the organism does not have a neural system
            do
            {
                // Selection repeats while the organism has no neural system and IOSynapseValue was
                // drawn, since no synapse could drive that requirement.
                requirementType = (Type)concreteTypes[Mutation.CollectionSelect(concreteTypes)];
            } while (organism.NeuralSystem == null && requirementType == typeof(IOSynapseValue));
            
            // Create requirement specified
            ConstructorInfo baseConstructorInfo = requirementType.GetConstructor(new Type[] { typeof(IOrganism), typeof(ComparisonType), typeof(Guid) });
            // Every selectable type must have an (IOrganism, ComparisonType, Guid) constructor.
            // Each new requirement gets a fresh Guid and a randomly chosen ComparisonType.
            IRequirement newRequirement = baseConstructorInfo.Invoke(new object[] { organism, (ComparisonType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ComparisonType)).Length), Guid.NewGuid() }) as IRequirement;

            // Mutate's return value replaces the new instance, so the caller gets the mutated
            // result.
            newRequirement = newRequirement.Mutate(mutationRate, organism);
            return newRequirement;
        }

        /// <summary>
        /// Two requirements match when ComparisonType and Guid are equal; Organism is not compared,
        /// and null never matches. Subclasses can override this to add their own values.
        /// </summary>
        public virtual bool EqualsValueTypes(IRequirement requirement)
        {
            if (requirement == null)
            {
                return false;
            }

            if (ComparisonType != requirement.ComparisonType)
            {
                return false;
            }

            if (Guid != requirement.Guid)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
