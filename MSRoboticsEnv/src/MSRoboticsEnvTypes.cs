using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;

namespace GALVENO.MSRoboticsEnv
{
    /// <summary>
    /// Contract class for MSRoboticsEnv
    /// </summary>
    public sealed class Contract
    {
        [DataMember]
        public const string Identifier = Globals.MSRoboticEnvContract;
    }

    /// <summary>
    /// MSRoboticsEnv state
    /// </summary>
    [DataContract]
    public class MSRoboticsEnvState
    {
    }

    /// <summary>
    /// MSRoboticsEnv main operations port
    /// </summary>
    [ServicePort]
    public class MSRoboticsEnvOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get>
    {
    }

    /// <summary>
    /// MSRoboticsEnv Get operation
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<MSRoboticsEnvState, W3C.Soap.Fault>>
    {
    }
}
