/*
 * Named list type holding the pairs found in a collision pass.
 */
using System.Collections.Generic;

namespace GALVENO.Mesopotamia
{
	public class CollisionPairCollection : List<CollisionPair>
	{
	}
}
