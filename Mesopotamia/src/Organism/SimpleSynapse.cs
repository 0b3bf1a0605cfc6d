using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Xml.Serialization;

using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	/// <summary>
	/// SimpleSynapse.
	/// This synapse permit having as an outbounds few neurons.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SimpleSynapse : Synapse, ISynapse
	{

		#region Ctors

		/// <summary>
		/// Initializes a new instance of the <see cref="GALVENO.Organism.SimpleSynapse"/> class.
		/// </summary>
		public SimpleSynapse (System.Guid guid, INeuralSystem neuralSystem)
		{
			if (guid == System.Guid.Empty) { throw new ArgumentException ("guid"); }
			if (neuralSystem == null) { throw new ArgumentException ("neuralSystem"); }

			base.Guid = guid;
			this._neuralSystem = neuralSystem;
		}

		[DataMember]
		private INeuralSystem _neuralSystem;

		private long _outputHoldCount;

		private bool _lastEvalResult;

		/// <summary>
		/// Initializes a new instance of the <see cref="GALVENO.Organism.SimpleSynapse"/> class.
		/// With a Learning Rule
		/// </summary>
		public SimpleSynapse (System.Guid guid, INeuralSystem neuralSystem, ILearningRule learningRule) : this (guid, neuralSystem)
		{
			if (learningRule == null) { throw new ArgumentException ("learningRule"); }

			base.LearningRule = learningRule;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Evaluate the input value according to the inner logic of the synapse then set the output value.
		/// Synchronous.
		/// </summary>
		public override bool Evaluate (uint neuralSystemHB)
		{
			lock (this)
			{
				if (LastEvalHeartbeatCount == neuralSystemHB && neuralSystemHB != 0) { return this._lastEvalResult; }
				LastEvalHeartbeatCount = neuralSystemHB;

				if (base.InputWait > 0)
				{
					base.InputWait--;
					this._outputValue = 0;
					this._lastEvalResult = false;
					return this._lastEvalResult;
				}

				if (this.InputValue > 0 && base.OutputHold > 0)
				{	// New output hold starts
					this._outputHoldCount = base.OutputHold;
				}

				if (this._outputHoldCount > 0)
				{
					this._outputHoldCount--;
					if (this.TargetNeuron != null	// For the Target Neuron it needs to keep firing 
					    && this.TargetNeuron.InputSynapse.Contains (this))	// make sure it does not create a connection back to itself 
					{
						this.TargetNeuron.NeuralSystem.AddToWaitingList (TargetNeuron);
					}

					if (this.SourceNeuron != null	// For the Source Neuron it needs to keep firing 
					    && this.SourceNeuron.InputSynapse.Contains (this))	// make sure it does not create a connection back to itself 
					{
						this.SourceNeuron.NeuralSystem.AddToWaitingList (SourceNeuron);
					}

					if (this._outputHoldCount != (OutputHold - 1))
					{
						return this._lastEvalResult;
					}
				}
				else if (base.OutputHold > 0)
				{
					this._outputValue = 0;
					return false;
				}

				if (this.InputWeight != 0)
				{
					try
					{
						this._outputValue = checked((long)(this.InputValue * this.InputWeight));
					}
					catch (ArithmeticException)
					{
						this._outputValue = (this.InputValue > 0) == (this.InputWeight > 0) ? Int64.MaxValue : Int64.MinValue;
					}
				}
				else
				{
					this._outputValue = this.InputValue;
				}

				this.InputValue = 0;	// Reset input value to permit new incoming signal
				this._lastEvalResult = true;
				RaiseEvaluationComplete ();
				return this._lastEvalResult;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Fires Input value
		/// </summary>
		public override void FireInput (long inputValue)
		{
			InputValue = inputValue;

			if (this.TargetNeuron != null)
			{
				// The target neuron queues itself in its neural system's waiting list
				RaiseActivationEvent (inputValue);
			}
			else if (Evaluate (0))
			{
				// A bound output receives the weighted value at once
				RaiseActivationEvent (OutputValue);
			}
		}

		/// <summary>
		/// Returns a mutated copy synapse of this synapse
		/// </summary>
		public override GALVENO.Interfaces.ISynapse Mutate (double mutationRate, IOrganism childOrganism)
		{
			if (childOrganism == null) { throw new ArgumentException ("childOrganism"); }
			if (childOrganism.NeuralSystem == null) { throw new ArgumentException ("childOrganism has no Neural System"); }
			if (childOrganism.Cells == null || childOrganism.Cells.Count <= 0) { throw new ArgumentException ("childOrganism has not enough Neural Cells"); }

			SimpleSynapse neuralSynapse = new SimpleSynapse (this.Guid, childOrganism.NeuralSystem);
			SynapseIO binding = BoundSynapseIO;
			SynapseIO childBinding = null;
			INeuron sourceNeuron = null;
			INeuron targetNeuron = null;
			if ((Mutation.MutateState (mutationRate)) && (binding != null))
			{
				// Select single binding from the list
				childBinding = childOrganism.GetIOManifest ()[Mutation.CollectionSelect (childOrganism.GetIOManifest ())];
			}
			else if (binding != null)
			{
				childBinding = childOrganism.GetSynapseIO (binding.Guid) ?? binding;
			}
			neuralSynapse.InitInputWeight = Mutation.Mutate (this.InitInputWeight, mutationRate);
			neuralSynapse.InputWeight = neuralSynapse.InitInputWeight;
			neuralSynapse.OutputHold = Mutation.Mutate (this.OutputHold, mutationRate);
			if (LearningRule != null)
			{
				LearningRule.Mutate (mutationRate, neuralSynapse);
			}

			// SourceNeuron must be mutated if this is not a binding synapse
			if ((this.TargetNeuron == null) && (binding == null))
			{
				if (Mutation.MutateState (mutationRate) || this.SourceNeuron == null)
				{
					sourceNeuron = childOrganism.Cells.Neurons ()[Mutation.RangeSelect (0, childOrganism.Cells.Neurons ().Count)];
				}
				else
				{
					sourceNeuron = childOrganism.Cells.Find (this.SourceNeuron.Guid) as INeuron;
				}
			}
			else if (this.SourceNeuron != null)
			{
				if (Mutation.MutateState (mutationRate))
				{
					sourceNeuron = childOrganism.Cells.Neurons ()[Mutation.RangeSelect (0, childOrganism.Cells.Neurons ().Count)];
				}
				else
				{
					sourceNeuron = childOrganism.Cells.Find (this.SourceNeuron.Guid) as INeuron;
				}
			}

			// TargetNeuron must be mutated if this is not a binding synapse
			if ((this.SourceNeuron == null) && (binding == null))
			{
				if (Mutation.MutateState (mutationRate) || this.TargetNeuron == null)
				{
					do
					{
						targetNeuron = childOrganism.Cells.Neurons ()[Mutation.RangeSelect (0, childOrganism.Cells.Neurons ().Count)];
					} while (sourceNeuron == targetNeuron && childOrganism.Cells.Neurons ().Count > 1);	// So that source and target will not be the same, where there is another
				}
				else
				{
					targetNeuron = childOrganism.Cells.Find (this.TargetNeuron.Guid) as INeuron;	// Parent target neuron
				}
			}
			else if (this.TargetNeuron != null)
			{
				if (Mutation.MutateState (mutationRate))
				{
					targetNeuron = childOrganism.Cells.Neurons ()[Mutation.RangeSelect (0, childOrganism.Cells.Neurons ().Count)];
				}
				else
				{
					targetNeuron = childOrganism.Cells.Find (this.TargetNeuron.Guid) as INeuron;	// Parent target neuron
				}
			}

			// A neuron that comes later in the child's cells is not there yet: the parent's stays until
			// DNA.UpdateMutatedCells points the synapse at the child's by guid
			neuralSynapse.AddSynapticConnectionSource (SourceNotification is SynapseIO ? childBinding : (ISynapticConnection)(sourceNeuron ?? SourceNeuron));
			neuralSynapse.AddSynapticConnectionTarget (TargetNotification is SynapseIO ? childBinding : (ISynapticConnection)(targetNeuron ?? TargetNeuron));

			return neuralSynapse;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The input or output this synapse is bound to, if any
		/// </summary>
		private SynapseIO BoundSynapseIO
		{
			get { return SourceNotification as SynapseIO ?? TargetNotification as SynapseIO; }
		}

		/// <summary>
		/// Debug LineInfo
		/// </summary>
		public override string ToString ()
		{
			System.Text.StringBuilder toStr = new System.Text.StringBuilder ();
			toStr.Append ("SimpleSynapse" + Environment.NewLine);
			toStr.Append ("Binding Name : " + (BoundSynapseIO == null ? null : BoundSynapseIO.BindingName) + Environment.NewLine);
			toStr.Append ("Input value : " + this.InputValue + Environment.NewLine);
			toStr.Append ("Output value : " + this.OutputValue + Environment.NewLine);
			return toStr.ToString ();
		}

		public override bool EqualsValueTypes (ISynapse synapse)
		{	
			return base.EqualsValueTypes (synapse);
		}

		#endregion
	}
}
