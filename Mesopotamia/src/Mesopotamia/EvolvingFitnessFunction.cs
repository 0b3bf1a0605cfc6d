/*
 * Fitness function that places organisms on numbered levels, each run by the evaluator at that
 * index in FitnessLevelEvaluators. UpdateOrganisms syncs the level map with the population, lets
 * each organism's evaluator update it, and moves it up one level when the evaluator allows,
 * stopping at the last evaluator. Fitness is scored only for parents at the highest level in use
 * above level 0.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
	public abstract class EvolvingFitnessFunction : FitnessFunction
	{
		protected readonly Dictionary<IOrganism, int> OrganismsFitnessLevel = new Dictionary<IOrganism, int>();

		protected readonly List<IFitnessLevelEvaluator> FitnessLevelEvaluators = new List<IFitnessLevelEvaluator>();

		protected EvolvingFitnessFunction()
		{
		}

		public int LowestAvailableFitnessLevel()
		{
			return 0;
		}

		public int HighestAvailableFitnessLevel()
		{
			// With two evaluators this is 1; with none it is -1.
			return FitnessLevelEvaluators.Count - 1;
		}

		protected int HighestUsedFitnessLevel()
		{
			// Returns 0 for an empty map, the same as the lowest level.
			return OrganismsFitnessLevel.Count == 0 ? 0 : OrganismsFitnessLevel.Values.Max();
		}

		public override void UpdateOrganisms(IOrganismCollection organisms)
		{
			lock(OrganismsFitnessLevel)
			{
				organisms.DirtyLocationsRebuild();

				UpdateNewAndRemovedOrganisms(organisms); // Dont want to lock AllOrganisms

				// Iterates a copy because levels are changed inside the loop, which would break
				// enumeration of the live dictionary.
				foreach (KeyValuePair<IOrganism, int> pair in new Dictionary<IOrganism, int>(OrganismsFitnessLevel))
				{
					FitnessLevelEvaluators[pair.Value].UpdateStrength(pair.Key);

					if (FitnessLevelEvaluators[pair.Value].UpgradeToNextLevel(pair.Key))
					{
						this.SimEnv.TraceLogger.LogWarn("Upgrading to next level : " + pair.Key.Guid);
						this.SimEnv.TraceLogger.LogWarn(FitnessLevelEvaluators[pair.Value].ToString(pair.Key));

						// An organism already on the last evaluator stays there even when its
						// upgrade test passes.
						if (pair.Value != HighestAvailableFitnessLevel())
						{
							FitnessLevelEvaluators[OrganismsFitnessLevel[pair.Key]].RemoveOrganism(pair.Key);

							OrganismsFitnessLevel[pair.Key] = pair.Value + 1;
						}
					}
				}
			}
		}

		protected virtual void UpdateNewAndRemovedOrganisms(IOrganismCollection organisms)
		{
			foreach (IOrganism organism in organisms)
			{
				if (!OrganismsFitnessLevel.ContainsKey(organism))
				{
					OrganismsFitnessLevel[organism] = 0;
				}
			}

			// Computed once before removals, so it reflects the map as it was with the new
			// organisms added.
			int highestLevelCount = HighestUsedFitnessLevel(); // dont really need to calculate every single organism

			foreach (IOrganism organism in OrganismsFitnessLevel.Keys.ToList())
			{
				if (!organisms.Alive.Contains(organism))
				{
					// A departed organism is kept if it is the only one on the highest used level,
					// so that level stays occupied. Example: {A:1, B:0}, both gone: A is kept, B
					// is removed.
					if (OrganismsFitnessLevel[organism] != highestLevelCount || LevelCount(highestLevelCount) != 1)
					{
						FitnessLevelEvaluators[OrganismsFitnessLevel[organism]].RemoveOrganism(organism);
						OrganismsFitnessLevel.Remove(organism);
					}
				}
			}
		}

		private int LevelCount(int highestLevelCount)
		{
			return OrganismsFitnessLevel.Where(x => x.Value == highestLevelCount).Count();
		}

		/// <summary>
		/// Returns 0 unless the organism is a parent, is tracked, sits on the highest used level
		/// and that level is above 0.
		/// </summary>
		public override long EvaluateFitnessAndUpdateInternalFitnessValue(IOrganism organism)
		{
			organism.FitnessValue = 0;

			bool isParent = IfParentAddFitness(organism);

			if (!isParent)
			{
				return 0; // Dead
			}

			if (!OrganismsFitnessLevel.ContainsKey(organism))
			{
				return 0;
			}

			if (OrganismsFitnessLevel[organism] != HighestUsedFitnessLevel())
			{
				return 0;
			}

			if (OrganismsFitnessLevel[organism] == LowestAvailableFitnessLevel())
			{
				return 0;
			}

			// Adds the net energy gain to whatever FitnessValue holds after IfParentAddFitness;
			// Energy 150 with InitEnergy 100 adds 50.
			organism.FitnessValue += organism.Energy - organism.InitEnergy;

			return organism.FitnessValue;
		}
	}
}
