/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): the registry of
 * state transforms between a service's own state type and its proxy type. Transform assemblies
 * register from their type initializers, which DssEnvironment.Initialize runs; the runtime uses the
 * registry when it answers a Get whose response port wants the other type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Dss.Core.Attributes;

namespace Microsoft.Dss.Core.Transforms
{
    /// <summary>
    /// Base of the transform classes; holds the registered transforms.
    /// </summary>
    public class TransformBase
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<Type, Transform> ProxyTransforms = new Dictionary<Type, Transform>();
        private static readonly Dictionary<Type, Transform> SourceTransforms = new Dictionary<Type, Transform>();

        /// <summary>
        /// Registers the transform from a proxy type to its service type.
        /// </summary>
        public static void AddProxyTransform(Type proxyType, Transform transform)
        {
            lock (Sync)
            {
                ProxyTransforms[proxyType] = transform;
            }
        }

        /// <summary>
        /// Registers the transform from a service type to its proxy type.
        /// </summary>
        public static void AddSourceTransform(Type sourceType, Transform transform)
        {
            lock (Sync)
            {
                SourceTransforms[sourceType] = transform;
            }
        }

        /// <summary>
        /// Transforms value by the transform registered for its exact type, if there is one.
        /// </summary>
        internal static bool TryTransform(object value, out object result)
        {
            result = null;
            if (value == null)
                return false;
            Transform transform;
            lock (Sync)
            {
                if (!SourceTransforms.TryGetValue(value.GetType(), out transform))
                    ProxyTransforms.TryGetValue(value.GetType(), out transform);
            }
            if (transform == null)
                return false;
            result = transform(value);
            return true;
        }
    }
}
