using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	/// <summary>
	/// Synapses Collection
	/// </summary>
	[CollectionDataContract (IsReference = true)]
	public class SynapseCollection : List<ISynapse>, ISynapseCollection
	{
		private INeuron _neuron;

		/// <summary>
		/// Return the Synapse the with the specified GUID.
		/// </summary>
		public ISynapse Find (Guid guid)
		{
			return base.FindLast (delegate (ISynapse _synapse)
			{
				return _synapse.Guid == guid;
			}
		    );
		}

		/// <summary>
		/// Returns the Synapses the with the specified BindingName String.
		/// </summary>
		public IList<ISynapse> ConnectBindingName (string bindingName)
		{
			List<ISynapse> _synapseCollection = new List<ISynapse> ();

			foreach (ISynapse _synapse in this)
			{
				if (_synapse.BindingName == bindingName)
				{
					_synapseCollection.Add (_synapse);
				}
			}
			return _synapseCollection;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GALVENO.Organism.SynapseCollection"/> class.
		/// </summary>
		public SynapseCollection (INeuron neuron) : base ()
		{
			this._neuron = neuron;
		}

		/// <summary>
		/// Private credless Initializes a new instance of the <see cref="GALVENO.Organism.SynapseCollection"/> class.
		/// </summary>
		private SynapseCollection () : base ()
		{
		}

		#region IList ISynapse Implementations

		/// <summary>
		/// Adds an object to the end of the list.
		/// </summary>
		public void Add (ISynapse synapse)
		{
			base.Add (synapse);

			if (_neuron != null)
			{
				if (_neuron.InputSynapse.Contains (synapse))
				{
					((Synapse)synapse)._targetNeuron = _neuron;
				}

				if (_neuron.OutputSynapse.Contains (synapse))
				{
					((Synapse)synapse)._sourceNeuron = _neuron;
				}
			}
		}

		/// <summary>
		/// Removes the specified synapse.
		/// </summary>
		public void Remove (ISynapse synapse)
		{
			if (_neuron != null)
			{
				if (_neuron.InputSynapse.Contains (synapse))
				{
					((Synapse)synapse)._targetNeuron = null;
				}

				if (_neuron.OutputSynapse.Contains (synapse))
				{
					((Synapse)synapse)._sourceNeuron = null;
				}
			}

			base.Remove (synapse);
		}

		#endregion

	}
}
