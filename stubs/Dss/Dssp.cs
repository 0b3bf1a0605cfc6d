/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): the DSSP operation
 * and message types that the project's services put on their ports, the creation port handed to a
 * service constructor, and the SOAP fault that a response port carries on failure.
 */
using System.Threading;
using Microsoft.Ccr.Core;
using W3C.Soap;

namespace Microsoft.Dss.ServiceModel.Dssp
{
    /// <summary>
    /// Handed to a service constructor by the runtime.
    /// </summary>
    public class DsspServiceCreationPort
    {
    }

    /// <summary>
    /// A lookup of the service's description; accepted on main ports, not answered.
    /// </summary>
    public class DsspDefaultLookup
    {
    }

    /// <summary>
    /// Asks a service to stop; the runtime posts it on Shutdown.
    /// </summary>
    public class DsspDefaultDrop
    {
        internal readonly ManualResetEvent Done = new ManualResetEvent(false);
    }

    /// <summary>
    /// Body of a Get request.
    /// </summary>
    public class GetRequestType
    {
    }

    /// <summary>
    /// Success answer to a Subscribe request.
    /// </summary>
    public class SubscribeResponseType
    {
    }

    /// <summary>
    /// A response port: the answer of type T, or a Fault.
    /// </summary>
    public class DsspResponsePort<T> : PortSet<T, Fault>
    {
    }

    /// <summary>
    /// Asks a service for its state; the answer goes to ResponsePort.
    /// </summary>
    public class Get<TBody, TResponse> : IDsspGet
        where TBody : new()
        where TResponse : new()
    {
        public Get()
            : this(new TBody())
        {
        }

        public Get(TBody body)
            : this(body, new TResponse())
        {
        }

        public Get(TBody body, TResponse responsePort)
        {
            Body = body;
            ResponsePort = responsePort;
        }

        public TBody Body { get; set; }

        public TResponse ResponsePort { get; set; }

        object IDsspGet.ResponsePort
        {
            get { return ResponsePort; }
        }
    }

    /// <summary>
    /// Untyped access to a Get's response port, used by the runtime's default Get answer.
    /// </summary>
    internal interface IDsspGet
    {
        object ResponsePort { get; }
    }
}

namespace W3C.Soap
{
    /// <summary>
    /// A failure answer; Reason holds the texts that explain it.
    /// </summary>
    public class Fault
    {
        public FaultReasonText[] Reason { get; set; }
    }

    /// <summary>
    /// One reason text of a fault.
    /// </summary>
    public class FaultReasonText
    {
        public string Value { get; set; }
    }
}
