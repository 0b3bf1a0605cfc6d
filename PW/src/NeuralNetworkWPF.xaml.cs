/*
 * Shows the neural network of the organism selected in SimEnv as a graph and briefly highlights
 * neurons and IO vertices as they fire. On selection it follows the organism's neural-system
 * update event and rebuilds the graph through NeuralNetworkDraw on the UI dispatcher. After each
 * rebuild it moves the activation and firing handlers from the previous graph's neurons and
 * synapses to the new graph's. The static neurons list and synapses map record what is subscribed
 * so the handlers can be detached later, and every instance of the control shares them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using QuickGraph;
using GALVENO.Organism;
using GALVENO.Interfaces;

using System.Windows.Threading;
using System.Threading;

namespace GALVENO.PW
{
	public partial class NeuralNetworkWPF : UserControl
	{
        NeuralNetworkDraw _nnd;
		/// <summary>
		/// Captured at construction, so it is the dispatcher of the thread that created the
		/// control; graph changes are marshalled through it.
		/// </summary>
		Dispatcher _uiDispatcher;
		IOrganism _currentOrganism;
		delegate void HighLightVertexDelegate(object vertex);
		HighLightVertexDelegate UnHighLightVertexHandler;
		HighLightVertexDelegate HighLightVertexHandler;
		static List<INeuron> neurons = new List<INeuron>();
		/// <summary>
		/// Maps each subscribed synapse that has an unbound end to the IO vertex that stands for
		/// it, so a firing synapse can highlight that vertex.
		/// </summary>
		static Dictionary<ISynapse, SynapseIO> synapses = new Dictionary<ISynapse, SynapseIO>();

		public IBidirectionalGraph<object, IEdge<object>> GraphToVisualize { get; set; }

		int _animationDuration = 100;

		public NeuralNetworkWPF()
		{
			InitializeComponent();
			_uiDispatcher = Dispatcher.CurrentDispatcher;
			UnHighLightVertexHandler = new HighLightVertexDelegate(UnHighLightVertexInLayout);
			HighLightVertexHandler = new HighLightVertexDelegate(HighLightVertexInLayout);
			SimEnv.Instance.OnSetSelectedOrganismEvent += DisplaySelectedItem;
		}

		#region Display Code

		public void DisplaySelectedItem(IOrganism organism)
		{
			// Passing null, or reselecting the current organism, does nothing.
			if (organism != null && organism != _currentOrganism)
			{
				if (_currentOrganism != null && _currentOrganism.NeuralSystem != null)
				{
					// Detaching from the previous organism first means its updates no longer
					// redraw this control.
					_currentOrganism.NeuralSystem.NeuralSystemUpdateHandler -= NeuralSystemUpdateHandler;
				}

				_currentOrganism = organism;

				if (organism.NeuralSystem == null)
				{
					_uiDispatcher.Invoke((Action)(() =>
					{
						this.graphLayout.Visibility = System.Windows.Visibility.Hidden;
					}));

					return;
				}

				_currentOrganism.NeuralSystem.NeuralSystemUpdateHandler += NeuralSystemUpdateHandler;

				DisplayGraph(_currentOrganism);  
			}
        }

		private void NeuralSystemUpdateHandler(object sender, EventArgs e)
		{
			DisplayGraph(((INeuralSystem)sender).Organism);
		}

		private void DisplayGraph(IOrganism organism)
		{
			_uiDispatcher.Invoke((Action)(() =>
				{
					_nnd = new NeuralNetworkDraw();

					if(this.graphLayout.Visibility != System.Windows.Visibility.Visible)
					{
						this.graphLayout.Visibility = System.Windows.Visibility.Visible;
					}

					this.graphLayout.Graph = _nnd.BuildGraph(organism);
					// Removal must come before adding, because RemoveHandlers clears both static
					// collections.
					RemoveHandlers();
					AddHandlers();	
				}));
		}

		private void RemoveHandlers()
		{
			foreach (var neuron in neurons)
			{
				neuron.ActivationEvent -= this.neuronActivationEvent;
			}

			foreach (var synapseKey in synapses)
			{
				if (synapseKey.Key.SourceNeuron == null)
				{
					synapseKey.Key.InboundFiringListeners -= this.synapseInboundFiringListener;
				}
				
				if (synapseKey.Key.TargetNeuron == null)
				{
					synapseKey.Key.OutboundFiringListeners -= this.synapseOutboundFiringListener;
				}
			}

			neurons.Clear();
			synapses.Clear();
		}

		private void AddHandlers()
		{
			foreach (object o in this.graphLayout.Graph.Vertices)
			{
				if(o is INeuron)
				{
					(o as INeuron).ActivationEvent += this.neuronActivationEvent;
					neurons.Add(o as INeuron);
				}
				else if(o is SynapseIO)
				{
					foreach (ISynapse synapse in _currentOrganism.NeuralSystem.Synapses.ConnectBindingName(((SynapseIO)o).bindingName))
					{
						// A synapse already mapped was subscribed through an earlier IO vertex, so
						// it is skipped to avoid subscribing twice.
						if (synapses.ContainsKey(synapse))
						{
							continue;
						}

						if (synapse.SourceNeuron == null)
						{
							synapse.InboundFiringListeners += this.synapseInboundFiringListener;
							synapses.Add(synapse, (SynapseIO)o);
						}

						if (synapse.TargetNeuron == null)
						{
							synapse.OutboundFiringListeners += this.synapseOutboundFiringListener;
							// The indexer is used because a synapse with both ends unbound was
							// already added just above, and Add would throw on the duplicate key.
							synapses[synapse] = (SynapseIO)o;
						}
					}
                }
            }

		}

		private void synapseOutboundFiringListener(object sender, long outputValue, string bindingName, string compositeguid)
		{
			synapseActivationEvent(sender);
		}

		private void synapseInboundFiringListener(object sender, long inputValue)
		{
			synapseActivationEvent(sender);
		}

		private void synapseActivationEvent(object sender)
		{
			SynapseIO target;
			if (synapses.TryGetValue((ISynapse)sender, out target))
			{
				HighLightVertex(target);
			}
		}

		private void neuronActivationEvent(object sender, EventArgs e)
		{
			HighLightVertex(sender);
		}

		private void HighLightVertex(object vertex)
		{
			// Invoke waits until the dispatcher has run the highlight at Background priority, so
			// the firing thread blocks until then.
			this.Dispatcher.Invoke(DispatcherPriority.Background, HighLightVertexHandler, vertex);
		}

		private void UnhighlightCallback(object vertex)
		{
			this.Dispatcher.Invoke(DispatcherPriority.Background, UnHighLightVertexHandler, vertex);
		}

		private void UnHighLightVertexInLayout(object vertex)
		{
			this.graphLayout.RemoveHighlightFromVertex(vertex);
		}

		private void HighLightVertexInLayout(object vertex)
		{
			if (this.graphLayout.Graph.ContainsVertex(vertex))
			{
				this.graphLayout.HighlightVertex(vertex, "Source");
				Timer timer = null;
				// The timer is created stopped and started by Change, so timer is assigned before
				// the callback can run and dispose it. A period of -1 makes it fire only once, 100
				// ms later.
				timer = new Timer(state => { UnhighlightCallback(state); timer.Dispose(); }, vertex, Timeout.Infinite, -1);
				timer.Change(_animationDuration, -1);
			}
		}

		#endregion
	}
}
