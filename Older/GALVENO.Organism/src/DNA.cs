/*
 * Holds an organism's chromosomes and runs their genes. Grow scans every gene of every chromosome,
 * actions each one whose requirements are met, records it in ActioningGenes and then flags it as
 * actioned. Mutate builds a new DNA from mutated chromosomes, and EqualsValueTypes compares
 * chromosome sets by Guid.
 */
using System;
using System.Runtime.Serialization;
using CI.Simulation;

namespace GALVENO.Organism
{
    [DataContract]
    public class DNA : GALVENO.Interfaces.IDNA
    {
        #region fields

        private GALVENO.Interfaces.IChromosomeCollection _chromosomes;
        /// <summary>
        /// Rebuilt on each Grow call and not a data member, so it is not serialized and a mutated
        /// copy starts with it null.
        /// </summary>
        private GALVENO.Interfaces.IGeneCollection _actioningGenes;

        #endregion

        #region publicMethods
        
        public virtual bool Grow()
        {
            //If no chromosomes throw error
            if (this.Chromosomes == null)
                throw (new DNAException("Chromosome Collection is Empty(null)"));
            // Replacing the collection means it lists only the genes actioned by this call.
            this.ActioningGenes = new GALVENO.Organism.GeneCollection();
            // foreach casts each entry to the concrete Chromosome type, so another IChromosome
            // implementation throws InvalidCastException here.
            foreach (Chromosome chromosome in this.Chromosomes)
            {
                //If no genes throw error
                if (chromosome.Genes == null)
                    throw (new DNAException("Gene Collection is Empty(null)"));
                foreach (GALVENO.Interfaces.IGene g in chromosome.Genes)
                    if (g.Actionable())
                    {
                        g.Action();
                        ActioningGenes.Add(g);
                    }
            }
            // Flags are set after every chromosome is scanned, so during the scan none of this
            // pass's genes is flagged yet.
            foreach (Gene gene in this.ActioningGenes)
                gene.Actioned = true;
            return (true);
        }
        
        public GALVENO.Interfaces.IDNA Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism)
        {
            DNA dna = new DNA();
            dna.Chromosomes = this.Chromosomes.Mutate(mutationRate, childOrganism);
            return (dna);
        }

        public bool EqualsValueTypes(GALVENO.Interfaces.IDNA dna)
        {
            if (dna == null)
                return (false);
            // Chromosomes are paired by Guid, not order, and no runtime type check is made at this
            // level.
            if (this.Chromosomes.Count != dna.Chromosomes.Count)
                return (false);
            foreach (GALVENO.Interfaces.IChromosome chromosome in this.Chromosomes)
            {
                GALVENO.Interfaces.IChromosome c = dna.Chromosomes.Find(chromosome.Guid);
                if (c == null)
                    return (false);
                if (!chromosome.EqualsValueTypes(c))
                    return (false);
            }
            return (true);
        }

        #endregion

        #region properties

        [DataMember]
        public GALVENO.Interfaces.IChromosomeCollection Chromosomes
        {
            get { return (this._chromosomes); }
            set { this._chromosomes = value; }
        }
        public GALVENO.Interfaces.IGeneCollection ActioningGenes
        {
            get { return (this._actioningGenes); }
            set { this._actioningGenes = value; }
        }

        #endregion
    }

    public class DNAException : Exception
    {
        public DNAException(string message) : base(message) { }
    }
}
