/*
 * Stand-in for the proxy assembly (iRobotController.Y2009.M08.Proxy) that the Microsoft Robotics DSS
 * tools generate from the iRobotController service: the proxy side of its state, which the
 * service's transform (Dss.Transforms.TransformiRobotController) converts to and from. The state has no
 * members, as the service's own iRobotControllerState has none.
 */
using Microsoft.Dss.Core.Attributes;

namespace iRobotController.Proxy
{
    /// <summary>
    /// iRobotController state, proxy side
    /// </summary>
    [DataContract]
    public class iRobotControllerState
    {
    }
}
