/*
 * Graph edge whose constructor accepts each endpoint only if it is a SynapseIO or an INeuron,
 * throwing ArgumentException that names the rejected side.
 */
using QuickGraph;
using System;
using GALVENO.Interfaces;

namespace GALVENO.PW
{
    public class EdgeSynapse : IEdge<object>
    {
        public object Source { get; set; }
        public object Target { get; set; }

        public EdgeSynapse(object source, object target)
        {
            // A null endpoint fails both type tests, so it is rejected here too.
            if (source is SynapseIO == false && source is INeuron == false)
            {
                throw new ArgumentException("source");
            }

            if (target is SynapseIO == false && target is INeuron == false)
            {
                throw new ArgumentException("target");
            }

            this.Source = source;
            this.Target = target;
        }
    }
}
