using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;

namespace iRobotController
{
    /// <summary>
    /// Contract class for iRobotController
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// Service contract that maps to service URIs
        /// </summary>
        [DataMember]
        public const string Identifier = "http://schemas.tempuri.org/2009/08/irobotcontroller.html";
    }



    /// <summary>
    /// iRobotController Page State
    /// </summary>
    [DataContract]
    public class iRobotControllerState
    {
        
    }


    /// <summary>
    /// iRobotController Main Operations Port
    /// </summary>
    [ServicePort]
    public class iRobotControllerOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get>
    {
    }


    /// <summary>
    /// iRobotController Get Operation
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<iRobotControllerState, W3C.Soap.Fault>>
    {
        /// <summary>
        /// Creates a new instance of Get
        /// </summary>
        public Get():base()
        {
            
        }

        /// <summary>
        /// Creates a new instance of Get
        /// </summary>
        /// <param name="body">Contents of the Get request</param>
        public Get(GetRequestType body) : base(body)
        {
            
        }

        /// <summary>
        /// Creates a new instance of Get
        /// </summary>
        /// <param name="body">Contents of the Get request</param>
        /// <param name="responsePort">Get response port</param>
        public Get(GetRequestType body, PortSet<iRobotControllerState, W3C.Soap.Fault> responsePort) : base(body, responsePort)
        {
            
        }


    }


}
