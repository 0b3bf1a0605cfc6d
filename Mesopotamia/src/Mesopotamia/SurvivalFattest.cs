using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Mesopotamia
{
  /// <summary>
  ///   Survival of the fittest simulation restrctions objcet
  ///   each heartbeat it will check conditions
  ///   1 - restarts the scenario when zero neural or zero non neural entities are alive
  /// </summary>
  [DataContract]
  public class SurvivalFattest : SimpleSimulationRestrictions
  {
    #region Methods (1)

    /// <summary>
    /// Restrictions the checking. Called LAST per heart beat
    /// Unlike other objects it is still possible for the simulation to end, based on checking this
    /// </summary>
    /// <param name="hostingEnvironment">The hosting environment.</param>
    /// <exception cref="System.ArgumentException">hostingEnvironment</exception>
    public override void RestrictionChecking(IHostingEnvironment hostingEnvironment)
    {
      if (hostingEnvironment == null)
      {
        throw new ArgumentException("hostingEnvironment");
      }

      lock (this)
      {
        base.RestrictionChecking(hostingEnvironment);

        // check for any neural and non neural entities, restart scenario if no neural entites alive
        if (hostingEnvironment.SystemHeartBeat != _lastSysHBCheck)
        {
          _lastSysHBCheck = hostingEnvironment.SystemHeartBeat;

          CheckNeuralAndNonNeuralEntitys(hostingEnvironment);
        }
      }
    }

    /// <summary>
    /// Counts the alive neural and non neural entities and restarts the scenario if either count is zero.
    /// </summary>
    /// <param name="hostingEnvironment">The hosting environment.</param>
    private void CheckNeuralAndNonNeuralEntitys(IHostingEnvironment hostingEnvironment)
    {
      // count neural vs non-neural entities from previous orgs each timer cycle
      lock (this)
      {
        NeuralAliveList.Clear();
        NeuralAliveList.AddRange(hostingEnvironment.Organisms.Alive);

        var neurCnt = 0;
        var nonNeurCnt = 0;

        foreach (var organism in NeuralAliveList)
        {
          if (organism.NeuralSystem != null)
          {
            neurCnt++;
          }
          else
          {
            nonNeurCnt++;
          }
        }

        if (neurCnt == 0 || nonNeurCnt == 0)
        {
          SimEnv.TriggerScenarioRestart("No alive organisms, shutting down scenario");
        }
      }
    }
    #endregion Methods

    #region Fields (1)
    private uint _lastSysHBCheck;
    #endregion Fields
  }
}
