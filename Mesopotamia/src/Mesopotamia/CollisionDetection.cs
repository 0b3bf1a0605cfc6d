/*
 * Runs a collision pass over the organisms whose locations changed and settles each collision by
 * moving energy from the lower-CIET organism to the higher-CIET one. UpdateOrganisms rebuilds the
 * dirty list, drops organisms that BoundryClipping flags, finds colliding pairs in parallel, then
 * applies energy results one pair at a time. The pair list and the Dead and Inactive collections
 * are guarded with Monitor locks bounded by Globals.CriticalAcquireLockTimeout; failing to get one
 * raises CollisionDetectionException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
	public class CollisionDetection : FitnessFunction
	{
		private readonly SimEnv _simEnv = SimEnv.Instance;

		/// <summary>
		/// Keeps the pairs from the last pass that had dirty organisms; a pass with none leaves the
		/// earlier value in place.
		/// </summary>
		private CollisionPairCollection _collisionPairs;

		public CollisionDetection()
		{
		}

		public override void UpdateOrganisms(IOrganismCollection organisms)
		{
			if (organisms == null)
			{
				throw new ArgumentException("Organisms");
			}

			// Rebuild must come first so that clipping and detection see current dirty locations.
			organisms.DirtyLocationsRebuild();
				//I am pretty sure everything needs to be rebuild as we arent sure what changed normally its heart beat interval away

			organisms.DirtyLocations = new List<IOrganism>(BoundryClipping(organisms.DirtyLocations));

			// Detection and energy transfer are skipped when nothing moved or every moved organism
			// was clipped.
			if (organisms.DirtyLocations.Count > 0)
			{
				_collisionPairs = DetectCollisionsPairs(organisms);

				CalculateCollisionEnergyResult(_collisionPairs);
			}
		}

		private CollisionPairCollection DetectCollisionsPairs(IOrganismCollection organisms)
		{
			if (organisms == null)
			{
				throw new ArgumentException("Organisms");
			}

			var collisionParColletionResult = new CollisionPairCollection();

			// Both lists are snapshots, so the parallel loop does not enumerate the live
			// collection while other code changes it.
			var origOrganisms = new List<IOrganism>(organisms);

			var newOrganisms = new List<IOrganism>(organisms.DirtyLocations);

			// Only dirty organisms are checked, but each against every organism, so a moved
			// organism can hit a still one; unborn dirty organisms are skipped.
			Parallel.ForEach(newOrganisms, (checkOrganism, psDirty) => //For Each Dirty Organism
			                               	{
			                               		if (!checkOrganism.Born)
			                               		{
			                               			return;
			                               		}

			                               		ILocation firstLocation = checkOrganism.Location;

			                               		foreach (Organism.Organism origOrganism in origOrganisms) // Check against all organisms
			                               		{
			                               			// Equal-CIET pairs are never recorded, so every pair
			                               			// handed to CalculateCollisionEnergyResult has a
			                               			// clear winner.
			                               			if
															(checkOrganism.CIET != origOrganism.CIET
															 && checkOrganism != origOrganism
															 && origOrganism.Born
															 && LocationCollisions.LocationsCollide(firstLocation, origOrganism.Location)
															)
			                               			{
			                               				// The shared result list is a plain List, so adds
			                               				// from parallel threads must be serialised; a
			                               				// timeout throws, and Parallel.ForEach surfaces that
			                               				// wrapped in an AggregateException.
			                               				if (!Monitor.TryEnter(collisionParColletionResult, Globals.CriticalAcquireLockTimeout))
			                               				{
			                               					throw new CollisionDetectionException
			                               						("Unable to acquire lock on _collisionParColletionResult");
			                               				}

			                               				try
			                               				{
			                               					// A pair is added only if no equal pair (by
			                               					// CollisionPair equality) is already in the list.
			                               					if
																	(!
																	 	collisionParColletionResult.Contains
																			(new CollisionPair(checkOrganism, origOrganism)))
			                               					{
			                               						collisionParColletionResult.Add
																	(new CollisionPair(checkOrganism, origOrganism));
			                               					}
			                               				}
			                               				finally
			                               				{
			                               					Monitor.Exit(collisionParColletionResult);
			                               				}
			                               			}
			                               		}
			                               	});

			return collisionParColletionResult;
		}

		/// <summary>
		/// Settles pairs in list order, so an organism in several pairs has its energy changed once
		/// per pair.
		/// </summary>
		private void CalculateCollisionEnergyResult(IEnumerable<CollisionPair> collisionPairCollection)
		{
			// A null argument also fails this test and throws.
			if (!(collisionPairCollection is CollisionPairCollection))
			{
				throw new ArgumentException("collisionPairCollection");
			}

			foreach (CollisionPair collisionPair in collisionPairCollection)
			{
				if (collisionPair.Organism1.CIET != collisionPair.Organism2.CIET)
				{
					IOrganism winner;

					IOrganism losser;

					if (collisionPair.Organism1.CIET > collisionPair.Organism2.CIET)
					{
						winner = collisionPair.Organism1;
						losser = collisionPair.Organism2;
					}
					else
					{
						losser = collisionPair.Organism1;
						winner = collisionPair.Organism2;
					}

					// Example: winner CIET 5, loser Energy 3 and BMEnergy 4 gives loser Energy -2,
					// then BMEnergy 2 and Energy 0; winner gains 5.
					losser.Energy -= winner.CIET;

					winner.Energy += winner.CIET;

					if (losser.Energy < 0)
					{
						losser.BMEnergy += losser.Energy;
						losser.Energy = 0;
					}

					// A loser whose BMEnergy goes below zero is moved from Dead to Inactive, but
					// only if it is currently in Dead.
					if (losser.BMEnergy < 0)
					{
						if (losser.Organisms.Dead.Contains(losser))
						{
							// Locks are taken Dead then Inactive; other code locking both should
							// use the same order.
							if (!Monitor.TryEnter(losser.Organisms.Dead, Globals.CriticalAcquireLockTimeout))
							{
								throw new CollisionDetectionException("Unable to acquire lock on _losser.Organisms.Dead");
							}

							try
							{
								if (!Monitor.TryEnter(losser.Organisms.Inactive, Globals.CriticalAcquireLockTimeout))
								{
									throw new CollisionDetectionException
										("Unable to acquire lock on _losser.Organisms.Inactive");
								}

								try
								{
									losser.Organisms.DeadRemove(losser);

									losser.Organisms.InactiveAdd(losser);

									losser.ActiveState = ActiveState.Inactive;

									losser.HostingEnvironment.RegisterPhysicalCell
										(losser.Cells.FindPhysicalZygote(), ActionType.Inactive);
								}
								finally
								{
									Monitor.Exit(losser.Organisms.Inactive);
								}
							}
							finally
							{
								Monitor.Exit(losser.Organisms.Dead);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a copy of the list without the organisms for which their hosting environment's
		/// BoundsChecking returns true; the input list is not changed.
		/// </summary>
		public IList<IOrganism> BoundryClipping(IList<IOrganism> organisms)
		{
			if (organisms == null)
			{
				throw new ArgumentException("organisms");
			}

			long clippedCount = 0;

			var results = new List<IOrganism>(organisms);

			Parallel.ForEach(
				new List<IOrganism>(organisms),
				(organism, psDirty) =>
					{
						if (organism.HostingEnvironment.BoundsChecking(organism))
						{
							// The List is not thread-safe, so removal from parallel iterations
							// happens under this lock.
							lock (results)
							{
								clippedCount++;

								if (results.Contains(organism))
								{
									results.Remove(organism);
								}
							}
						}
					});

			return results;
		}

		#region Nested type: CollisionDetectionException

		/// <summary>
		/// Raised when a collision lock cannot be acquired within the timeout.
		/// </summary>
		private class CollisionDetectionException : Exception
		{
			public CollisionDetectionException(string message) : base(message)
			{
			}
		}

		#endregion
	}
}
