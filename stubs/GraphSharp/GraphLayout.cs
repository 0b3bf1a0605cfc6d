/*
 * Compile stand-in for GraphSharp.Controls (not served by any registry): it is no layout engine and
 * draws nothing. It holds only the GraphLayout members PW calls: the Graph dependency property (so
 * PW's XAML can bind it), Relayout, and the vertex highlights, which it only keeps in a set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QuickGraph;

namespace GraphSharp.Controls
{
    public class GraphLayout : Control
    {
        public static readonly DependencyProperty GraphProperty =
            DependencyProperty.Register("Graph", typeof(IBidirectionalGraph<object, IEdge<object>>), typeof(GraphLayout));

        private readonly HashSet<object> _highlightedVertices = new HashSet<object>();

        public IBidirectionalGraph<object, IEdge<object>> Graph
        {
            get { return (IBidirectionalGraph<object, IEdge<object>>)GetValue(GraphProperty); }
            set { SetValue(GraphProperty, value); }
        }

        public IEnumerable<object> HighlightedVertices
        {
            get { return _highlightedVertices; }
        }

        public void Relayout()
        {
        }

        public void HighlightVertex(object vertex, object highlightInfo)
        {
            _highlightedVertices.Add(vertex);
        }

        public void RemoveHighlightFromVertex(object vertex)
        {
            _highlightedVertices.Remove(vertex);
        }
    }
}
