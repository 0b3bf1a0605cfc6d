/*
 * Gene list that can produce a mutated copy and look up genes by Guid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	[CollectionDataContract]
	public class GeneCollection : List<IGene>, IGeneCollection
	{
		#region IGeneCollection Members

		/// <summary>
		/// Builds a new collection of mutated genes, then may drop one random gene and may append
		/// one new gene, so its length changes by -1, 0 or +1.
		/// </summary>
		public IGeneCollection Mutate(double mutationRate, IOrganism organism)
		{
			if (organism == null)
			{
				throw new ArgumentException("Organism");
			}


			var results = new GeneCollection();

			foreach (IGene gene in this)
				// Mutate existing collection
			{
				results.Add(gene.Mutate(mutationRate, organism));
			}

			if (Mutation.MutateState(mutationRate) && results.Count > 0)
				// Mutate collection lenght
			{
				results.RemoveRange(Mutation.CollectionSelect(results), 1);
			}

			if (Mutation.MutateState(mutationRate))
			{
				results.Add(Gene.CreateNewGene(mutationRate, organism));
			}

			return results;
		}

		/// <summary>
		/// Linear scan returning the first gene with that Guid, or null if none matches.
		/// </summary>
		public IGene Find(Guid guid)
		{
			foreach (IGene gene in this)
			{
				if (gene.Guid == guid)
				{
					return gene;
				}
			}

			return null;
		}

		#endregion
	}
}
