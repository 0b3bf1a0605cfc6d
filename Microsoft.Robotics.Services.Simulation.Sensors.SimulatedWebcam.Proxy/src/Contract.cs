/*
 * Defines the contract identifier for a DSS service proxy and two helpers that ask a hosting
 * environment's constructor service to create an instance of that contract. Each helper builds a
 * ServiceInfoType from the identifier, copies any partners into a new list, posts a Create message
 * carrying a fresh response port, and returns that port. The return happens right after posting,
 * so creation completes asynchronously and its outcome arrives on the returned port.
 */
namespace Microsoft.Robotics.Services.Simulation.Sensors.SimulatedWebcam.Proxy
{

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using DsspDef = Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.ServiceModel.Dssp;
    using W3C.Soap;
    
    
    [Description("Provides access to a simulated WebCam.")]
    [XmlType(IncludeInSchema=false)]
    [DisplayName("Simulated Webcam-Mesopotamia")]
    public class Contract
    {
        
        /// <summary>
        /// Contract key placed in the ServiceInfoType by both CreateService overloads.
        /// </summary>
        public const string Identifier = "http://schemas.microsoft.com/2010/09/simulatedwebcam.user.html";
        
        /// <summary>
        /// CreateService
        /// </summary>
        /// <param name="constructorServicePort">constructor port on hosting environment</param>
        /// <param name="service">service name</param>
        /// <param name="partners">Partner services connection info</param>
        /// <returns>Dssp response port</returns>    
        public static DsspResponsePort<CreateResponse> CreateService(Microsoft.Dss.Services.Constructor.ConstructorPort constructorServicePort, string service, params PartnerType[] partners) {
            DsspResponsePort<CreateResponse> createResponsePort = new DsspResponsePort<CreateResponse>();
            ServiceInfoType serviceInfo = new ServiceInfoType(Identifier, service);
            if (partners != null) {
                // With params, calling without partners gives an empty array rather than null, so
                // the list is usually set; an explicit null leaves PartnerList unset.
                serviceInfo.PartnerList = new List<PartnerType>(partners);
            }
            Microsoft.Dss.Services.Constructor.Create createDssService = new Microsoft.Dss.Services.Constructor.Create(serviceInfo, createResponsePort);
            constructorServicePort.Post(createDssService);
            // Returned before the constructor replies; the caller must receive on this port to
            // learn whether creation succeeded or failed.
            return createResponsePort;
        }
        
        public static DsspResponsePort<CreateResponse> CreateService(Microsoft.Dss.Services.Constructor.ConstructorPort constructorServicePort, params PartnerType[] partners) {
            DsspResponsePort<CreateResponse> createResponsePort = new DsspResponsePort<CreateResponse>();
            // Unlike the other overload, no service name is supplied; null is passed in its place.
            ServiceInfoType serviceInfo = new ServiceInfoType(Identifier, null);
            if (partners != null) {
                serviceInfo.PartnerList = new List<PartnerType>(partners);
            }
            Microsoft.Dss.Services.Constructor.Create createDssService = new Microsoft.Dss.Services.Constructor.Create(serviceInfo, createResponsePort);
            constructorServicePort.Post(createDssService);
            return createResponsePort;
        }
    }
}
