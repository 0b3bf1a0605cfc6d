/*
 * A requirement that holds when the owning organism's heartbeat count compares to a fixed offset
 * under the chosen comparison type. State reads the live count on every call, so its result
 * changes as heartbeats accrue. Mutate leaves this instance unchanged and returns a copy bound to
 * a child organism, with a nonzero offset and possibly a new comparison type.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Runtime.Serialization;

    using GALVENO.Interfaces;

    [DataContract]
    public class HBOffsetTime : Requirement, IRequirement
    {
        #region Constructors

        /// <summary>
        /// Throws ArgumentException for a null organism; the offset may be any uint, including
        /// zero.
        /// </summary>
        public HBOffsetTime(IOrganism organism, uint hbOffset, ComparisonType comparisonType, Guid guid)
            : base (guid)
        {
            if (organism == null)
            {
                throw new ArgumentException("Organism");
            }

            this.Organism = organism;
            HBOffset = hbOffset;
            ComparisonType = comparisonType;
        }

        public HBOffsetTime(IOrganism organism, ComparisonType comparisonType, Guid guid)
            : this(organism, 0, comparisonType, guid)
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public uint HBOffset
        {
            get { return _hbOffset; }
            set { _hbOffset = value; }
        }

        private uint _hbOffset;

        #endregion

        #region Functions

        /// <summary>
        /// Any comparison type other than the three tested yields false. Example: with offset 10
        /// and GreaterThan, a count of 10 gives false and 11 gives true.
        /// </summary>
        public override bool State()
        {
            // If 'is equal to'
            if (ComparisonType == ComparisonType.Equal)
            {
                return Organism.HeartbeatCount == HBOffset;
            }
            else if (ComparisonType == ComparisonType.GreaterThan)
            {
                // Organism has lived greater than the required amount
                return Organism.HeartbeatCount > HBOffset;
            }
            else if (ComparisonType == ComparisonType.LessThan)
            {
                // Organism has lived less than the required amount
                return Organism.HeartbeatCount < HBOffset;
            }

            return false;
        }

        public override IRequirement Mutate(double mutationRate, IOrganism childOrganism)
        {
            if (childOrganism == null)
            {
                throw new ArgumentException("Organism");
            }

            HBOffsetTime requirement = new HBOffsetTime(childOrganism, HBOffset, ComparisonType, Guid);

            // No negative values
            do 
            {
                // Each pass starts again from the parent's offset, which is replaced by a random
                // 32-bit value with probability mutationRate. A nonzero parent offset that is not
                // mutated ends the loop at once.
                requirement.HBOffset = Mutation.Mutate(HBOffset, mutationRate);

                // The value is flag watched where 0 = no mutation - therefore if 0 and supposed to mutate then force a mutation
                if (requirement.HBOffset == 0 && mutationRate == 0 && HBOffset == 0)
                {
                    // With a zero rate and a zero parent offset, no draw could change the value,
                    // so a rate of 1.0 forces a random draw. The loop repeats only if that draw is
                    // itself zero.
                    requirement.HBOffset = Mutation.Mutate(HBOffset, 1.0);
                }
            } while (requirement.HBOffset == 0);

            // Has the comparison type been mutated flag determined by mutation rate - if mutated change it
            if (Mutation.MutateState(mutationRate))
            {
                // Random.Next(1, n) excludes n, so the cast value runs from 1 to one less than the
                // number of ComparisonType members.
                requirement.ComparisonType = (ComparisonType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ComparisonType)).Length);
            }

            return requirement;
        }

        public override string ToString()
        {
            return base.ToString() + Environment.NewLine + String.Format("Heart Beat Offset : {0}", HBOffset);
        }

        /// <summary>
        /// The argument must be an HBOffsetTime, or the direct cast throws. The base comparison
        /// runs only when the offsets match.
        /// </summary>
        public override bool EqualsValueTypes(IRequirement requirement)
        {
            if (HBOffset != ((HBOffsetTime)requirement).HBOffset)
            {
                return false;
            }

            return base.EqualsValueTypes(requirement);
        }

        #endregion
    }
}
