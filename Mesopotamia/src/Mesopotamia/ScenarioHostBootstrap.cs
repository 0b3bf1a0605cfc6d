using System;
using System.Collections.Generic;
using System.Threading;
using GALVENO.DAL;
using GALVENO.Interfaces;
using GALVENO.Organism;
using GALVENO.Utils;

namespace GALVENO.Mesopotamia
{
  /// <summary>
  /// This class is the bootstrap event dispatcher for a scenario host. It will do the following
  /// 
  /// 1 - Check the version of the Robot to be sure it matches the installed service / version
  /// 2 - If bad, it will update the robot to the latest version
  /// 3 - It will load the scenarios
  /// 4 - It will run the scenarios
  /// 5 - It will save the scenarios
  /// 
  /// </summary>
  public class ScenarioHostBootstrap
  {
    #region Constructors (1) 

    /// <summary>
    /// Initializes a new instance of the <see cref="ScenarioHostBootstrap"/> class.
    /// </summary>
    public ScenarioHostBootstrap()
    {
    }

    #endregion Constructors 

    #region Properties (2) 

    /// <summary>
    /// Gets or sets the DAL.
    /// </summary>
    /// <value>The DAL.</value>
    public IDAL DAL { private get; set; }

    /// <summary>
    /// Gets the hosting environment.
    /// </summary>
    /// <value>The hosting environment.</value>
    public IHostingEnvironment HostingEnvironment { get; private set; }

    #endregion Properties 

    #region Public Methods (1) 

    /// <summary>
    /// Starts the specified hosting environment physical, take the physical host, the scenario and the selected organisms to load 
    /// </summary>
    /// <remarks>
    /// Some of the selected organisms might not exist</remarks>
    /// <param name="hostingEnvironmentPhysical">The hosting environment physical.</param>
    /// <param name="scenario">The scenario.</param>
    /// <param name="SelectedOrganismsToLoad">The selected organisms to load. Some of the selected organisms might not exist</param>
    public void Start(IHostingEnvironmentPhysical hostingEnvironmentPhysical, IScenario scenario, List<Guid> SelectedOrganismsToLoad)
    {
      // step 1: create the host and check versions 
      HostingEnvironment = new MSRBHost(hostingEnvironmentPhysical, scenario); // new up the hosting environment

      // update version / scenario if needed / create new
      if (scenario.HostingEnvironmentVersionInformation != HostingEnvironment.VersionInformation)
      {
        // update materials 
        RoboticsConfig.DeleteScenarioFiles();
        RoboticsConfig.CopyScenarioFiles();

        scenario.ScenarioName = "Survival of the Fattest";
        scenario.Load(); // load the new scenario / hardware information

        HostingEnvironment.EnvironmentScenario = scenario; // to allow events to fire, add after load is called
      }

      // step 2: load the environment (or do nothing if not available)
      HostingEnvironment.ProcessingState = "Loading data from the GRID";
      if (DAL == null)
      {
        DAL = DalFactory.GetDalLoad(scenario.ScenarioName, HostingEnvironment);
      }

      HostingEnvironment = DAL.LoadHostingEnvironment(scenario.ScenarioName, HostingEnvironment, scenario.MaxLoadCount, SelectedOrganismsToLoad);

      // step 3: if null then warn that the environment was not loaded
      if (HostingEnvironment == null)
      {
        _simEnv.TraceLogger.LogWarn("Environment not loaded");
        return;
      }

      _simEnv.HostEnv = HostingEnvironment; // the scenario and the organisms read the environment from SimEnv

      CreateScenarioFitnessAndRestrictions(scenario); // set the restrictions and fitness function
      HostingEnvironment.Organisms.Alive = scenario.CompareEnvironmentUpdateRequirements(HostingEnvironment.Organisms, HostingEnvironment);
      SetMinHeartBeatTimeForAllOrgs(); // set minimum heartbeat levels

      // set the break timer 
      if (!Globals.BreakTime.Equals(new TimeSpan(0)))
      {
        // seems that the timer throws off the system cnt trying to do this the correct way
        // a restart timer is used until a better solution is found 
        const int INFINITY = -1;
        _timer = new Timer(RestartTimerCallback, null, Globals.BreakTime, new TimeSpan(INFINITY));
      }

      // step 3: start the simulation
      HostingEnvironment.Start();

      // step 4: save the state
      // currently just the world (for loading later)
      HostingEnvironment.ProcessingState = "Saving data to the GRID";
      DAL = DalFactory.GetDalSave();

      // do not save if no fitness function involved
      if (HostingEnvironment.FitnessFunction != null)
      {
        if (!DAL.SaveHostingEnvironment(scenario.ScenarioName, HostingEnvironment, scenario.MaxSaveCount))
        {
          _simEnv.TraceLogger.LogWarn("Environment not saved");
        }
      }

      // step 5: clean up  old refs here before cleanup
      DisposeOldOrganisms();

      // dispose the timer if used
      if (_timer != null)
      {
        _timer.Dispose();
      }
    }

