using System.ServiceModel;

namespace GALVENO.WebService
{
    // NOTE: If you change the interface name "IInboundLogs" here, you must also update the reference to "IInboundLogs" in App.config.
    [ServiceContract]
    public interface IInboundLogs
    {
        [OperationContract]
        void UploadLogs(byte[] bytes, string logName);

        [OperationContract]
        void UploadLogsForUser(byte[] bytes, string logName, int userId);
    }
}
