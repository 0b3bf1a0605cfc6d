/*
 * Draws the selected organism's neural network as a graph and flashes vertices as they activate. A
 * selection event leads to StartDisplaySelectedOrganism, and StartGraphDrawing queues one
 * DrawGraph on the UI dispatcher. DrawGraph builds the graph and subscribes to the neural system's
 * update event and to each vertex's activation event. Activations are filtered through a static
 * set so that each vertex is highlighted once per cycle. Highlights are cleared either when
 * evaluation stops or, in indicative mode, by a 250 ms timer. The display mode sets the dispatcher
 * priority used for highlight work, with Off mapped to Inactive so that queued highlights are not
 * processed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using GraphSharp.Controls;
using QuickGraph;
using GALVENO.Misc;
using GALVENO.Organism;
using GALVENO.PW.Controls;
using GALVENO.PW.Models;

namespace GALVENO.PW.ViewModels
{
  public class NNetViewModel : DataModel, IDisposable
  {
    /// <summary>
    /// Holds the vertices already highlighted since the last clear. It is used as a set, is static
    /// and so is shared by every instance, and is guarded by SyncObject.
    /// </summary>
    private static readonly Dictionary<object, object> VertexLists = new Dictionary<object, object>();

    private readonly GraphLayout _graphLayout;

    private static readonly object SyncObject = new object();

    /// <summary>
    /// The arguments are days, hours, minutes, seconds and milliseconds, so this is the 250 ms
    /// period of the indicative-mode clear timer.
    /// </summary>
    private readonly TimeSpan _refreshRate = new TimeSpan(0, 0, 0, 0, 250);

    private BidirectionalGraph<object, IEdge<object>> _graphToVisualize;

    private IOrganism _currentOrganism;

    private DispatcherPriority _dispatcherPriority = DispatcherPriority.Background;

    private readonly Action<IOrganism> _drawGraph;

    private readonly Action _unHighLightAction;

    private readonly HighLightVertexDelegate _highLightVertexHandler;

    private readonly SimEnv _simEnv = SimEnv.Instance;

    private bool _drawRequested;

    private Timer _clearTimer;

    private bool _highLightingEnabled;

    private NeuralNetworkDisplayMode _neuralNetworkDisplayMode;

    private delegate void HighLightVertexDelegate(object vertex);

    #region Designer Stuff               
    public BidirectionalGraph<object, IEdge<object>> GraphToVisualize
    {
      get { return _graphToVisualize; }
      private set
      {
        // The same-value check avoids raising a change notification and a full relayout for an
        // unchanged graph.
        if (_graphToVisualize == value) return;
        _graphToVisualize = value;
        RaisePropertyChanged("GraphToVisualize");
        if (value != null) _graphLayout.Relayout();
      }
    }

    public IOrganism CurrentOrganism
    {
      get { return _currentOrganism; }
    }

    public NeuralNetworkDisplayMode NeuralNetworkDisplayMode
    {
      get { return _neuralNetworkDisplayMode; }
      set
      {
        // Handlers are removed before the mode changes because AddNeuralSystemHandlers chooses
        // between the timer and the evaluation-stop event based on the mode; the redraw below then
        // subscribes again with the new choice.
        bool requiresRedraw = _neuralNetworkDisplayMode != value;
        if (requiresRedraw) RemoveVertexAndNeuralHandlers();
        lock (SyncObject)
        {
          _neuralNetworkDisplayMode = value;
          switch (value)
          {
            case NeuralNetworkDisplayMode.Off:
              _dispatcherPriority = DispatcherPriority.Inactive;
              break;
            case NeuralNetworkDisplayMode.Indicitive:
              _dispatcherPriority = DispatcherPriority.Background;
              break;
            case NeuralNetworkDisplayMode.RealTime:
              _dispatcherPriority = DispatcherPriority.Send;
              break;
          }
        }
        EvaluateHighLighting();
        if (requiresRedraw && _currentOrganism != null )StartDisplaySelectedOrganism(_currentOrganism);
      }
    }
    #endregion
    #region BackEnd

    public NNetViewModel(GraphLayout graphLayout)
    {
      _graphLayout = graphLayout;
      _highLightVertexHandler = HighLightVertexInLayout;
      _drawGraph = DrawGraph;
      _unHighLightAction = UnhighlightCallBack;
      SimEnv.Instance.OnSetSelectedOrganismEvent += DisplaySelectedItem;
    }

    private void DisplaySelectedItem(IOrganism organism)
    {
      // Reselecting the shown organism does nothing, so its graph is not rebuilt.
      if (organism == null || organism == _currentOrganism) return;
      StartDisplaySelectedOrganism(organism);
    }

    private void StartDisplaySelectedOrganism(IOrganism organism)
    {
      if (_currentOrganism != null && _currentOrganism.NeuralSystem != null)
        RemoveVertexAndNeuralHandlers();

      _currentOrganism = organism;

      // An organism without a neural system shows an empty graph and gets no handlers, so nothing
      // will trigger a redraw for it.
      if (_currentOrganism.NeuralSystem == null)
      {
        GraphToVisualize = new BidirectionalGraph<object, IEdge<object>>();
        _highLightingEnabled = false;
        return;
      }

      StartGraphDrawing(_currentOrganism);
    }

    private void AddNeuralSystemHandlers()
    {
      _currentOrganism.NeuralSystem.NeuralSystemUpdateHandler += NeuralSystemUpdateHandler;
      // The old timer is disposed first so that at most one clear timer runs for each view model.
      if (_clearTimer != null) _clearTimer.Dispose();
      if(NeuralNetworkDisplayMode != NeuralNetworkDisplayMode.Indicitive)
      { 
        _currentOrganism.NeuralSystem.NotifyEvaluationStop += NeuralSystemEvaluationStop;
        return;
      }
      _clearTimer = new Timer((obj) =>
      {
        NeuralSystemEvaluationStop();
      }, null, _refreshRate, _refreshRate);
    }

    private void RemoveNeuralSystemHandlers()
    {
      if (_currentOrganism == null || _currentOrganism.NeuralSystem == null) return;
      _currentOrganism.NeuralSystem.NeuralSystemUpdateHandler -= NeuralSystemUpdateHandler;
      _currentOrganism.NeuralSystem.NotifyEvaluationStop -= NeuralSystemEvaluationStop;
    }

    private void NeuralSystemUpdateHandler()
    {
      // Fires on every network update, but StartGraphDrawing coalesces the calls: three updates
      // before the dispatcher runs produce one DrawGraph.
      StartGraphDrawing(_currentOrganism);
    }

    private void StartGraphDrawing(IOrganism organism)
    {
      // The flag stays set until DrawGraph runs on the UI thread and resets it.
      if (_drawRequested) return;
      _drawRequested = true;
      UIDispatcher.BeginInvoke(DispatcherPriority.Background, _drawGraph, organism);
    }

    private void DrawGraph(IOrganism organism)
    {
      _drawRequested = false;

      // Must happen before the graph is set to null, because RemoveHandlers unsubscribes by
      // walking the current graph's vertices.
      RemoveVertexAndNeuralHandlers();
      GraphToVisualize = null;
      lock (SyncObject) VertexLists.Clear();
      _highLightingEnabled = false;

      if (_graphLayout.Visibility != System.Windows.Visibility.Visible) _graphLayout.Visibility = System.Windows.Visibility.Visible;

      BidirectionalGraph<object, IEdge<object>> graph = NeuralNetworkDraw.BuildGraph(_currentOrganism);
      // The network handlers are attached even for an edgeless graph, so a later update can still
      // redraw it.
      AddNeuralSystemHandlers();

      if (graph.EdgeCount == 0)
      {
        GraphToVisualize = new BidirectionalGraph<object, IEdge<object>>();

        EvaluateHighLighting();
        return;
      }

      GraphToVisualize = graph;
      // In Off mode no vertex activation handlers are attached, so activations are never
      // highlighted.
      if (NeuralNetworkDisplayMode != NeuralNetworkDisplayMode.Off) AddHandlers();

      EvaluateHighLighting();
    }

    private void RemoveVertexAndNeuralHandlers()
    {
      RemoveHandlers();
      RemoveNeuralSystemHandlers();
    }

    private void EvaluateHighLighting()
    {
      // Highlighting needs a non-empty graph with at least one edge and a mode other than Off.
      if (GraphToVisualize != null && GraphToVisualize.VertexCount > 0 && GraphToVisualize.EdgeCount > 0 && NeuralNetworkDisplayMode != NeuralNetworkDisplayMode.Off)
      {
        _highLightingEnabled = true;
        return;
      }
      _highLightingEnabled = false;
    }

    private void RemoveHandlers()
    {
      if (GraphToVisualize == null) return;
      foreach (var vertex in GraphToVisualize.Vertices)
      {
        // Every vertex is expected to be a VertexModel; any other vertex type makes this cast
        // throw.
        var vm = (VertexModel) vertex;
        vm.VertexActivation -= HighLightVertex;
      }
    }

    private void AddHandlers()
    {
      foreach (var vertex in GraphToVisualize.Vertices)
      {
        var vm = (VertexModel) vertex;
        vm.VertexActivation += HighLightVertex;
      }
    }
    private void HighLightVertex(object vertex)
    {
      if (!_highLightingEnabled) return;
      try
      {
        lock (SyncObject)
        {
          // A vertex already highlighted in this cycle is skipped until NeuralSystemEvaluationStop
          // clears the set.
          if (VertexLists.ContainsKey(vertex)) return;
          VertexLists.Add(vertex, true);
        }
        // Checked again because highlighting can be turned off on another thread while this thread
        // waits for the lock.
        if (!_highLightingEnabled) return;
        if (NeuralNetworkDisplayMode == NeuralNetworkDisplayMode.RealTime)
        {
          // In real-time mode the raising thread waits for the highlight to be drawn, at Send
          // priority.
          UIDispatcher.Invoke(_dispatcherPriority, _highLightVertexHandler, vertex);
          return;
        }
        UIDispatcher.BeginInvoke(_dispatcherPriority, _highLightVertexHandler, vertex);
      }
      catch (Exception e)
      {
        _simEnv.TraceLogger.LogWarn("Exception trying to highlight vertex " + vertex + " with exception " + e.Message);
      }
    }

    private void HighLightVertexInLayout(object vertex)
    {
      try
      {
        // The graph may have been replaced since this call was queued, so only vertices still in
        // it are highlighted.
        if (_highLightingEnabled && GraphToVisualize.ContainsVertex(vertex)) _graphLayout.HighlightVertex(vertex, "Source");
      }
      catch (Exception e)
      {
        _simEnv.TraceLogger.LogWarn("Exception trying to highlight and remove vertex " + vertex + " with exception " + e.Message);
      }

    }

    private void NeuralSystemEvaluationStop()
    {
      lock (SyncObject)
      {
        // If nothing has been highlighted since the last clear, no unhighlight is dispatched, so
        // quiet 250 ms timer ticks cost no UI work.
        if (VertexLists.Count == 0) return;
        VertexLists.Clear();
      }
      if (_highLightingEnabled)
      {
        if (NeuralNetworkDisplayMode == NeuralNetworkDisplayMode.RealTime)
        {
          UIDispatcher.Invoke(_dispatcherPriority, _unHighLightAction);
          return;
        }
        UIDispatcher.BeginInvoke(_dispatcherPriority, _unHighLightAction);
      }
    }
    private void UnhighlightCallBack()
    {
      // Works on a copy, because removing a highlight changes the collection being looped over.
      foreach (var vertex in new List<object>(_graphLayout.HighlightedVertices))
        _graphLayout.RemoveHighlightFromVertex(vertex);
    }
    #endregion
    #region IDisposable
    public void Dispose()
    {
      // Turned off first so that activations still arriving return early while the handlers are
      // being removed.
      _highLightingEnabled = false;
      // Through the setter, this moves the dispatcher priority to Inactive before the handlers are
      // removed and the dispatcher is shut down.
      NeuralNetworkDisplayMode = NeuralNetworkDisplayMode.Off;
      RemoveVertexAndNeuralHandlers();
      SimEnv.Instance.OnSetSelectedOrganismEvent -= DisplaySelectedItem;
      if (_clearTimer != null) _clearTimer.Dispose();
      UIDispatcher.InvokeShutdown();
    }
    #endregion
  }
}
