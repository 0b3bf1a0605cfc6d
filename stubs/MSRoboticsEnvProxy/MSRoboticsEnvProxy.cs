/*
 * Stand-in for the proxy assembly (MSRoboticsEnv.Y2008.M11.Proxy) that the Microsoft Robotics DSS
 * tools generate from the MSRoboticsEnv service: the proxy side of its state, which the service's
 * transform (Dss.Transforms.TransformMSRoboticsEnv) converts to and from. The state has no members,
 * as the service's own MSRoboticsEnvState has none.
 */
using Microsoft.Dss.Core.Attributes;

namespace GALVENO.MSRoboticsEnv.Proxy
{
    /// <summary>
    /// MSRoboticsEnv state, proxy side
    /// </summary>
    [DataContract]
    public class MSRoboticsEnvState
    {
    }
}
