/*
 * A timing requirement tied to one cell: it holds when the organism's heartbeat count stands in
 * the chosen relation to that cell's HBTSAlive plus an offset, and the cell is active. Mutate
 * builds the child's copy by rebinding the cell to the child's cell with the same Guid, redrawing
 * a non-zero offset and sometimes picking a new comparison type.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    using GALVENO.Interfaces;

    [DataContract]
    public class HBOffsetTimeCell : HBOffsetTime, IRequirement
    {
        #region Constructors

        /// <summary>
        /// A null organism or cell is rejected with ArgumentException before Cell is set.
        /// </summary>
        public HBOffsetTimeCell(IOrganism organism, uint hbOffset, ICell cell, ComparisonType comparisonType, Guid guid)
            : base(organism, hbOffset, comparisonType, guid)            
        {
            if (organism == null)
            {
                throw new ArgumentException("Organism");
            }

            if (cell == null)
            {
                throw new ArgumentException("Cell");
            }

            Cell = cell;
        }

        /// <summary>
        /// Leaves Cell unset; Mutate later fills it with a random cell of the child.
        /// </summary>
        public HBOffsetTimeCell(IOrganism organism, ComparisonType comparisonType, Guid guid)
            : base(organism, comparisonType, guid)
        {
        }

        #endregion
        
        #region Properties

        [DataMember]
        public ICell Cell
        {
            get { return _cell; }
            set { _cell = value; }
        }

        private ICell _cell;

        #endregion

        #region Functions

        public override bool State()
        {
            // If 'is equal to'
            if (ComparisonType == ComparisonType.EqualTo)
            {
                // Example: HBTSAlive 10 and offset 5 give a target of 15, so EqualTo holds only at
                // heartbeat 15, GreaterThan from 16, LessThan up to 14, and none of them while the
                // cell is inactive.
                return ((Organism.HeartbeatCount == (Cell.HBTSAlive + HBOffset)) && Cell.Active);
            }
            else if (ComparisonType == ComparisonType.GreaterThan)
            {
                // Cell has lived greater than the required amount
                return ((Organism.HeartbeatCount > (Cell.HBTSAlive + HBOffset)) && Cell.Active);
            }
            else if (ComparisonType == ComparisonType.LessThan)
            {
                // Cell has lived less than the required amount
                return ((Organism.HeartbeatCount < (Cell.HBTSAlive + HBOffset)) && Cell.Active);
            }

            // Any comparison type other than the three handled above yields false.
            return false;
        }

        public override IRequirement Mutate(double mutationRate, IOrganism childOrganism)
        {
            if (childOrganism == null)
            {
                throw new ArgumentException("Organism");
            }

            // Where the cell is empty just pick a random cell from the organism
            ICell cell = Cell;
            if (cell == null)
            {
                cell = childOrganism.Cells[Mutation.RangeSelect(0, childOrganism.Cells.Count)];
            }

            // The cell is looked up in the child by Guid so the requirement points at the child's
            // own cell, not the parent's; if that lookup yields null, the constructor throws.
            HBOffsetTimeCell requirement = new HBOffsetTimeCell(childOrganism, HBOffset, childOrganism.Cells.Find(cell.Guid), ComparisonType, Guid);

            // No negative values
            do
            {
                requirement.HBOffset = Mutation.Mutate(HBOffset, mutationRate);

                // The value is flag watched where 0 = no mutation - therefore if 0 and supposed to mutate then force a mutation
                if (requirement.HBOffset == 0 && mutationRate == 0 && HBOffset == 0)
                {
                    // When the rate and the current offset are both zero, a mutation at rate 1.0
                    // is used instead; the loop then redraws until the offset is non-zero.
                    requirement.HBOffset = Mutation.Mutate(HBOffset, 1.0);
                }
            } while (requirement.HBOffset == 0);

            // Has the comparison type been mutated flag determined by mutation rate - if mutated change it
            if (Mutation.MutateState(mutationRate))
            {
                // The new type is drawn from a range starting at 1 and bounded by the enum's
                // member count.
                requirement.ComparisonType = (ComparisonType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ComparisonType)).Length);
            }

            return requirement;
        }

        public override string ToString()
        {
            return base.ToString() + Environment.NewLine + String.Format("Cell : {0}", Cell.GetType());
        }

        public override bool EqualsValueTypes(IRequirement requirement)
        {
            if (HBOffset != ((HBOffsetTimeCell)requirement).HBOffset)
            {
                return false;
            }

            if (Cell.Guid != ((HBOffsetTimeCell)requirement).Cell.Guid)
            {
                return false;
            }

            return base.EqualsValueTypes(requirement);
        }

        #endregion
    }
}
