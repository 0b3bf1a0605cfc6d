/*
 * Abstract base for genes that belong to an organism and act once all their requirements hold.
 * Genes are matched by Guid, and EqualsValueTypes compares requirement sets by Guid, type and
 * value. CreateNewGene builds a random concrete gene by reflection, then mutates its requirements
 * and the gene itself.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	[DataContract]
	public abstract class Gene
	{
		protected static SimEnv SimEnv
		{
			get { return SimEnv.Instance; }
		}

		public Gene(IOrganism organism, Guid guid)
		{
			if (organism == null)
			{
				throw new ArgumentException("Organism");
			}

			if (guid == Guid.Empty)
			{
				throw new ArgumentException("guid");
			}

			Organism = organism;
			Guid = guid;
		}

		[DataMember]
		public Guid Guid { get; set; }

		[DataMember]
		public IOrganism Organism { get; set; }

		#region Behavioured Methods

		[DataMember]
		public ActionType ActionType { get; set; }

		/// <summary>
		/// Carries no DataMember, so it is not written by data-contract serialisation.
		/// </summary>
		public bool Actioned { get; set; }

		[DataMember]
		public IRequirementCollection Requirements { get; set; }

		/// <summary>
		/// Throws rather than returning false when there are no requirements; stops at the first
		/// requirement whose State is false.
		/// </summary>
		public virtual bool Actionable()
		{
			if (Requirements == null || Requirements.Count == 0)
			{
				throw new DNAException("Requirement Collection is Empty(null)");
			}

			foreach (IRequirement requirement in Requirements)
			{
				if (!requirement.State())
				{
					return false;
				}
			}

			return true;
		}

		public abstract IGene Mutate(double mutationRate, IOrganism childOrganism);

		public abstract void Action(); // Enact the Gene, for cells or future effectors.

		#endregion

		public static IGene CreateNewGene(double mutationRate, IOrganism organism)
		{
			if (organism == null)
			{
				throw new ArgumentException("Organism");
			}

			ArrayList concreteTypes = Globals.GetConcreteClasses(typeof (IGene));

			// Picks a random concrete IGene type; it must offer a public (IOrganism, Guid)
			// constructor.
			Type geneForConstruction = (Type) concreteTypes[Mutation.CollectionSelect(concreteTypes)];

			var ctorParams = new[] {typeof (IOrganism), typeof (Guid)};
			var ctor = geneForConstruction.GetConstructor(ctorParams);

			var paramList = new object[] {organism, Guid.NewGuid()};

			var gene = ctor.Invoke(paramList) as IGene;

			gene.Requirements = new RequirementCollection();

			// Requirements are mutated before the gene, and the returned gene is Mutate's result.
			gene.Requirements = gene.Requirements.Mutate(mutationRate, organism);
			gene = gene.Mutate(mutationRate, organism);

			return gene;
		}

		public virtual bool EqualsValueTypes(IGene gene)
		{
			if (gene == null)
			{
				return false;
			}

			if (ActionType != gene.ActionType)
			{
				return false;
			}

			if (Guid != gene.Guid)
			{
				return false;
			}

			if (Requirements.Count != gene.Requirements.Count)
			{
				return false;
			}

			// Requirements are matched by Guid, not position, so order does not affect equality.
			foreach (IRequirement requirement1 in Requirements)
			{
				IRequirement requirement2 = gene.Requirements.Find(requirement1.Guid);

				if (requirement2 == null)
				{
					return false;
				}

				if (requirement1.GetType().Equals(requirement2.GetType()) == false)
				{
					return false;
				}

				if (requirement1.EqualsValueTypes(requirement2) == false)
				{
					return false;
				}
			}

			return true;
		}
	}
}
