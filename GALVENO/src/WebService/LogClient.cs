namespace GALVENO.WebService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LogClient : System.ServiceModel.ClientBase<IInboundLogs>, IInboundLogs {
        
        public LogClient() {
        }
        
        public LogClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LogClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LogClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LogClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public void UploadLogs(byte[] bytes, string logName) {
            base.Channel.UploadLogs(bytes, logName);
        }

        public void UploadLogsForUser(byte[] bytes, string logName, int userId) {
            base.Channel.UploadLogsForUser(bytes, logName, userId);
        }
    }
}
