using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
  /// <summary>
  ///   Collection of chromsomes.
  /// </summary>
  [CollectionDataContract()]
  public class ChromosomeCollection : System.Collections.Generic.List<IChromosome>, IChromosomeCollection
  {
    #region Public Methods

    /// <summary>
    ///   Mutates the specified mutation rate.
    /// </summary>
    /// <param name="mutationRate">The mutation rate.</param>
    /// <param name="childOrganism">The child organism.</param>
    /// <returns></returns>
    public IChromosomeCollection Mutate(double mutationRate, IOrganism childOrganism)
    {
      // NOTE: The way everything is created here could be streamlined by using the parent constructor append, remove methods 
      var chromosomeCollection = new ChromosomeCollection();

      // create a mutated copy of the parents
      foreach (var chromosome in this)
      {
        chromosomeCollection.Add(chromosome.Mutate(mutationRate, childOrganism));
      }

      // mutation: add a new chromosome
      if (Mutation.MutateState(mutationRate))
      {
        var newChromosome = new Chromosome(Guid.NewGuid())
          {
            Genes = new GeneCollection()
          };
        chromosomeCollection.Add(newChromosome.Mutate(mutationRate, childOrganism));
      }

      // mutation: delete a random chromosome
      if (Mutation.MutateState(mutationRate))
      {
        if (chromosomeCollection.Count > 0)
        {
          chromosomeCollection.RemoveRange(Mutation.CollectionSelect(chromosomeCollection), 1);
        }
      }

      return chromosomeCollection;
    }

    /// <summary>
    ///   Finds the specified chromosome.
    /// </summary>
    /// <param name="guid">The Guid.</param>
    /// <returns></returns>
    public IChromosome Find(Guid guid)
    {
      return FindLast(chromosome => chromosome.Guid == guid);
    }
    #endregion Methods
  }
}
