/*
 * Holds one chromosome: a Guid and a gene collection, both serialized as data members. Mutate
 * builds a child with the same Guid from the gene collection's own Mutate, and EqualsValueTypes
 * compares two chromosomes by Guid and then gene by gene.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract]
    public class Chromosome : GALVENO.Interfaces.IChromosome
    {
        private GALVENO.Interfaces.IGeneCollection _genes;

        /// <summary>
        /// Only the Guid is set here; Genes stays null until assigned, and Mutate would then fail
        /// with a NullReferenceException.
        /// </summary>
        public Chromosome(Guid guid)
        {
            this.Guid = guid;
        }

        #region publicMethods

        public GALVENO.Interfaces.IChromosome Mutate(double mutationRate, IOrganism childOrganism)
        {
            // The child keeps this chromosome's Guid, so lookups and comparisons by Guid still
            // pair a parent chromosome with its mutated copy.
            Chromosome chromosome = new Chromosome(this.Guid);
            chromosome.Genes = this._genes.Mutate(mutationRate, childOrganism);
            return (chromosome);
        }
        
        public bool EqualsValueTypes(GALVENO.Interfaces.IChromosome chromosome)
        {
            if (chromosome == null)
                return (false);
            if (this.Guid != chromosome.Guid)
                return (false);
            if (this.Genes.Count != chromosome.Genes.Count)
                return (false);
            // Genes are matched by Guid, not position, so the same genes in another order still
            // compare equal; each pair must also share a runtime type.
            foreach (GALVENO.Interfaces.IGene gene in this.Genes)
            {
                GALVENO.Interfaces.IGene g = chromosome.Genes.Find(gene.Guid);
                if (g == null)
                    return (false);
                if (!gene.GetType().Equals(g.GetType()))
                    return (false);
                if (!gene.EqualsValueTypes(g))
                    return (false);
            }
            return (true);
        }
        #endregion
        #region properties

        /// <summary>
        /// Get or Set the genes for this chromosome
        /// </summary>
        [DataMember]
        public GALVENO.Interfaces.IGeneCollection Genes
        {
            get { return (this._genes); }
            set { this._genes = value; }
        }
        /// <summary>
        /// Get or Set the unqiue identification of this chromosome
        /// </summary>
        [DataMember]
        public Guid Guid
        {
            get; set;
        }

        #endregion
    }
}
