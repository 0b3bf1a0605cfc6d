/*
 * Two-level evolving fitness: LetThemBreed at level 0, then MNTABHD at level 1.
 */
namespace GALVENO.Mesopotamia
{
	public class GenesisMNTABHD : EvolvingFitnessFunction
	{
		public GenesisMNTABHD()
		{
			FitnessLevelEvaluators.Insert(0, new LetThemBreed());
			FitnessLevelEvaluators.Insert(1, new MNTABHD());
		}
	}
}
