/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): namespaces that the
 * project's code imports but takes no type from. One internal placeholder each keeps them existing.
 */
namespace Microsoft.Dss.Runtime
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.Dss.Core.DsspHttp
{
    internal static class NamespacePlaceholder
    {
    }
}
