/*
 * Holds a gene bound to one cell. Action adds or removes that cell according to ActionType. Mutate
 * builds the child's gene by finding the matching cell among the child organism's cells, taking it
 * out of that collection and mutating it.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	[DataContract]
	public class GeneCellular : Gene, IGene
	{
		public GeneCellular(IOrganism organism, Guid guid) : base(organism, guid)
		{
		}

		#region IGene Members

		[DataMember]
		public ICell Cell { get; set; }

		public override void Action()
		{
			// Enact the gene
			if (Cell == null)
			{
				throw new DNAException(string.Format("Error in DNA, Organism Gene doesnt contain cell to action {0}",
													 Organism.Guid));
			}

			switch (ActionType)
			{
				case ActionType.Born:
				{
					Cell.AddCell();
					break;
				}
				case ActionType.Dead:
				{
					Cell.DelCell();
					break;
				}
				// Defined action types other than Born and Dead do nothing; only a value outside
				// the enum throws.
				default:
				{
					if (!Enum.IsDefined(typeof (ActionType), ActionType))
					{
						throw new DNAException("Unknown Action Type");
					}
					break;
				}
			}
		}

		public override IGene Mutate(double mutationRate, IOrganism childOrganism)
		{
			var geneClone = new GeneCellular(childOrganism, Guid)
								{
									Requirements = Requirements.Mutate(mutationRate, childOrganism)
								};

			if (childOrganism.Cells == null)
			{
				throw new SystemException("Organism has no cells??");
			}

			// When this gene has no cell, it is given one before the lookup below. If the child
			// has no neural system, the zygote is used. Otherwise new cells are created and
			// retried until one is neither IPhysical nor exactly Cell or Neuron, and each rejected
			// attempt is removed from the child's cells.
			if (Cell == null)
			{
				if (childOrganism.NeuralSystem == null)
				{
					Cell = childOrganism.Zygote();
				}
				else
				{
					do
					{
						if (Cell != null)
						{
							childOrganism.Cells.Remove(Cell);
						}

						Cell = GALVENO.Organism.Cell.CreateNewCell(mutationRate, childOrganism);
					} while (Cell is IPhysical ||
							 Cell.GetType().Equals(typeof (Cell)) ||
							 Cell.GetType().Equals(typeof (Neuron)));
				}
			}

			geneClone.Cell = childOrganism.Cells.Find(Cell.Guid);

			childOrganism.Cells.Remove(geneClone.Cell);

			geneClone.Cell = geneClone.Cell.Mutate(mutationRate, childOrganism);

			if (Mutation.MutateState(mutationRate))
			{
				// Random.Next excludes its upper bound, so with four enum members this yields 1, 2
				// or 3, never 0.
				geneClone.ActionType =
					(ActionType)Mutation.RangeSelect(1, Enum.GetValues(typeof(ActionType)).Length); // Random enum (0 excluded, Default)
			}
			else
			{
				geneClone.ActionType = ActionType;
			}

			return geneClone;
		}

		public override bool EqualsValueTypes(IGene gene)
		{
			if (gene == null)
			{
				return false;
			}

			// gene must be a GeneCellular or the cast throws.
			if (Cell.Guid != ((GeneCellular) gene).Cell.Guid)
			{
				return false;
			}

			return base.EqualsValueTypes(gene);
		}

		#endregion

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder();

			sb.Append(base.ToString() + Environment.NewLine + "Cell Type : ");

			sb.Append(Cell.ToString("Extensive"));

			return sb.ToString();
		}
	}
}
