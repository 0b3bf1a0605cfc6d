/*
 * Decides whether an organism may move up a fitness level. It must first have a neural system with
 * more than one neuron or more than one synapse, and then must have moved in more than a fifth of
 * its recent movement samples. Each UpgradeToNextLevel call that passes the neural check adds one
 * movement sample, found by comparing the organism's current location with the last location
 * recorded for it. A requirement, once met, is cached per organism and not checked again.
 * RemoveOrganism drops all per-organism state, and the evaluation and removal paths share one lock
 * taken on _organismsMovementResults.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.Interfaces;
using GALVENO.Organism;

#endregion

namespace GALVENO.Mesopotamia
{
    public class LetThemBreed : IFitnessLevelEvaluator
    {
        /// <summary>
        /// Window size: a history above this count loses its oldest sample before the next is
        /// added, so it never holds more than 101 samples.
        /// </summary>
        private const int MaxSampleCount = 100;
        /// <summary>
        /// No movement verdict is given until the history holds at least this many samples.
        /// </summary>
        private const int MinSampleCount = 50;
        private const int MovementPercentCount = 20;
        private readonly SimEnv _simEnv = SimEnv.Instance;

        /// <summary>
        /// Rolling per-organism history, with true where the organism had moved away from its last
        /// recorded location.
        /// </summary>
        private readonly Dictionary<IOrganism, IList<bool>> _organismsMovementResults =
            new Dictionary<IOrganism, IList<bool>>();

        private readonly Dictionary<IOrganism, bool> _organismAlreadyMetNeuralRequirments =
            new Dictionary<IOrganism, bool>();

        private readonly Dictionary<IOrganism, bool> _organismAlreadyMetMovementRequirments =
            new Dictionary<IOrganism, bool>();

        /// <summary>
        /// Location at which the organism was last counted as having moved; the next sample is
        /// measured from here.
        /// </summary>
        private readonly Dictionary<IOrganism, ILocation> _organismsLastLocation =
           new Dictionary<IOrganism, ILocation>();

        public void UpdateStrength(IOrganism organism)
        {
            // Adds the organism's InitCIET to its Energy on every call, so repeated calls
            // accumulate.
            organism.Energy += organism.InitCIET;
        }

        public bool UpgradeToNextLevel(IOrganism organism)
        {
            // The neural check runs first; when it fails, no movement sample is taken for this
            // call.
            if (!MetNeuralRequirements(organism))
            {
                return false;
            }

            if (!MetMovementRequirements(organism))
            {
                return false;
            }

            return true;
        }

        private bool MetMovementRequirements(IOrganism organism)
        {
            lock (_organismsMovementResults)
            {
                if (_organismAlreadyMetMovementRequirments.ContainsKey(organism))
                {
                    return true;
                }

                // The first call creates the history, and later calls trim it once it exceeds
                // MaxSampleCount. For example, at 100 samples nothing is trimmed and the add makes
                // 101; at 101 the oldest sample is removed and the add restores 101.
                if (!_organismsMovementResults.ContainsKey(organism))
                {
                    _organismsMovementResults[organism] = new List<bool>();
                }
                else if (_organismsMovementResults[organism].Count > MaxSampleCount)
                {
                    _organismsMovementResults[organism].RemoveAt(0);
                }

                _organismsMovementResults[organism].Add(HasMovedBodyRadius(organism));
                bool metRequirements = HasMovedEnough(_organismsMovementResults[organism]);

                if (metRequirements)
                {
                    _organismAlreadyMetMovementRequirments[organism] = true;
                }

                return metRequirements;
            }
        }

        private bool MetNeuralRequirements(IOrganism organism)
        {
            lock (_organismsMovementResults)
            {
                if (_organismAlreadyMetNeuralRequirments.ContainsKey(organism))
                {
                    return true;
                }

                if (organism.NeuralSystem == null)
                {
                    return false;
                }

                // Rejects only when both counts are at most one; for example, one neuron with two
                // synapses passes.
                if (organism.NeuralSystem.Synapses.Count <= 1 && organism.NeuralSystem.Neurons.Count <= 1)
                {
                    return false;
                }

                _organismAlreadyMetNeuralRequirments[organism] = true;

                return true;
            }
        }

        private bool HasMovedEnough(ICollection<bool> movementHistory)
        {
            if (movementHistory.Count < MinSampleCount)
            {
                return false;
            }

            // Integer division sets the bar: 50 samples need at least 11 moves (more than 10), and
            // 101 samples need at least 21.
            int moveCount = movementHistory.Where(x => x).Count();

            return moveCount > movementHistory.Count / 5;
        }

        private bool HasMovedBodyRadius(IOrganism organism)
        {
            bool movedBodyRadius = false;

            // Only organisms listed in their collection's DirtyLocations can count as moved; any
            // other organism records false for this sample.
            if (organism.Organisms.DirtyLocations.Contains(organism))
            {
                ILocation lastLocation;
                ILocation offsettedLastLocation = null;
                ILocation location = organism.Location;

                _organismsLastLocation.TryGetValue(organism, out lastLocation);

                if (lastLocation != null)
                {
                    // The comparison uses a copy of the last location rebuilt from its three axes,
                    // with the remaining constructor arguments set to 0.
                    offsettedLastLocation = new Location(lastLocation.XAxis, lastLocation.YAxis,
                        lastLocation.ZAxis,0,0,0);
                }

                // The first dirty sample, with no last location yet, always counts as a move.
                // After that, a move counts only when the current location no longer collides with
                // the stored one, and the stored location then advances to the current one.
                if (offsettedLastLocation == null || !LocationCollisions.LocationsCollide(location, offsettedLastLocation))
                {
                    _organismsLastLocation[organism] = location;
                    movedBodyRadius = true;
                }
            }

            return movedBodyRadius;
        }

        public void RemoveOrganism(IOrganism organism)
        {
            lock (_organismsMovementResults)
            {
                // Dictionary.Remove does nothing on a missing key, so an organism that was never
                // evaluated can be removed without error.
                if (_organismsMovementResults.ContainsKey(organism))
                {
                    _organismsMovementResults.Remove(organism);
                }
                _organismAlreadyMetNeuralRequirments.Remove(organism);
                _organismAlreadyMetMovementRequirments.Remove(organism);
                _organismsLastLocation.Remove(organism);
            }
        }

        public string ToString(IOrganism organism)
        {
            var strRet = new StringBuilder();

            strRet.AppendLine("Dumping organism in Let them breed - Start : " + organism.Guid);
            strRet.AppendLine(organism.ToString());
            // Requires organism.NeuralSystem to be non-null, because it is dereferenced here and
            // in the loop below.
            strRet.AppendLine(organism.NeuralSystem.ToString());

            foreach (INeuron neuron in organism.NeuralSystem.Neurons)
            {
                strRet.AppendLine(neuron.ToString());
                strRet.AppendLine("Input Synapses");
                foreach (ISynapse synapse in neuron.InputSynapse)
                {
                    strRet.AppendLine(synapse.ToString());
                }
                strRet.AppendLine("Output Synapses");
                foreach (ISynapse synapse in neuron.OutputSynapse)
                {
                    strRet.AppendLine(synapse.ToString());
                }
                strRet.AppendLine(Environment.NewLine);
            }

            IList<bool> movementResults;
            // An organism with no recorded history reports zero samples and zero moves.
            if (!_organismsMovementResults.TryGetValue(organism, out movementResults)) movementResults = new List<bool>();
            strRet.AppendLine("Movement samples counted : " + movementResults.Count);
            strRet.AppendLine("Movement occurances counted : " + movementResults.Where(x => x).Count());

            strRet.AppendLine("Dumping organism in Let them breed - End : " + organism.Guid);

            return strRet.ToString();
        }
    }
}
