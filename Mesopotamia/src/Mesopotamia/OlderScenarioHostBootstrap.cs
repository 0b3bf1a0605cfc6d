/*
 * Runs one scenario session. It wraps the physical host in an MSRBHost and reloads the scenario
 * files when the versions differ. It then loads the hosting environment through a DAL, attaches
 * the fitness function and simulation named by the scenario's strings, runs the environment, and
 * saves it through a save DAL. An optional timer raises BreakExit after Globals.BreakTime. The
 * display handler goes onto the shared SimEnv singleton.
 */
using System;
using System.Threading;
using CCR = Microsoft.Ccr.Core;

using CIInterfaces = GALVENO.Interfaces;
using CIMesopotamia = GALVENO.Mesopotamia;
using DAL = GALVENO.DAL;

namespace GALVENO.Mesopotamia
{
    public class Bootstrap
    {
        private CIInterfaces.IDAL _dal;
        /// <summary>
        /// Setting this before Start makes Start load through the given DAL instead of asking
        /// DalFactory for one.
        /// </summary>
        public CIInterfaces.IDAL DAL
        {
            get { return _dal; }
            set { _dal = value; }
        }
        private CIInterfaces.IHostingEnvironment _hostingEnvironment;
        public CIInterfaces.IHostingEnvironment HostingEnvironment
        {
            get { return _hostingEnvironment; }
            set { _hostingEnvironment = value; }
        }
        private Timer _timer;
        private TimeSpan _HBOrganismCollectionMin = new TimeSpan(0, 0, 0, 0, 200);
        private TimeSpan _HBOrganismMin = new TimeSpan(0, 0, 0);
        private SimEnv _simEnv = SimEnv.Instance;

        public void Start(CIInterfaces.IHostingEnvironmentPhysical hostingEnvironmentPhysical, UpdateDisplayDelegate updateDisplay, CIInterfaces.IScenario scenario)
        {
            _simEnv.UpdateDisplayHandler = updateDisplay;
            _hostingEnvironment = new MSRBHost(hostingEnvironmentPhysical, scenario);
            // On a version mismatch, the stored scenario files are deleted and recopied, and the
            // scenario is reloaded under a fixed name, so later DAL lookups use that name.
            if (scenario.HostingEnvironmentVersionInformation != _hostingEnvironment.VersionInformation)
            {
                CIInterfaces.RoboticsConfig.DeleteScenarioFiles();
                CIInterfaces.RoboticsConfig.CopyScenarioFiles();
                scenario.ScenarioName = "Survival of the Fattest";
                scenario.Load();
                _hostingEnvironment.EnvironmentScenario = scenario;
            }
            if (_dal == null) _dal = GALVENO.DAL.DalFactory.GetDalLoad(scenario.ScenarioName, _hostingEnvironment);
            // The loaded environment replaces the MSRBHost built above. Null means nothing was
            // loaded, and Start ends without running.
            _hostingEnvironment = _dal.LoadHostingEnvironment(scenario.ScenarioName, _hostingEnvironment, scenario.maxLoadCount);
            if (_hostingEnvironment == null)
            {
                TraceLogger.LogWarn("Environment not loaded");
                return;
            }
            // Any fitness or simulation name not listed throws NotImplementedException before the
            // environment starts.
            switch (scenario.FitnessFunction)
            {
                case "GALVENO.Mesopotamia.CollisionDetection": _hostingEnvironment.FitnessFunction = new GALVENO.Mesopotamia.CollisionDetection(); break;
                case "GALVENO.Mesopotamia.MNTABHD": _hostingEnvironment.FitnessFunction = new GALVENO.Mesopotamia.MNTABHD(); break;
                case "GALVENO.Interfaces.MockFitnessFunction": _hostingEnvironment.FitnessFunction = new GALVENO.Interfaces.MockFitnessFunction(); break;
                default: throw new NotImplementedException();
            }
            switch (scenario.SimulationRestrictions)
            {
                case "GALVENO.Mesopotamia.SurvivalFattest": _hostingEnvironment.Simulation = new GALVENO.Mesopotamia.SurvivalFattest(); break;
                case "GALVENO.Interfaces.MockSimulation": _hostingEnvironment.Simulation = new GALVENO.Interfaces.MockSimulation(); break;
                // An empty name leaves Simulation null, which Cell.AddCell checks before calling
                // RestrictionChecking.
                case "": _hostingEnvironment.Simulation = null; break;
                default: throw new NotImplementedException();
            }
            _hostingEnvironment.Organisms.Alive = scenario.CompareEnvironmentUpdateRequirements(_hostingEnvironment.Organisms, _hostingEnvironment);
            _hostingEnvironment.HBOrganismCollectionMin = _HBOrganismCollectionMin;
            _hostingEnvironment.BreakExit = false;
            // A zero BreakTime means no timer. Otherwise the callback runs once after BreakTime
            // and sets the BreakExit flag cleared just above.
            if (!Globals.BreakTime.Equals(new TimeSpan(0)))
            {
                _timer = new Timer(TimerCallback, null, Globals.BreakTime, new TimeSpan(-1));
            }
            _hostingEnvironment.Start();
            // Because _dal now holds the save DAL, a later Start on this instance skips the
            // factory load lookup and loads through this DAL.
            _dal = GALVENO.DAL.DalFactory.GetDalSave(scenario.ScenarioName, _hostingEnvironment);
            if (!_dal.SaveHostingEnvironment(scenario.ScenarioName, _hostingEnvironment, scenario.maxSaveCount))
            {
                TraceLogger.LogWarn("Environment not saved");
            }
            if (_timer != null)
            {
                _timer.Dispose();
            }
        }

        public void TimerCallback(Object value)
        {
            _hostingEnvironment.BreakExit = true;
        }
    }
}
