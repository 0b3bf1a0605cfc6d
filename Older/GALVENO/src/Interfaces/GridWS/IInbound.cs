/*
 * Declares the WCF service contract a client uses to reach the grid: uploading log bytes, getting
 * a user ID, listing and loading scenarios, and loading or saving organisms as a DALList. Every
 * operation has both an action and a reply action set by attribute, so each call is request-reply.
 * Most operations take a UserID, the same int type that GetNewUserID returns.
 */
namespace GALVENO.Interfaces.GridWS {
    
    
    /// <summary>
    /// Client interface to Inbound for access to Service Grid hosted Organisms.
    /// </summary>
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="GridWS.IInbound")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IInbound {
        
        /// <summary>
        /// Although it returns void, UploadLogs is not marked one-way, so the caller blocks until
        /// the reply arrives and receives any service fault.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/UploadLogs", ReplyAction="http://tempuri.org/IInbound/UploadLogsResponse")]
        void UploadLogs(byte[] bytes, string logName);
        
        /// <summary>
        /// Same upload as UploadLogs, with the log tied to a UserID.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/UploadLogsForUser", ReplyAction="http://tempuri.org/IInbound/UploadLogsForUserResponse")]
        void UploadLogsForUser(byte[] bytes, string logName, int UserID);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/GetPreferredScenario", ReplyAction="http://tempuri.org/IInbound/GetPreferredScenarioResponse")]
        string GetPreferredScenario(string hostVersion, int UserID);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/GetNewUserID", ReplyAction="http://tempuri.org/IInbound/GetNewUserIDResponse")]
        int GetNewUserID(string machineName, string hostVersion);
        
        /// <summary>
        /// Returns scenario names as strings, keyed by host version and user; LoadScenario takes a
        /// scenario name to fetch the full Scenario.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/GetScenarioList", ReplyAction="http://tempuri.org/IInbound/GetScenarioListResponse")]
        string[] GetScenarioList(string hostVersion, int UserID);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/LoadScenario", ReplyAction="http://tempuri.org/IInbound/LoadScenarioResponse")]
        GALVENO.Interfaces.GridWS.Scenario LoadScenario(string scenarioName, int UserID);
        
        /// <summary>
        /// LoadDAL and SaveDAL both key on scenarioName and UserID; LoadDAL also sends an
        /// organismCount with the request.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/LoadDAL", ReplyAction="http://tempuri.org/IInbound/LoadDALResponse")]
        GALVENO.Interfaces.GridWS.DALList LoadDAL(string scenarioName, int UserID, int organismCount);
        
        /// <summary>
        /// The returned int is not given a meaning by this contract.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/SaveDAL", ReplyAction="http://tempuri.org/IInbound/SaveDALResponse")]
        int SaveDAL(string scenarioName, GALVENO.Interfaces.GridWS.DALList organisms, int UserID);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInbound/Increment", ReplyAction="http://tempuri.org/IInbound/IncrementResponse")]
        int Increment(int number);
    }
}
