/*
 * A serializable list of cells that makes a mutated copy for a child organism, finds cells by
 * Guid, picks out the first cell as the zygote and the neuron cells, and compares itself with
 * another collection by value. Mutation works through the child organism, which gets the new empty
 * collection before any cell mutates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [CollectionDataContract]
    public class CellCollection : List<ICell>, ICellCollection
    {
        #region publicMethods

        public ICellCollection Mutate(double mutationRate, IOrganism childOrganism)
        {
            if (childOrganism == null)
                throw (new ArgumentException("Organism"));
            // The new collection becomes the child's Cells before the loop, and this method adds
            // nothing to it itself, so it fills through what each cell's Mutate does with
            // childOrganism.
            CellCollection cellCollection = new CellCollection();
            childOrganism.Cells = cellCollection;
            foreach (ICell cell in this)
                cell.Mutate(mutationRate, childOrganism);
            // After the cells mutate, the one entry at the index CollectionSelect gives may be
            // removed; the Count check keeps RemoveRange off an empty list.
            if (Mutation.MutateState(mutationRate) && cellCollection.Count > 0)
                cellCollection.RemoveRange(Mutation.CollectionSelect(cellCollection), 1);
            return cellCollection;
        }     

        public ICell Find(Guid guid)
        {
            // FindLast returns the last match, so with duplicate Guids the later cell wins; the
            // result is null when none match.
            return (base.FindLast(delegate(ICell _cell)
            {
                return (_cell.Guid == guid);
            }));
        }
        public ICell Find(string guid)
        {
            // Guid.ToString() gives the lower-case hyphenated form, so a string in another format
            // finds nothing.
            return (base.FindLast(delegate(ICell _cell)
            {
                return (_cell.Guid.ToString() == guid);
            }));
        }

        public ICell FindPhysicalZygote()
        {
            if (Count == 0)
                return (null);
            //Return the Zygote
            return (this[0]);
        }

        public INeuronCollection Neurons()
        {
            INeuronCollection neuronCollection = new NeuronCollection();
            foreach (ICell cell in this)
                if (cell is INeuron)
                    neuronCollection.Add((INeuron)cell);
            return (neuronCollection);
        }

        public bool EqualsValueTypes(ICellCollection cells)
        {
            if (cells == null)
                return (false);
            if (this.Count != cells.Count)
                return (false);
            foreach (ICell cell in this)
            {
                ICell c = cells.Find(cell.Guid);
                if (c == null)
                    return (false);
                if (!cell.GetType().Equals(c.GetType()))
                    return (false);
                if (!cell.EqualsValueTypes(c))
                    return (false);
            }
            return (true);
        }

        #endregion

    }
}
