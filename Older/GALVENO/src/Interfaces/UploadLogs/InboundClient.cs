namespace GALVENO.Interfaces.UploadLogs
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;

    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="UploadLogs.IInbound")]
    public interface IInbound
    {
        [OperationContractAttribute(Action="http://tempuri.org/IInbound/UploadLogs", ReplyAction="http://tempuri.org/IInbound/UploadLogsResponse")]
        void UploadLogs(byte[] bytes, string logName);
        
        [OperationContractAttribute(Action="http://tempuri.org/IInbound/Increment", ReplyAction="http://tempuri.org/IInbound/IncrementResponse")]
        int Increment(int number);
    }
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class InboundClient : ClientBase<IInbound>, IInbound
    {
        public InboundClient()
        {
        }
        
        public InboundClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public InboundClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public InboundClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public InboundClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public void UploadLogs(byte[] bytes, string logName)
        {
            base.Channel.UploadLogs(bytes, logName);
        }
        
        public int Increment(int number)
        {
            return base.Channel.Increment(number);
        }
    }
}
