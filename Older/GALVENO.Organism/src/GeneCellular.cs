using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization; 
using GALVENO.Interfaces;

namespace GALVENO.Organism 
{
    /// <summary>
    /// This class is a type of Gene.
    /// </summary>
    [DataContract]
    public class GeneCellular : Gene, IGene
    {
        #region fields

        private GALVENO.Interfaces.ICell _cell;

        #endregion

        #region constructors

        public GeneCellular(GALVENO.Interfaces.IOrganism organism, Guid guid) : base(organism, guid) { }

        #endregion

        #region publicMethods
        
        public override void Action()
        {
            if (this.Cell == null)
                throw (new DNAException(string.Format("Error in DNA, Gene doesnt contain cell to action", this.Organism.Guid)));
            switch (ActionType)
            {
                case (GALVENO.Interfaces.ActionType.CellAdd):
                    this.Cell.AddCell();
                    break;
                case (GALVENO.Interfaces.ActionType.CellDel):
                    this.Cell.DelCell();
                    break;
                case (GALVENO.Interfaces.ActionType.None):
                case (GALVENO.Interfaces.ActionType.Signal):
                case (GALVENO.Interfaces.ActionType.SignalChange):
                    break;
                default:
                    throw (new DNAException("Unknown Action Type"));
            }
        }

        public override GALVENO.Interfaces.IGene Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism)
        {
            GeneCellular gene = new GeneCellular(childOrganism, this.Guid);
            //Mutate the requirements
            gene.Requirements = this.Requirements.Mutate(mutationRate, childOrganism);
            //Find and assign the cell from the childOrganism that we reference
            if (childOrganism.Cells == null)
                throw (new SystemException("Organism has no cells??"));
            if (this.Cell == null)
            {
                //if we were the first child or not a neural organism we MUST find the same phsical cell as our parent that we are first child of
                //all phsical cells are essential but do not have to be 1st child of the organism, because if the organism dies and survival mutation is set it will recreate
                //the organism and regardless of other mutation taking place the organism will be created mutated or not and the physical zygote will always be the first cell,
                //giveing it a fixed starting place via location. If mutation is set to survive the organism will keep getting recreated untill such a time that 
                //a physical zygote cell is produced, giveing it a fixed starting place via location.  Neuron based however, could possibly have the zygote anywhere in the
                //organism, the first child could be any other cell type.  The important this is here, is that it is possible for a non physical based organism to contain 1 physical
                //cell, it does not have to be the first child of the organism.
                if (childOrganism.NeuralSystem == null)
                    this.Cell = childOrganism.Cells.FindPhysicalZygote();
                else
                {
                    //we must be a non first child OR first child of an non physical based organism so its a free for all on cells as we HAVE to be a neuron
                    //the first child will always be the physical zygote and thus always have a physical location (remeber only its location not location dependant attributes)
                    do
                    {
                        //remove the last cell incase if it was NOT a valid cell, the list may become empty but that doesnt matter as we may have already got a deterministic cell type from another chromosome
                        if (this.Cell != null)
                            childOrganism.Cells.Remove(this.Cell);
                        this.Cell = GALVENO.Organism.Cell.CreateNewCell(mutationRate, childOrganism);
                    } while (this.Cell is IPhysical ||
                             _cell.GetType().Equals(typeof(Cell)) || 
                             _cell.GetType().Equals(typeof(Neuron)));
                }
            }
            //Ensure we have a successfully created cell, (can be null if we have no organism.cells and we are NOT a physical cell), also address any odd null in the above cell param
            gene.Cell = childOrganism.Cells.Find(this.Cell.Guid);
            //Mutate the action type (dead or alive)
            if (Mutation.MutateState(mutationRate))
                gene.ActionType = (ActionType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ActionType)).Length);
            else
                gene.ActionType = this.ActionType;
            return (gene);
        }

        public override bool EqualsValueTypes(GALVENO.Interfaces.IGene gene)
        {
            if (gene == null)
                return (false);
            if (this.Cell.Guid != ((GeneCellular)gene).Cell.Guid)
                return (false);
            return (base.EqualsValueTypes(gene));
        }

        #endregion

        #region properties

        [DataMember]
        public GALVENO.Interfaces.ICell Cell
        {
            get { return (this._cell); }
            set { this._cell=value; }
        }

        #endregion
        
        public override string ToString()
        {
            StringBuilder retString = new StringBuilder();
            retString.Append(
            base.ToString() + Environment.NewLine);
            retString.Append("Cell Type : ");
            retString.Append(this.Cell.ToString("Extensive"));
            return retString.ToString();
        }

    }
}
