using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Xml.Serialization;

using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	/// <summary>
	/// UseItOrLoseIt
	/// </summary>
	[DataContract]
	public class UseItOrLoseIt : LearningRule, ILearningRule
	{
		#region Ctors

		/// <summary>
		/// Initializes a new instance of the <see cref="GALVENO.Organism.UseItOrLoseIt"/> class.
		/// </summary>
		/// <param name='loseLR'>
		/// Lose LR.
		/// </param>
		public UseItOrLoseIt (double gainLR, double loseLR, ISynapse synapse, Guid guid)
		{
			if (guid == Guid.Empty) { throw new ArgumentException ("guid"); }
			if (synapse == null) {throw new ArgumentException("synapse"); }

			this._synapse = synapse;
			base.Guid = guid;
			this._gainLearningRate = gainLR;
			this._lossLearningRate = loseLR;
		}
		#endregion

		/// <summary>
		/// Targets the neuron fired.
		/// </summary>
		public void TargetNeuronFired (bool fired)
		{
			Stopwatch _debugStopWatch = new Stopwatch ();
			_debugStopWatch.Start ();

			double _learnThis = 0;
			var _beforeLearningWeight = this._synapse.InputWeight;

			// Fire the gain rate
			if (fired)
			{
				_learnThis += this._gainLearningRate;
			}
			// Fire the loss rate
			else
			{
				_learnThis -= this._lossLearningRate;
			}

			// If weight is the inverse gain or loss learning rate need to be flipped 
			if (this._synapse.InputWeight < 0)
			{
				_learnThis *= -1;
			}

			// Fire the learning rule against the inverse weight!
			this._synapse.InputWeight += _learnThis;
			
			// Don't go across the zero
			if (_beforeLearningWeight >= 0 && this._synapse.InputWeight <= 0)
			{
				this._synapse.InputWeight = 0;
				_learnThis = 0;
			}

			if (_beforeLearningWeight <= 0 && this._synapse.InputWeight >= 0)
			{
				this._synapse.InputWeight = 0;
				_learnThis = 0;
			}

			_debugStopWatch.Stop ();
		}

		/// <summary>
		/// Returns a mutated copy of the Learning Rule.
		/// </summary>
		public ILearningRule Mutate (double mutationRate, ISynapse childSynapse)
		{
			return new UseItOrLoseIt (Mutation.Mutate (this.GainLearningRate, mutationRate), Mutation.Mutate (this.LossLearningRate, mutationRate), childSynapse, this.Guid);
		}
	}
}
