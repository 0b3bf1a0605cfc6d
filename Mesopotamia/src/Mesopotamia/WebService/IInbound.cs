/*
 * Declares the WCF service contract that clients call to get user ids, list, load, save and delete
 * scenarios, and load or save organism data. Each [OperationContract] method is exposed as a
 * remote operation, and the operations of IInboundLogs are included through inheritance.
 */
using System.ServiceModel;
using GALVENO.Organism;
using GALVENO.WebService;

namespace GALVENO.Mesopotamia.WebService
{
    [ServiceContract]
    public interface IInbound : IInboundLogs
    {
        [OperationContract]
        string GetPreferredScenario(string hostVersion, int userId);

        [OperationContract]
        int GetNewUserId(string machineName, string hostVersion);

        [OperationContract]
        string[] GetScenarioList(string hostVersion, int userId);

        [OperationContract]
        ScenarioOrganismCollection GetScenarioOrganisms(string scenarioName, int startIndex, int endIndex);

        /// <summary>
        /// Parameter and return types such as Scenario and DAL.DALList cross the service boundary,
        /// so the WCF serializer must be able to handle them.
        /// </summary>
        [OperationContract]
        Scenario LoadScenario(string scenarioName, int userId);

        [OperationContract]
        DAL.DALList LoadDal(string scenarioName, int userId, int organismCount, System.Guid[] organismsToLoad);

        [OperationContract]
        int SaveDal(string scenarioName, DAL.DALList organisms, int userId);

        [OperationContract]
        int Increment(int number);

        [OperationContract]
        bool DeleteScenario(string scenarioName, int userId);

        [OperationContract]
        int SaveScenario(Scenario scenario, int userId);

        [OperationContract]
        int DiagGetUsersDbCount(int userId);
    }
}
