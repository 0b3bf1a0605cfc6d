/*
 * Produces a mutated copy of a gene list for a given organism without changing this list, and
 * finds genes by Guid.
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
        #region publicMethods

        public IGeneCollection Mutate(double mutationRate, IOrganism Organism)
        {
            if (Organism == null)
                throw (new ArgumentException("Organism"));
            GeneCollection outGeneCollection = new GeneCollection();
            foreach (IGene gene in this)
                outGeneCollection.Add(gene.Mutate(mutationRate, Organism));
            // Two separate MutateState draws follow, so one run may delete a gene, add a new one
            // from Gene.CreateNewGene, do both or do neither; the Count check keeps RemoveRange
            // off an empty list.
            if (Mutation.MutateState(mutationRate) && outGeneCollection.Count > 0)
                outGeneCollection.RemoveRange(Mutation.CollectionSelect(outGeneCollection), 1);
            if (Mutation.MutateState(mutationRate))
                outGeneCollection.Add(Gene.CreateNewGene(mutationRate, Organism));
            return (outGeneCollection);
        }

        public IGene Find(Guid guid)
        {
            // With duplicate Guids the last one wins; the result is null when none match.
            return (base.FindLast(delegate(IGene _gene)
            {
                return (_gene.Guid == guid);
            }));
        }

        #endregion
    }
}
