/*
 * Defines a requirement that holds when the organism's heartbeat count compares to a fixed offset
 * by the configured ComparisonType. Its mutation always yields a non-zero offset.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Organism
{
	//We are going to assume that every child is born at the same
	//time, that can be off set hence mutation on offset cyclical

	[DataContract]
	public class HBOffsetTime : Requirement, IRequirement
	{
		[DataMember]
		public uint HBOffset { get; set; }

		public HBOffsetTime(IOrganism organism, uint hbOffset, ComparisonType comparisonType, Guid guid) : base(guid)
		{
			if (organism == null)
			{
				throw new ArgumentException("Organism");
			}

			Organism = organism;
			HBOffset = hbOffset;

			ComparisonType = comparisonType;
		}

		public HBOffsetTime(IOrganism organism, ComparisonType comparisonType, Guid guid)
			: this(organism, 0, comparisonType, guid)
		{
		}

		public override bool State()
		{
			if (ComparisonType == ComparisonType.EqualTo)
			{
				return Organism.HeartbeatCount == HBOffset;
			}

			if (ComparisonType == ComparisonType.GreaterThan)
			{
				return Organism.HeartbeatCount > HBOffset;
			}

			if (ComparisonType == ComparisonType.LessThan)
			{
				return Organism.HeartbeatCount < HBOffset;
			}

			// ComparisonType values other than the three checked make the requirement false.
			return false;
		}

		public override IRequirement Mutate(double mutationRate, IOrganism childOrganism)
		{
			if (childOrganism == null)
			{
				throw new ArgumentException("Organism");
			}

			var clone = new HBOffsetTime(childOrganism, HBOffset, ComparisonType, Guid);

			// Retries until the offset is non-zero. A rate of 0 never mutates, so a zero offset is
			// pushed through with rate 1, which always mutates: half the time it gives a random
			// value, otherwise 0 becomes 1. An increment from uint.MaxValue wraps to 0 and is also
			// retried.
			do
			{
				clone.HBOffset = Mutation.MutateCrawlOrLeap(HBOffset, mutationRate);

				if (clone.HBOffset == 0 && mutationRate == 0 && HBOffset == 0)
					// this needed this because randomness only works when there is randomness
				{
					clone.HBOffset = Mutation.MutateCrawlOrLeap(HBOffset, 1);
				}
			} while (clone.HBOffset == 0);

			if (Mutation.MutateState(mutationRate))
			{
				// The random pick never yields the enum's underlying value 0.
				clone.ComparisonType =
					(ComparisonType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ComparisonType)).Length); // Random enum
			}

			return clone;
		}

		public override string ToString()
		{
			return base.ToString() + Environment.NewLine + string.Format("Heart Beat Offset : {0}", HBOffset);
		}

		public override bool EqualsValueTypes(IRequirement requirement)
		{
			// requirement must be an HBOffsetTime or the cast throws.
			if (HBOffset != ((HBOffsetTime)requirement).HBOffset)
			{
				return false;
			}

			return base.EqualsValueTypes(requirement);
		}
	}
}
