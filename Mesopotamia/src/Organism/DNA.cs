/*
 * Carries an organism's chromosomes, runs one growth pass over their genes, produces a mutated
 * copy for a child, and compares two DNA instances by value. After mutation, UpdateMutatedCells
 * re-points genes and gene requirements at the child's cells by Guid and rebuilds neuron synapse
 * links. It must therefore run once the child's cell collection exists and holds a physical cell.
 * Only Chromosomes is a data member; ActioningGenes is rebuilt by each Grow call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract(IsReference = true)]
    public class DNA : IDNA
    {
        [DataMember]
        public IChromosomeCollection Chromosomes { get; set; }
        /// <summary>
        /// Not serialized, null until Grow runs, and replaced on each run.
        /// </summary>
        public IGeneCollection ActioningGenes { get; set; }

        protected static SimEnv SimEnv
        {
            get { return SimEnv.Instance; }
        }

        #region Grow

        /// <summary>
        /// Throws DNAException when Chromosomes or any chromosome's Genes is null. The foreach
        /// casts require each element to be a Chromosome and each actioned gene to be a Gene.
        /// Returns true whenever it completes.
        /// </summary>
        public virtual bool Grow()
        {
            if (Chromosomes == null)
                throw new DNAException("Chromosome Collection is Empty(null)");

            ActioningGenes = new GeneCollection();

            foreach (Chromosome chromosome in Chromosomes)
            {
                if (chromosome.Genes == null) throw new DNAException("Gene Collection is Empty(null)");

                foreach (IGene gene in chromosome.Genes)
                {
                    if (gene.Actionable())
                    {
                        gene.Action();
                        ActioningGenes.Add(gene);
                    }
                }
            }

            // Flags are set in this second loop, after every gene has been checked and actioned,
            // so no flag written in this pass is in place while Actionable runs for the other
            // genes.
            foreach (Gene actionedGene in ActioningGenes)
            {
                actionedGene.Actioned = true;
            }

            return true;
        }

        #endregion
        #region mutation

        public IDNA Mutate(double mutationRate, IOrganism childOrganism)
        {
            // The copy starts with ActioningGenes null, so Grow must run on it before that
            // property is read.
            var childDna = new DNA();
            childDna.Chromosomes = Chromosomes.Mutate(mutationRate, childOrganism);
            return childDna;
        }

        #endregion
        #region Equals

        public bool EqualsValueTypes(IDNA dna)
        {
            if (dna == null)
                return false;
            if (Chromosomes.Count != dna.Chromosomes.Count)
                return false;

            // Chromosomes are paired by Guid, not by position, so their order does not matter.
            foreach (IChromosome chromosome in Chromosomes)
            {
                var foundChromosome = dna.Chromosomes.Find(chromosome.Guid);
                if (foundChromosome == null)
                    return false;
                if (!chromosome.EqualsValueTypes(foundChromosome))
                    return false;
            }

            return true;
        }

        #endregion
        #region fixupSynapses
        
        public void UpdateMutatedCells(ICellCollection cells)
        {
            foreach (IChromosome chromosome in Chromosomes)
            {
                foreach (IGene gene in chromosome.Genes)
                {
                    if (gene is GeneCellular)
                    {
                        var cellular = (GeneCellular)gene;
                        // Cell is reassigned before the neuron check so synapses are rebuilt on
                        // the child's cell. A Guid with no match leaves Cell null and skips the
                        // synapse work.
                        cellular.Cell = cells.Find(cellular.Cell.Guid);
                        if (cellular.Cell is INeuron)
                        {
                            var neuron = (INeuron)cellular.Cell;
                            UpdateSynapses(cells, neuron.InputSynapse);
                            UpdateSynapses(cells, neuron.OutputSynapse);
                        }
                    }
                    foreach (IRequirement geneRequirement in gene.Requirements)
                    {
                        if (geneRequirement is HBOffsetTimeCell)
                        {
                            var requirement = (HBOffsetTimeCell)geneRequirement;
                            requirement.Cell = cells.Find(requirement.Cell.Guid);
                        }
                    }
                }
            }
        }

        private static void UpdateSynapses(ICellCollection cells, IEnumerable<ISynapse> synapseCollection)
        {
            // Requires a physical cell in the collection; otherwise the call chain dereferences
            // null. The organism it yields supplies endpoints that are not neurons.
            IOrganism organism = cells.FindPhysicalZygote().Organism;
            foreach (ISynapse synapse in synapseCollection)
            {
                if (synapse.TargetNotification != null)
                {
                    synapse.AddSynapticConnectionTarget(GetSynapticConnection(synapse.TargetNotification.Guid, cells,
                        organism));
                }
                if (synapse.SourceNotification != null)
                {
                    synapse.AddSynapticConnectionSource(GetSynapticConnection(synapse.SourceNotification.Guid, cells,
                        organism));
                }
            }
        }

        private static ISynapticConnection GetSynapticConnection(Guid guid, ICellCollection cells, IOrganism organism)
        {
            // Because of the cast to INeuron, a non-neuron cell with this Guid counts as not
            // found. The organism's GetSynapseIO is then tried, and whatever it returns is used.
            ISynapticConnection foundTarget = cells.Find(guid) as INeuron;

            if (foundTarget == null)
            {
                foundTarget = organism.GetSynapseIO(guid);
            }
            return foundTarget;
        }
        
        #endregion
    }
}
