/*
 * Shows organism counts and status values from a hosting environment and passes list selections on
 * to subscribers. A caller hands the environment to RenderObjects, which copies the Alive, Dead
 * and Inactive collections into three list views, writes counts, lag, heartbeat, state and two
 * elapsed times into text blocks, and logs how long that took. Choosing an item in a list runs
 * SelectedItem, which gives the organism to every handler added through SetSelectedItem.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using GALVENO.Interfaces;

#endregion

namespace GALVENO.PWControls
{
    /// <summary>
    /// User control that displays the status of the system.
    /// </summary>
    public partial class StatusControl : UserControl, IDisplayUserControl
    {

        #region Constructors...

        public StatusControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods...

        #region Public...


        /// <summary>
        /// Renders various text boxes to display the status of the system.
        /// </summary>  
        public void RenderObjects(IHostingEnvironment hostingEnviroment)
        {
            // A null environment leaves every list and text as it was.
            if (hostingEnviroment == null) return;
            TraceLogger.LogDebug("Running Status Control Render");

            Stopwatch tempStopWatch = new Stopwatch();
            tempStopWatch.Start();

            // Each list view gets a new List copy, a snapshot taken at this call, so later changes
            // to the environment's collections show only after RenderObjects runs again.
            this.Alive.ItemsSource = new List<IOrganism>(hostingEnviroment.Organisms.Alive);
            this.Dead.ItemsSource = new List<IOrganism>(hostingEnviroment.Organisms.Dead);
            this.Inactive.ItemsSource = new List<IOrganism>(hostingEnviroment.Organisms.Inactive);

            this.txtAlive.Text = "Alive: " + hostingEnviroment.Organisms.Alive.Count.ToString();
            this.txtDead.Text = "Dead: " + hostingEnviroment.Organisms.Dead.Count.ToString();
            this.txtInactive.Text = "Inactive: " + hostingEnviroment.Organisms.Inactive.Count.ToString();
            this.txtLagTime.Text = "Lag Time: " + hostingEnviroment.LagTime.ToString();
            // Elapsed time is the current local time minus the start time, in TimeSpan's default
            // format: a start at 10:00:00 and a call at 10:01:30 shows about 00:01:30.
            this.txtScenarioRunTime.Text = "Run Time : " + (DateTime.Now.Subtract(hostingEnviroment.StartTime));
            // Same subtraction, measured from SimEnv.StartTime instead of the scenario's start.
            this.txtSystemRunTime.Text = "Sys Time: " + (DateTime.Now.Subtract(SimEnv.StartTime));
            this.txtSystemHeartBeat.Text = "System HB: " + hostingEnviroment.SystemHeartBeat.ToString();
            this.txtSystemProcssingState.Text = "State: " + hostingEnviroment.ProcessingState;

            // The timing covers only the copying and text updates, logged in whole milliseconds.
            tempStopWatch.Stop();
            TraceLogger.LogDebug(string.Format("Running Status Control Render - Elapsed Milliseconds : {0}", tempStopWatch.ElapsedMilliseconds));


        }

        #region IDisplayUserControl Members

        public bool  DisplayEnabled
        {
	        get;
	        set;
        }

        #endregion

        #endregion

        #region Private...

        public void DisplaySelectedItem(IOrganism organism)
        {
            if (organism == null)
                return;
        }

        #endregion

        #endregion

        #region Events...

        /// <summary>
        /// Backing delegate for SetSelectedItem; add and remove lock on this control, so combining
        /// and removing handlers happen one at a time.
        /// </summary>
        private SetSelectedItemDelegate setSelectedItem;
        public event SetSelectedItemDelegate SetSelectedItem
        {
   
            add
            {
                lock (this)
                {
                    setSelectedItem += value;
                }

            }

            remove
            {
 
            lock (this)
            {
                    setSelectedItem -= value;
                }

            }
            
            
        }

        /// <summary>
        /// Called when an organism is selected.
        /// </summary>      
        public void SelectedItem(object Sender, EventArgs e)
        {

            // With no subscribers a selection does nothing.
            if (setSelectedItem != null)
            {
                // Sender is cast to ListView, so this handler works only when wired to a
                // ListView's selection event.
                setSelectedItem((IOrganism)((ListView)Sender).SelectedItem);
            }
        }

        #endregion
    }
}
