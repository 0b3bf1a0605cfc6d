/*
 * Builds the graph of an organism's neural network that the network view shows: a VertexModel for
 * each neuron and for each SynapseIO of the organism's IO manifest, and an edge for each synapse
 * whose source and target are both among them.
 */
using System.Collections.Generic;
using QuickGraph;
using GALVENO.Interfaces;
using GALVENO.Organism;
using GALVENO.PW.Models;

namespace GALVENO.PW.Controls
{
  public static class NeuralNetworkDraw
  {
    public static BidirectionalGraph<object, IEdge<object>> BuildGraph(IOrganism organism)
    {
      var graph = new BidirectionalGraph<object, IEdge<object>>();
      var vertices = new Dictionary<ISynapticConnection, VertexModel>();

      foreach (var neuron in new List<INeuron>(organism.NeuralSystem.Neurons))
        vertices[neuron] = new VertexModel(neuron);

      var ioManifest = organism.GetIOManifest();
      if (ioManifest != null)
        foreach (var synapseIO in ioManifest)
          vertices[synapseIO] = new VertexModel(synapseIO, organism.NeuralSystem);

      foreach (var vertex in vertices.Values)
        graph.AddVertex(vertex);

      foreach (var synapse in new List<ISynapse>(organism.NeuralSystem.Synapses))
      {
        VertexModel source, target;
        if (synapse.SourceNotification == null || synapse.TargetNotification == null) continue;
        if (vertices.TryGetValue(synapse.SourceNotification, out source) && vertices.TryGetValue(synapse.TargetNotification, out target))
          graph.AddEdge(new Edge<object>(source, target));
      }

      return graph;
    }
  }
}