    /// <summary>
    /// Disposes the old organisms.
    /// </summary>
    private void DisposeOldOrganisms()
    {
      // alive ones
      foreach (var organism in HostingEnvironment.Organisms)
      {
        organism.Dispose();
      }

      // disposed ones
      foreach (var organism in HostingEnvironment.Organisms.Inactive)
      {
        organism.Dispose();
      }
    }

    /// <summary>
    /// Sets the min heart beat time for all orgs.
    /// </summary>
    private void SetMinHeartBeatTimeForAllOrgs()
    {
      // set a min each time restriction for all org types
      if (SimEnv.Instance.UsingHW)
      {
        HostingEnvironment.HBOrganismCollectionMin = new TimeSpan(0, 0, 0, 0, 10);
      }
      else
      {
        HostingEnvironment.HBOrganismCollectionMin = new TimeSpan(0, 0, 0, 0, 200);
      }
    }


    /// <summary>
    /// Creates the scenario fitness and restrictions.
    /// </summary>
    /// <param name="scenario">The scenario.</param>
    private void CreateScenarioFitnessAndRestrictions(IScenario scenario)
    {
      switch (scenario.FitnessFunction)
      {
        case "CI.Mesopotamia.CollisionDetection":
          {
            HostingEnvironment.FitnessFunction = new CollisionDetection();
            break;
          }

        case "CI.Mesopotamia.MNTABHD":
          {
            HostingEnvironment.FitnessFunction = new MNTABHD();
            break;
          }

        case "CI.Mesopotamia.GenesisMNTABHD":
          {
            HostingEnvironment.FitnessFunction = new GenesisMNTABHD();
            break;
          }

        case "CI.Misc.MockFitnessFunction":
          {
            HostingEnvironment.FitnessFunction = new GALVENO.Misc.MockFitnessFunction();
            break;
          }

        case Globals.NoFitnessFunction:
          {
            HostingEnvironment.FitnessFunction = null;
            break;
          }

        default:
          {
            throw new NotSupportedException("Unknown fitness function");
          }
      }

      switch (scenario.SimulationRestrictions)
      {
        case "CI.Mesopotamia.SurvivalFattest":
          {
            HostingEnvironment.Simulation = new SurvivalFattest();
            break;
          }

        case "CI.Misc.MockSimulation":
          {
            HostingEnvironment.Simulation = new GALVENO.Misc.MockSimulation();
            break;
          }

        case "CI.Mesopotamia.SimpleSimulationRestrictions":
          {
            HostingEnvironment.Simulation = new SimpleSimulationRestrictions();
            break;
          }

        case "":
          {
            HostingEnvironment.Simulation = null;
            break;
          }

        default:
          {
            throw new NotSupportedException("Unknown simulation restrictions");
          }
      }
    }
    #endregion Methods 

    #region Private Methods (1) 
    /// <summary>
    /// Restarts the timer callback.
    /// </summary>
    /// <param name="value">The value.</param>
    private void RestartTimerCallback(object value)
    {
      _simEnv.TriggerScenarioRestart("Timer restart, signaling to restart system");
    }
    #endregion Private Methods 

    #region Fields (2) 

    private readonly SimEnv _simEnv = SimEnv.Instance;
    private Timer _timer;

    #endregion Fields 
  }
}
