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
	[DataContract]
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

		private BoundInputDelegate _inboundFiringListeners;
		
		public event BoundInputDelegate InboundFiringListeners
		{
			[MethodImpl (MethodImplOptions.Synchronized)]
			add { _inboundFiringListeners += value; }
			
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove { _inboundFiringListeners -= value; }
		}

		private BoundOuptutDelegate _outboundFiringListeners;
		
		public event BoundOuptutDelegate OutboundFiringListeners
		{
			[MethodImpl (MethodImplOptions.Synchronized)]
			add { _outboundFiringListeners += value; }
			
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove { _outboundFiringListeners -= value; }
		}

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
						this.TargetNeuron.NeuralSystem.HoldingOutputNeuronList.Add (TargetNeuron);
					}

					if (this.SourceNeuron != null	// For the Source Neuron it needs to keep firing 
					    && this.SourceNeuron.InputSynapse.Contains (this))	// make sure it does not create a connection back to itself 
					{
						this.SourceNeuron.NeuralSystem.HoldingOutputNeuronList.Add (SourceNeuron);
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
						this._outputValue = (long)(this.InputValue * this.InputWeight);
					}
					catch (ArithmeticException)
					{
						if (this.InputValue > 0 && this.InputWeight > 0) this._outputValue = Int64.MaxValue;
						if (this.InputValue < 0 && this.InputWeight < 0) this._outputValue = Int64.MinValue;
					}
				}
				else
				{
					this._outputValue = this.InputValue;
				}

				this.InputValue = 0;	// Reset input value to permit new incoming signal
				this._lastEvalResult = true;
				return this._lastEvalResult;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Cleanups all event handlers so the Garbage Collector can grab this class.
		/// </summary>
		public void CleanupEventHandlers ()
		{
			if (_outboundFiringListeners != null)
			{
				// Remove all the listening events
				foreach (var _boundOuptutDelegate in _outboundFiringListeners.GetInvocationList())
				{
					var _handler = (BoundOuptutDelegate)_boundOuptutDelegate;
					_outboundFiringListeners -= _handler;
				}
			}

			if (_inboundFiringListeners != null)
			{
				// Remove all the listening events
				foreach (var _boundInputDelegate in _inboundFiringListeners.GetInvocationList())
				{
					var _handler = (BoundInputDelegate)_boundInputDelegate;
					_inboundFiringListeners -= _handler;
				}
			}
		}

		/// <summary>
		/// Fires Input value
		/// </summary>
		public override void FireInput (long inputValue)
		{
			// It is setting this inside firing input because synapses handling input value different if they are the first entry synapse where there is BoundInputListener or not
			InputValue = inputValue;

			if (this.TargetNeuron != null)
			{
				if (this._inboundFiringListeners != null)
				{
					this._inboundFiringListeners (this, inputValue);
				}

				// This is an attempt to give priority to Neurons that actively fire rater than 
				// Neurons that may be still waiting on the list
				if (!(this.TargetNeuron.NeuralSystem.WaitingNeuralList.Contains (this.TargetNeuron)))
				{
					this.TargetNeuron.NeuralSystem.WaitingNeuralList.Add (this.TargetNeuron);
				}
			}
		}

		/// <summary>
		/// Fires Outpput value
		/// </summary>
		public override void FireOutput ()
		{
			if (_outboundFiringListeners != null)
			{
				// Call the Output Value, if the Action Potential is strong enough, if not Zero is send
				this._outboundFiringListeners (this, OutputValue, BindingName, this._neuralSystem.Organism.Guid.ToString ());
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
			if ((Mutation.MutateState (mutationRate)) && (!(String.IsNullOrEmpty (this.BindingName))))
			{
				// Select single binding name from the list
				neuralSynapse.BindingName = ((IPhysical)childOrganism.Cells.FindPhysicalZygote ()).IOManifest[Mutation.CollectionSelect (((IPhysical)childOrganism.Cells.FindPhysicalZygote ()).IOManifest)].bindingName;
			}
			else
			{
				neuralSynapse.BindingName = this.BindingName;
			}
			neuralSynapse.InitInputWeight = Mutation.Mutate (this.InitInputWeight, mutationRate);
			neuralSynapse.OutputHold = Mutation.Mutate (this.OutputHold, mutationRate);

			// SourceNeuron must be mutated if this is not a binding synapse
			if ((this.TargetNeuron == null) && (String.IsNullOrEmpty (this.BindingName)))
			{
				if (Mutation.MutateState (mutationRate) || this.SourceNeuron == null)
				{
					neuralSynapse._sourceNeuron = childOrganism.Cells.Neurons ()[Mutation.CollectionSelect (childOrganism.Cells.Neurons ())];
				}
				else
				{
					neuralSynapse._sourceNeuron = childOrganism.Cells.Find (this.SourceNeuron.Guid) as INeuron;
				}
			}
			else if (this.SourceNeuron != null)
			{
				if (Mutation.MutateState (mutationRate))
				{
					neuralSynapse._sourceNeuron = childOrganism.Cells.Neurons ()[Mutation.CollectionSelect (childOrganism.Cells.Neurons ())];
				}
				else
				{
					neuralSynapse._sourceNeuron = childOrganism.Cells.Find (this.SourceNeuron.Guid) as INeuron;
				}
			}

			// TargetNeuron must be mutated if this is not a binding synapse
			if ((this.SourceNeuron == null) && (String.IsNullOrEmpty (this.BindingName)))
			{
				if (Mutation.MutateState (mutationRate) || this.SourceNeuron == null)
				{
					do
					{
						neuralSynapse._targetNeuron = childOrganism.Cells.Neurons ()[Mutation.CollectionSelect (childOrganism.Cells.Neurons ())];
					} while (neuralSynapse._sourceNeuron == neuralSynapse._targetNeuron);	// So that source and target will not be the same
				}
				else
				{
					neuralSynapse._targetNeuron = childOrganism.Cells.Find (this.SourceNeuron.Guid) as INeuron;	// Parent source neuron
				}
			}
			else if (this.TargetNeuron != null)
			{
				if (Mutation.MutateState (mutationRate))
				{
					neuralSynapse._targetNeuron = childOrganism.Cells.Neurons ()[Mutation.CollectionSelect (childOrganism.Cells.Neurons ())];
				}
				else
				{
					neuralSynapse._targetNeuron = childOrganism.Cells.Find (this.TargetNeuron.Guid) as INeuron;	// Parent target neuron
				}
			}

			return neuralSynapse;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Debug LineInfo
		/// </summary>
		public override string ToString ()
		{
			System.Text.StringBuilder toStr = new System.Text.StringBuilder ();
			toStr.Append ("SimpleSynapse" + Environment.NewLine);
			toStr.Append ("Binding Name : " + this.BindingName + Environment.NewLine);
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
