/*
 * Provides the client-side contract for a simulated contact sensor service, so that other services
 * can create it and talk to it. Both CreateService overloads build a ServiceInfoType from the
 * contract Identifier and post a Create request to a constructor service port.
 * CombinedOperationsPort exposes a contact sensor array operations port, registered under the same
 * Identifier.
 */
using System.Xml.Serialization;
using W3C.Soap;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;


namespace Microsoft.Robotics.Services.Simulation.Sensors.Bumper.Proxy
{
    [System.ComponentModel.DisplayName("Simulated Generic Contact Sensors-Mesopotamia")]
    [XmlTypeAttribute(IncludeInSchema = false)]
    public class Contract
    {
        /// <summary>
        /// The creation requests and the combined port's metadata both use this identifier, which
        /// ties them to one contract.
        /// </summary>
        public const string Identifier = "http://schemas.microsoft.com/robotics/simulation/services/2009/05/simulatedbumper.html";

        public static DsspResponsePort<CreateResponse> CreateService(
            Microsoft.Dss.Services.Constructor.ConstructorPort constructorServicePort, string service, params PartnerType[] partners)
        {
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();
            ServiceInfoType info = new ServiceInfoType(Identifier, service);
            // With params, a call that passes no partners gives an empty array and so an empty
            // list. Only an explicit null leaves PartnerList unset.
            if(partners != null)
            {
                info.PartnerList = new System.Collections.Generic.List<PartnerType>(partners);
            }
            Microsoft.Dss.Services.Constructor.Create create = new Microsoft.Dss.Services.Constructor.Create(info, response);
            // Posting does not wait. The caller gets the CreateResponse or a fault later on the
            // returned port.
            constructorServicePort.Post(create);
            return response;
        }

        public static DsspResponsePort<CreateResponse> CreateService(
            Microsoft.Dss.Services.Constructor.ConstructorPort constructorServicePort, params PartnerType[] partners)
        {
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();
            // Passing null for the service is the only difference from the overload above.
            ServiceInfoType info = new ServiceInfoType(Identifier, null);
            if(partners != null)
            {
                info.PartnerList = new System.Collections.Generic.List<PartnerType>(partners);
            }
            Microsoft.Dss.Services.Constructor.Create create = new Microsoft.Dss.Services.Constructor.Create(info, response);
            constructorServicePort.Post(create);
            return response;
        }
    }
}

namespace Microsoft.Robotics.Services.Simulation.Sensors.Bumper.Proxy 
{
    public class CombinedOperationsPort : Microsoft.Dss.Core.DssCombinedOperationsPort
    {
        public Microsoft.Robotics.Services.ContactSensor.Proxy.ContactSensorArrayOperations ContactSensorArrayOperations;

        //Initialize must be called after creating combined operation port
        public CombinedOperationsPort()
        {
            ContactSensorArrayOperations = new Microsoft.Robotics.Services.ContactSensor.Proxy.ContactSensorArrayOperations();
            // The port is created before this metadata so that Initialize registers a real
            // instance under the name "ContactSensorArrayOperations".
            Microsoft.Dss.Core.DssOperationsPortMetadata[] meta = new Microsoft.Dss.Core.DssOperationsPortMetadata[]{
                new Microsoft.Dss.Core.DssOperationsPortMetadata(ContactSensorArrayOperations, Microsoft.Robotics.Services.Simulation.Sensors.Bumper.Proxy.Contract.Identifier, "ContactSensorArrayOperations","")
            };
            Initialize(meta);
        }
    }
}
