using System;

namespace GALVENO.Mesopotamia
{
  /// <summary>
  ///   This class is a custom port exception, will be thrown on port connect if port not available.
  /// </summary>
  public class PortException : Exception
  {
  }

  /// <summary>
  ///   The bootstrap exception i.e. did it restart due to lower level failure requring restart
  /// </summary>
  public class BootstrapResult
  {
    #region Constructors
    /// <summary>
    ///   Initializes a new instance of the <see cref="BootstrapResult" /> class.
    /// </summary>
    /// <param name="failureRestart">if set to <c>true</c> [failure restart].</param>
    /// <param name="usingHW">if set to <c>true</c> [using HW].</param>
    /// <param name="scenarioName">Name of the scenario.</param>
    /// <param name="contractName">Name of the contract.</param>
    /// <param name="manifestName">Name of the manifest.</param>
    public BootstrapResult(bool failureRestart, bool usingHW, string scenarioName, string contractName, string manifestName)
    {
      FailureRestart = failureRestart;
      UsingHW = usingHW;
      ScenarioName = scenarioName;
      ContractName = contractName;
      ManifestName = manifestName;
    }
    #endregion

    #region Properties
    /// <summary>
    ///   Gets a value indicating whether [failure restart].
    /// </summary>
    /// <value><c>true</c> if [failure restart]; otherwise, <c>false</c>.</value>
    public bool FailureRestart { get; private set; }

    /// <summary>
    ///   Gets a value indicating whether [using HW].
    /// </summary>
    /// <value><c>true</c> if [using HW]; otherwise, <c>false</c>.</value>
    public bool UsingHW { get; private set; }

    /// <summary>
    /// Gets the name of the scenario.
    /// </summary>
    /// <value>The name of the scenario.</value>
    public string ScenarioName { get; private set; }

    /// <summary>
    /// Gets the name of the contract.
    /// </summary>
    /// <value>The name of the contract.</value>
    public string ContractName { get; private set; }

    /// <summary>
    /// Gets the name of the manifest.
    /// </summary>
    /// <value>
    /// The name of the manifest.
    /// </value>
    public string ManifestName { get; private set; }
    #endregion

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
    public override string ToString()
    {
      string str = null;
      str += "Failure Result :" + FailureRestart + Environment.NewLine;
      str += "ScenarioName :" + ScenarioName + Environment.NewLine;
      str += "ContractName :" + ContractName + Environment.NewLine;
      str += "ManifestName :" + ManifestName + Environment.NewLine;
      str += "UsingHW :" + UsingHW + Environment.NewLine;
      return str;
    }
  }
}
