/*
 * Builds a child's requirements by mutating each of the parent's into a new collection, then at
 * the mutation rate drops one chosen at random and adds a freshly created one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	[CollectionDataContract]
	public class RequirementCollection : List<IRequirement>, IRequirementCollection
	{
		#region IRequirementCollection Members

		public IRequirementCollection Mutate(double mutationRate, IOrganism childOrganism)
		{
			if (childOrganism == null)
			{
				throw new ArgumentException("Organism");
			}

			var results = new RequirementCollection();

			foreach (IRequirement requirement in this)
			{
				results.Add(requirement.Mutate(mutationRate, childOrganism));
			}

			// The two MutateState calls are separate draws, so a mutation can remove, add, do both
			// or do neither; a collection emptied by the removal gets a new requirement below.
			if (Mutation.MutateState(mutationRate) && results.Count > 0)
			{
				results.RemoveRange(Mutation.CollectionSelect(results), 1);
			}

			// A gene needs at least one requirement to be actionable
			if (Mutation.MutateState(mutationRate) || results.Count == 0)
			{
				results.Add(Requirement.CreateNewRequirement(mutationRate, childOrganism));
			}

			return results;
		}

		/// <summary>
		/// List.Find returns the first match, or null when no requirement has this guid.
		/// </summary>
		public IRequirement Find(Guid guid)
		{
			return Find(requirement => requirement.Guid == guid);
		}

		#endregion
	}
}
