/*
 * DNA groups chromosomes with a separate list of actioning genes. Grow reports its outcome as a
 * bool, Mutate produces DNA for a child organism, and UpdateMutatedCells takes a cell collection.
 */
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IDNA
    {
        bool Grow();

        IChromosomeCollection Chromosomes { get; set; }

        /// <summary>
        /// Actioning only holds references (NOT actual data)
        /// </summary>
        IGeneCollection ActioningGenes { get; set; }

        IDNA Mutate(double mutationRate, IOrganism childOrganism);

        bool EqualsValueTypes(IDNA dna);

        void UpdateMutatedCells(ICellCollection cells);
    }
}
