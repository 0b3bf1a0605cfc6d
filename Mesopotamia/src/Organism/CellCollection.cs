/*
 * Holds an organism's cells as a list and builds a mutated copy for a child organism. It looks
 * cells up by Guid, finds the first physical cell with a one-entry cache, gathers the neurons into
 * their own collection, and compares two collections by value. The value comparison pairs cells
 * through the Guid lookup, so cell order does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [CollectionDataContract(IsReference = true)]
    public class CellCollection : List<ICell>, ICellCollection
    {
        #region IGene implementation
        public ICellCollection Mutate(double mutationRate,IOrganism childOrganism)
        {
            if (childOrganism == null) throw new ArgumentException("Organism");
            CellCollection newCellCollection = new CellCollection();
            // The empty collection is attached to the child before any cell mutates, so a cell
            // that reaches the child's Cells during its Mutate sees this new collection, not the
            // parent's.
            childOrganism.Cells = newCellCollection;

            foreach (ICell cell in this)
            {
                cell.Mutate(mutationRate, childOrganism);
            }

            // When MutateState fires and the new collection is not empty, one cell at the index
            // picked by CollectionSelect is removed.
            if (Mutation.MutateState(mutationRate) && (newCellCollection.Count) > 0)
            {
                newCellCollection.RemoveRange(Mutation.CollectionSelect(newCellCollection), 1);
            }
            return newCellCollection;
        }

        #endregion
        #region Find
        
        public ICell Find(Guid guid)
        {
            // FindLast means that if several cells share a Guid, the one nearest the end wins.
            return FindLast(delegate(ICell cell)
                                {
                                    return cell.Guid == guid;
                                });
        }

        public ICell Find(String guid)
        {
            return FindLast(delegate(ICell cell)
                                {
                                    // The match is against Guid.ToString(), the lowercase
                                    // hyphenated form, so braces or upper case in the argument
                                    // never match.
                                    return cell.Guid.ToString() == guid;
                                });
        }
        #endregion
        #region physical
        private ICell foundZygote;

        public ICell FindPhysicalZygote()
        {
            if (Count == 0) return null;
            // The cached cell is reused only while it is still the first element. Otherwise
            // List.Find rescans and returns the first IPhysical cell, or null if there is none.
            if (foundZygote != this[0])
                foundZygote = Find(delegate(ICell cell)
                                       {
                                           return cell is IPhysical;
                                       });
            return foundZygote;
        }
        #endregion
        #region neurons

        public INeuronCollection Neurons()
        {
            INeuronCollection neurons = new NeuronCollection();
            foreach (INeuron neuron in this.OfType<INeuron>())
            {
                neurons.Add(neuron);
            }
            return neurons;
        }

        #endregion

        #region Equals

        public bool EqualsValueTypes(ICellCollection cells)
        {
            if (cells == null)
                return false;
            if (Count != cells.Count)
                return false;
            foreach (ICell cell in this)
            {
                ICell foundCell = cells.Find(cell.Guid);
                if (foundCell == null)
                    return false;
                if (!cell.GetType().Equals(foundCell.GetType()))
                    return false;
                if (!(cell.EqualsValueTypes(foundCell)))
                    return false;
            }
            return true;

        }

        #endregion
    }
}
