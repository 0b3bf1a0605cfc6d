/*
 * Defines the WCF contract that InboundClient implements, forwarding each upload call over its
 * channel.
 */
namespace MesopotamiaDCProxy {
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IInboundLogs {
        [System.ServiceModel.OperationContractAttribute()]
        void UploadLogs(byte[] bytes, string logName);

        /// <summary>
        /// Sends the same log payload, also tied to a user id.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UploadLogsForUser(byte[] bytes, string logName, int userId);
    }
}
