/*
 * Process-wide simulator state held in a lazily created singleton. It carries host environment
 * references, run flags and a lazily built TraceLogger, and relays simulator events such as main
 * loop start and end, organism selection, pause and service exit to subscribers. Restart and exit
 * requests set BreakExit and Globals.ContinousRestart, and the Clear methods reset BreakExit and
 * ServiceFailureRestart. ExceptionLogger writes exception, inner-exception and machine details to
 * the logger and then uploads the logs.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using GALVENO.Interfaces;
using GALVENO.Organism;
using GALVENO.Utils;
using GALVENO.WebService;

namespace GALVENO
{
    [Serializable]
    [DataContract]
    public sealed class SimEnv
    {
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Volatile so the unlocked first read in Instance sees a fully published instance written
        /// by another thread.
        /// </summary>
        private static volatile SimEnv _instance;

        private TraceLogger _traceLogger;

        [DataMember]
        public IHostingEnvironmentPhysical HostEnvPhysical;

        #region General

        public DateTime StartTime { get; set; }

        public TraceLogger TraceLogger
        {
            // Created on first access rather than in the constructor.
            get { return _traceLogger ?? (_traceLogger = new TraceLogger()); }
        }

        [DataMember]
        public IHostingEnvironment HostEnv { get; set; }

        public bool BreakExit { get; private set; }
        public bool ForceCleanExit { get; set; }

        public bool UsingHW { get; set; }

        public bool ServiceFailureRestart { get; private set; }

        private SimEnv()
        {
            // The constructor runs only from Instance, so this records the local time of first
            // access.
            StartTime = DateTime.Now;
            // Assume we aren't 
            UsingHW = false;
        }

        #endregion

        public static SimEnv Instance
        {
            get
            {
                // Fast path: once the instance exists, it is returned without taking the lock.
                if (_instance != null) return _instance;

                // Lock if Synchronisation is required
                lock(SyncRoot)
                {
                    // Checked again inside the lock because another thread may have created the
                    // instance while this one waited.
                    if (_instance == null)
                        _instance = new SimEnv();
                }
                return _instance;
            
            }
        }

        #region Events used by simulator to notify all interested parties

        public event Action OnMainLoopStartEvent;

        public void MainLoopStart()
        {
            // Each raiser copies the delegate to a local before the null check so an unsubscribe
            // in between cannot cause a null call.
            Action handler = OnMainLoopStartEvent;
            if (handler != null) handler();
        }

        public event Action OnMainLoopEndEvent;

        public void MainLoopEnd()
        {
            Action handler = OnMainLoopEndEvent;
            if (handler != null) handler();
        }

        public event Action<IOrganism> OnSetSelectedOrganismEvent;

        public void SetSelectedOrganism(IOrganism organism)
        {
            Action<IOrganism> handler = OnSetSelectedOrganismEvent;
            if (handler != null) handler(organism);
        }

        public bool PauseState { get; private set; }

        public event Action<bool> OnPauseEvent;

        public void SetPause(bool pause)
        {
            PauseState = pause;
            Action<bool> handler = OnPauseEvent;
            if (handler != null) handler(PauseState);
        }

        public void TogglePause()
        {
            // The assignment inside the argument flips PauseState first, then SetPause stores the
            // same value again and notifies subscribers. Example: false becomes true, and
            // OnPauseEvent receives true.
            SetPause(PauseState = !PauseState);
        }

        #endregion

       
        public void ClearBreakFlag()
        {
            BreakExit = false;
        }

        public void ClearServiceFailureRestartFlag()
        {
            ServiceFailureRestart = false;
        }

        /// <summary>
        /// Sets BreakExit with ContinousRestart true; TriggerApplicationExit sets BreakExit with
        /// ContinousRestart false, so the two differ only in that value.
        /// </summary>
        public void TriggerScenarioRestart(string reason)
        {
            TraceLogger.LogWarn("Restarting Scenario : " + reason);
            BreakExit = true;
            Globals.ContinousRestart = true;
        }

        public void TriggerApplicationExit()
        {
            TraceLogger.LogWarn("TriggerApplicationExit - Exiting");
            BreakExit = true;
            Globals.ContinousRestart = false;
        }

        public void TriggerServiceAndScenarioRestart(string reason)
        {
            // Scenario restart flags are set before any ServiceExit subscriber runs.
            TriggerScenarioRestart(reason);
            TriggerServiceRestart(reason);
        }

        #region Events + functions used between the Service and Simulator

        public event Action ServiceExit;

        private void TriggerServiceRestart(string reason)
        {
            TraceLogger.LogWarn("Restarting Service : " + reason);

            // ServiceFailureRestart is set only after the ServiceExit handlers return, so a
            // handler that throws leaves it false.
            Action handler = ServiceExit;
            if (handler != null) handler();
            ServiceFailureRestart = true;
        }

        #endregion

        public void ExceptionLogger(Exception e)
        {
            TraceLogger.LogWarn(String.Format("Caught : {0}", e.Message));
            TraceLogger.LogWarn(String.Format("Stack : {0}", e.StackTrace));
            TraceLogger.LogWarn(String.Format("Source :  {0}", e.Source));
            TraceLogger.LogWarn(String.Format("Target Site : {0}", e.TargetSite));

            // Inner exception lines are written only when the inner exception exists and the text
            // is non-empty; only one level of nesting is logged.
            if (e.InnerException != null)
            {
                if (!String.IsNullOrEmpty(e.InnerException.Message))
                {
                    TraceLogger.LogWarn(String.Format("Inner Exception Message : {0}", e.InnerException.Message));
                }


                if (!String.IsNullOrEmpty(e.InnerException.StackTrace))
                {
                    TraceLogger.LogWarn(String.Format("Inner Exception Stack : {0}", e.InnerException.StackTrace));
                }
            }
            // WorkingSet is the physical memory mapped to the process, in bytes.
            TraceLogger.LogWarn(String.Format("Memory Usage : {0}", Environment.WorkingSet));
            TraceLogger.LogWarn(String.Format("Processor count : {0}", Environment.ProcessorCount));
            TraceLogger.LogWarn(String.Format("OS Version : {0}", Environment.OSVersion));
            if (HostEnv != null)
                TraceLogger.LogWarn(String.Format("Hosting Environment {0} version {1}", HostEnv.GetType(),
                                                  HostEnv.VersionInformation));

            // Upload happens last, after every detail line has been logged.
            TraceLogger.UploadLogs("Error");
        }

        public void ExceptionHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            // The signature matches UnhandledExceptionEventHandler, so this method can be attached
            // to AppDomain.UnhandledException.
            ExceptionLogger((Exception) args.ExceptionObject);
        }
    }
}
