/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): the runtime
 * configuration that a start hands to DssEnvironment.Initialize.
 */
namespace Microsoft.Dss.Core
{
    public class DssRuntimeConfiguration
    {
        public int PublicHttpPort { get; set; }

        public int PublicTcpPort { get; set; }

        public string HostRootDir { get; set; }

        public string SecuritySettings { get; set; }
    }
}
