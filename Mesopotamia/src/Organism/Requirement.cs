/*
 * Base for the conditions a gene checks. Each requirement carries a non-empty guid, its organism
 * and a comparison type, and subclasses supply State and Mutate. CreateNewRequirement builds a
 * random concrete requirement through reflection and then mutates it once, so a new requirement
 * already varies.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	[DataContract]
	public abstract class Requirement : IRequirement
	{
		#region IRequirement Members

		[DataMember]
		public Guid Guid { get; set; }

		[DataMember]
		public IOrganism Organism { get; set; }

		[DataMember]
		public ComparisonType ComparisonType { get; set; }

		public abstract IRequirement Mutate(double mutationRate, IOrganism childOrganism);

		public abstract bool State();

		#endregion

		public override string ToString()
		{
			return string.Format("Comparison Type : {0}", ComparisonType);
		}

		/// <summary>
		/// An empty guid is rejected, so every requirement built here can be looked up by guid in a
		/// RequirementCollection.
		/// </summary>
		public Requirement(Guid guid)
		{
			if (guid == Guid.Empty)
			{
				throw new ArgumentException("guid");
			}

			Guid = guid;
		}

		public static IRequirement CreateNewRequirement(double mutationRate, IOrganism organism)
		{
			if (organism == null)
			{
				throw new ArgumentException("Organism");
			}

			ArrayList concreteTypes = Globals.GetConcreteClasses(typeof (IRequirement));

			Type reqForConstruction;

			var emptyIOManifest = organism.GetIOManifest().Count == 0;

			// With an empty IO manifest the draw repeats until a type other than IOSynapseValue
			// comes up; when the organism has IO, the first draw is kept.
			do
			{
				reqForConstruction = (Type) concreteTypes[Mutation.CollectionSelect(concreteTypes)];
			} while (emptyIOManifest && reqForConstruction == typeof (IOSynapseValue)); // Specialist requirements

			// Every concrete requirement type needs a public constructor with exactly these
			// parameter types in this order, because GetConstructor matches the signature exactly.
			var ctorParams = new[] {typeof (IOrganism), typeof (ComparisonType), typeof (Guid)};

			var ctor = reqForConstruction.GetConstructor(ctorParams);

			var paramList = new object[]
								{
									organism,
									(ComparisonType) Mutation.RangeSelect(1, Enum.GetValues(typeof (ComparisonType)).Length),
									// Random enum
									Guid.NewGuid()
								};

			var requirement = ctor.Invoke(paramList) as IRequirement;

			requirement = requirement.Mutate(mutationRate, organism);

			return requirement;
		}

		/// <summary>
		/// Two requirements match when they share comparison type and guid; the organism is not
		/// compared.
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
	}
}
