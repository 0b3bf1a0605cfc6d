/*
 * Adapts either one neuron or one synapse IO into a graph vertex with change-notifying values. The
 * constructor that is used fixes the kind: IsNeuron is true only for the neuron constructor.
 * Handlers subscribed to the source's events copy values into properties, and each setter raises
 * PropertyChanged only when the value really changes. Both kinds re-raise activations as
 * VertexActivation. Dispose detaches the handlers, so the source stops calling into this model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using GALVENO.Organism;

namespace GALVENO.PW.Models
{
	public class VertexModel : Misc.DataModel, IDisposable
	{
		#region Fields

		long					_currentValue;
		long					_synapseValue;
		long					_lastEvaluationValue;
		long					_lastActivationValue;
		public readonly SynapseIO			SynapseIO;
		public readonly Interfaces.INeuron	Neuron;
		readonly INeuralSystem	_neuralSystem;
		/// <summary>
		/// The event-args objects are built once and reused, so frequent value updates do not
		/// allocate new ones.
		/// </summary>
		readonly PropertyChangedEventArgs	_currentPropertyChanged			= new PropertyChangedEventArgs("CurrentValue");
		readonly PropertyChangedEventArgs	_synapsePropertyChanged			= new PropertyChangedEventArgs("SynapseValue");
		readonly PropertyChangedEventArgs	_lastEvalPropertyChanged		= new PropertyChangedEventArgs("LastEvaluationValue");
		readonly PropertyChangedEventArgs	_lastActPropertyChanged			= new PropertyChangedEventArgs("LastActivationValue");

		#endregion

		#region Properties

		public Boolean IsNeuron { get; private set; }
		public Boolean IsSynapse { get { return !IsNeuron; } }
		/// <summary>
		/// Taken from the neuron once, in the constructor; later threshold changes are not tracked.
		/// </summary>
		public Int64 ThresholdValue { get; private set; }
		public Int64 CurrentValue
		{
			get { return _currentValue; }
			private set
			{
				if (_currentValue == value)
				{
					return;
				}
				_currentValue = value;
				RaisePropertyChanged(_currentPropertyChanged);
			}
		}
		public Int64 SynapseValue
		{
			get { return _synapseValue; }
			private set
			{
				if (_synapseValue == value)
				{
					return;
				}
				_synapseValue = value;
				RaisePropertyChanged(_synapsePropertyChanged);
			}
		}
		public Int64 LastEvaluationValue
		{
			get { return _lastEvaluationValue; }
			private set
			{
				if (_lastEvaluationValue == value)
				{
					return;
				}
				_lastEvaluationValue = value;
				RaisePropertyChanged(_lastEvalPropertyChanged);
			}
		}
		public Int64 LastActivationValue
		{
			get { return _lastActivationValue; }
			private set
			{
				if (_lastActivationValue == value)
				{
					return;
				}
				_lastActivationValue = value;
				RaisePropertyChanged(_lastActPropertyChanged);
			}
		}

		#endregion

		#region Event

		/// <summary>
		/// Raised for both neuron and synapse activations, with this vertex as the argument.
		/// </summary>
		public event Action<VertexModel> VertexActivation;

		#endregion

		/// <summary>
		/// Synapse vertex: SynapseValue is refreshed only when a neural system is supplied, because
		/// with a null system no evaluation-stop handler is attached.
		/// </summary>
		public VertexModel(SynapseIO synapseIO, INeuralSystem neuralSystem)
		{
			IsNeuron				= false;
			SynapseIO               = synapseIO;
			_neuralSystem		    = neuralSystem;
			SynapseIO.ActivationEvent  += SynapseActivationEvent;
			if (_neuralSystem != null)
			{
				_neuralSystem.NotifyEvaluationStop += SynapseNeuralSystemNotifyEvaluation;
			}
		}

		void SynapseNeuralSystemNotifyEvaluation()
		{
			// Reads the display value when evaluation stops, so the UI sees one value per
			// evaluation and not every intermediate one.
			SynapseValue = SynapseIO.CurrentDisplayValue;
		}

		/// <summary>
		/// Neuron vertex: all three value properties come from SummedInputValue, but each is
		/// sampled at a different moment (activation, end of the activation function, end of
		/// evaluation).
		/// </summary>
		public VertexModel(Interfaces.INeuron neuron)
		{
			IsNeuron			    = true;
			Neuron                  = neuron;
			ThresholdValue			= neuron.ThresholdValue;
			neuron.ActivationFunctionComplete+= NeuronActivationFunctionComplete;
			neuron.NeuralSystem.NotifyEvaluationStop     += NeuronNeuralSystemNotifyEvaluationStop;
			neuron.ActivationEvent         += NeuronActivationEvent;
		}

		void RaiseVertexActivation()
		{
			if (VertexActivation != null)
			{
				VertexActivation(this);
			}
		}

		/// <summary>
		/// The event's value argument is ignored; the neuron's summed input is read instead.
		/// </summary>
		void NeuronActivationEvent(Int64 value)
		{
			LastActivationValue = Neuron.SummedInputValue;
			RaiseVertexActivation();
		}

		void SynapseActivationEvent(Int64 value)
		{
			RaiseVertexActivation();
		}

		void NeuronNeuralSystemNotifyEvaluationStop()
		{
			CurrentValue = Neuron.SummedInputValue;
		}

		void NeuronActivationFunctionComplete()
		{
			LastEvaluationValue = Neuron.SummedInputValue;
		}
		
		#region IDisposable Members

		/// <summary>
		/// Must be called when the vertex is dropped; otherwise the neuron, synapse IO or neural
		/// system keeps references to this model through its handlers.
		/// </summary>
		public void Dispose()
		{
			if (Neuron != null)
			{
				Neuron.ActivationFunctionComplete	-= NeuronActivationFunctionComplete;
				Neuron.NeuralSystem.NotifyEvaluationStop	        -= NeuronNeuralSystemNotifyEvaluationStop;
				Neuron.ActivationEvent           -= NeuronActivationEvent;
			}
			if (SynapseIO != null)
			{
				if (_neuralSystem != null)
				{
					_neuralSystem.NotifyEvaluationStart		-= SynapseNeuralSystemNotifyEvaluation;
					_neuralSystem.NotifyEvaluationStop		-= SynapseNeuralSystemNotifyEvaluation;
				}
				SynapseIO.ActivationEvent			    -= SynapseActivationEvent;
			}
		}

		#endregion

		/// <summary>
		/// Neuron vertices show the neuron's text; all others fall back to the synapse IO's text.
		/// </summary>
		public override string ToString()
		{
			if (Neuron != null)
			{
				return Neuron.ToString();
			}

			return SynapseIO.ToString();
		}
	}
}
