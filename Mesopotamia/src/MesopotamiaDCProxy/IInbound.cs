using System;
using System.ServiceModel;

namespace MesopotamiaDCProxy
{
    #region Service Contract Interfaces
    [ServiceContract]
    public interface IInbound: IInboundLogs
    {
        /// <summary>
        /// Gets the name of the preferred starting scenario.
        /// </summary>
        /// <param name="hostVersion">The host version.</param>
        /// <param name="userId">The user id.</param>
        /// <returns>The name of the preferred starting scenario.</returns>
        [OperationContract]
        string GetPreferredScenario(string hostVersion, int userId);

        /// <summary>
        /// Gets the new user id.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="hostVersion">The host version.</param>
        /// <returns>The new user id, and 0 if unsuccessful.</returns>
        [OperationContract]
        int GetNewUserId(string machineName, string hostVersion);

        /// <summary>
        /// Gets the scenario list.
        /// </summary>
        /// <param name="hostVersion">The host version.</param>
        /// <param name="userId">The user id.</param>
        /// <returns>An array containing the scenario names.</returns>
        [OperationContract]
        string[] GetScenarioList(string hostVersion, int userId);

        /// <summary>
        /// Loads and returns the contents of the specified scenario.
        /// </summary>
        /// <param name="scenarioName">Name of the scenario.</param>
        /// <param name="userId">The user id.</param>
        /// <returns>A Mesopotamia Scenario object containing all relevant scenario data.</returns>
        [OperationContract]
        GALVENO.Mesopotamia.Scenario LoadScenario(string scenarioName, int userId);

        /// <summary>
        /// Loads and returns the DALList for the specified scenario.
        /// </summary>
        /// <param name="scenarioName">Name of the scenario.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="organismCount">The number of organisms.</param>
        /// <returns>The loaded DALList.</returns>
        [OperationContract]
        GALVENO.DAL.DALList LoadDal(string scenarioName, int userId, int organismCount);

        /// <summary>
        /// Saves the specified organisms to the database.
        /// </summary>
        /// <param name="scenarioName">Name of the scenario.</param>
        /// <param name="organisms">The organisms to save.</param>
        /// <param name="userId">User id of the user the organisms belong to</param>
        /// <returns>Result of the save, if less than 0, an error has occured.</returns>
        [OperationContract]
        int SaveDal(string scenarioName, GALVENO.DAL.DALList organisms, int userId);

        /// <summary>
        /// Gets the organism specified by the GUID.
        /// </summary>
        /// <param name="organismGuid">The organism GUID.</param>
        /// <param name="userId">The user id.</param>
        /// <returns>A representation of the organism.</returns>
        [OperationContract]
        GALVENO.Organism.Organism LoadOrganism(Guid organismGuid, int userId);

        [OperationContract]
        int Increment(int number);

		/// <summary>
		/// Deletes the scenario from the database.
		/// </summary>
		/// <param name="scenarioName">Name of the scenario.</param>
		/// <param name="userId">The user id.</param>
		/// <returns>false if no scenario was found, true otherwise.</returns>
		[OperationContract]
		bool DeleteScenario(string scenarioName, int userId);

        /// <summary>
        /// Saves the details of a scenario in a specified scenario, updating all relevant information.
        /// </summary>
        /// <param name="scenario">The scenario to save.</param>
        /// <param name="userId">The user id.</param>
        /// <returns>The result of the save - 0 if failed, 1 if succeeded.</returns>
        [OperationContract]
        int SaveScenario(GALVENO.Mesopotamia.Scenario scenario, int userId);

        /// <summary>
        /// Returns the number of users currently in the database.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>
        /// The user count.
        /// </returns>
        [OperationContract]
        int DiagGetUsersDbCount(int userId);
    }
    #endregion
}
