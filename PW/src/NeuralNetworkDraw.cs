using System;
using System.Collections.Generic;
using QuickGraph;
using System.Windows;
using GALVENO.Interfaces;
using System.Windows.Controls;
using GALVENO.Organism;

namespace GALVENO.PW
{
	public class NeuralNetworkDraw
	{
		private const int EXECTIMEOUT =1000;
		private NeuralNetworkWPF _nnwpf;
		# region WPF Display Code

		/// <summary>
		/// method is a inorder to account for the layout update provided by the dynamic layout
		/// In the case that the neural structure is changed by the organism and a screen update is necessary
		/// </summary>
		/// <param name="organism"></param>
		/// <param name="nnWPF"></param>
		/// <param name="showNNetAnimations"></param>
		public void DisplaySelectedItemWPF(IOrganism organism, NeuralNetworkWPF nnWPF, bool showNNetAnimations)
		{
			if (organism == null)
			{
				throw new ArgumentException("organism");
			}

			if (nnWPF == null)
			{
				throw new ArgumentException("NeuralNetworkWPF");
			}

            DisplayBuildGraph(organism, nnWPF);
			_nnwpf = nnWPF;

			if (showNNetAnimations)
			{
				organism.NeuralSystem.NeuralSystemUpdateHandler += this.UpdateDisplay;
			}
		}

		private void DisplayBuildGraph(IOrganism organism, NeuralNetworkWPF nnWPF)
		{
            BidirectionalGraph<object, IEdge<object>> graph = BuildGraph(organism);

			nnWPF.GraphToVisualize = graph;			
		}

		private void UpdateDisplay(object sender, EventArgs e)
		{
            DisplayBuildGraph(((INeuralSystem)sender).Organism, _nnwpf);
		}

		/// <summary>
		/// Builds a graph of a neural system for WPF display
		/// </summary>
		/// <param name="organism"></param>
		/// <returns></returns>
		public BidirectionalGraph<object, IEdge<object>> BuildGraph(IOrganism organism)
		{
			if (organism == null)
			{
				throw new ArgumentException("organism");
			}

			BidirectionalGraph<object, IEdge<object>> g = new BidirectionalGraph<object, IEdge<object>>();

			foreach (var n in new List<INeuron>(organism.NeuralSystem.Neurons))
			{
				g.AddVertex(n);
			}

			foreach(var n in new List<SynapseIO>(((IPhysical)organism.Cells.FindPhysicalZygote()).IOManifest))
			{
				g.AddVertex(n);
			}

			foreach (var n in new List<INeuron>(organism.NeuralSystem.Neurons))
			{
                AddSynapsesToGraph(organism,g,n.InputSynapse);
                AddSynapsesToGraph(organism, g, n.OutputSynapse);
			}

			return g;
		}

        /// <summary>
        /// Adds an edge for each synapse whose ends are both vertices of the graph, resolving unbound ends through the IO manifest
        /// </summary>
        private static void AddSynapsesToGraph(IOrganism organism, BidirectionalGraph<object, IEdge<object>> graph, ISynapseCollection synapses)
        {
            foreach (ISynapse s in synapses)
            {
                object source = s.SourceNeuron;
                object target = s.TargetNeuron;

                if (source == null)
                {
                    foreach (SynapseIO sio in ((IPhysical)organism.Cells.FindPhysicalZygote()).IOManifest)
                    {
                        if (sio.bindingName == s.BindingName)
                        {
                            source = sio;
                        }
                    }
                }

                if (target == null)
                {
                    foreach (SynapseIO sio in ((IPhysical)organism.Cells.FindPhysicalZygote()).IOManifest)
                    {
                        if (sio.bindingName == s.BindingName)
                        {
                            target = sio;
                        }
                    }
                }

                if (source != null && target != null && graph.ContainsVertex(source) && graph.ContainsVertex(target))
                {
                    graph.AddEdge(new EdgeSynapse(source, target));
                }
            }        
        }

		# endregion
	}
}
