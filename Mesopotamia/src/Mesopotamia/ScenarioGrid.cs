/*
 * Loads a simulation scenario from the server through the WCF inbound client and copies it into
 * this instance, falling back to a locally saved XML copy when nothing arrives and archiving to
 * that copy when a download succeeds. Every method builds its own client and closes it (aborts it
 * when faulted) in a finally block, so no connection outlives a call. GridOnline probes the
 * service with an increment echo and, on the first successful probe, registers and persists a
 * user number that the other calls then send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Interfaces;
using GALVENO.Misc;
using GALVENO.DAL;
using GALVENO.WebService;
using Microsoft.Dss.Core;
using Microsoft.Dss.Runtime;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.Attributes;
using GALVENO.Mesopotamia.WebService;

namespace GALVENO.Mesopotamia
{
    /// <summary>
    /// Takes advantage of WCF to retrieve scenario data from the grid
    /// </summary>
    public class ScenarioGrid : Scenario
    {
        /// <summary>
        /// Load the scenario from the grid
        /// </summary>
        public override void Load()
        {
            //Assume NetTcp for now
            InboundClient inbound = new InboundClient();
            // Stays null when the call throws or the server returns nothing; that null is what
            // selects the local fallback below.
            IScenario s = null;
            ScenarioLocalXML localXml = new ScenarioLocalXML();

            try
            {
                // The user number comes from settings and is 0 until GridOnline has registered
                // one.
                s = inbound.LoadScenario(ScenarioName, Properties.Settings.Default.UserID);
                if (s != null)
                {
                    // Copies from the downloaded scenario into this instance, so the archive step
                    // below saves server data.
                    CopyScenario(s, this);
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs whether the call succeeded or threw; a faulted channel can only be aborted.
                if (inbound.State == System.ServiceModel.CommunicationState.Faulted) inbound.Abort(); else inbound.Close();
            }

            // For example, an unreachable server raises EndpointNotFoundException, leaving s null,
            // so the local XML copy is loaded; a successful download is archived instead.
            if (s == null)
            {
                LoadScenarioFromXML(localXml);
            }
            else
            {
                ArchiveScenarioToXML(localXml);
            }
        }

        private void ArchiveScenarioToXML(ScenarioLocalXML localXml)
        {
            // Fills the local XML object from this instance before saving, so Save writes the
            // downloaded scenario.
            CopyScenario(this, localXml);
            localXml.Save();
        }

        private void LoadScenarioFromXML(ScenarioLocalXML localXml)
        {
            // The name is the only value given to the local object before Load, so it must be set
            // first.
            localXml.ScenarioName = this.ScenarioName;
            localXml.Load();
            CopyScenario(localXml, this);
        }

        /// <summary>
        /// A list of arbitrary scenarios downloadable from the grid
        /// </summary>
        /// <returns>Scenario names</returns>
        public override IEnumerable<string> GetScenariosAvailable()
        {
            // Starts empty so a failed call returns an empty list instead of null.
            List<string> vals = new List<string>();
            InboundClient inbound = new InboundClient();

            try
            {
                vals = new List<string>(inbound.GetScenarioList(HostingEnvironmentVersionInformation, Properties.Settings.Default.UserID));
            }
            catch (System.ServiceModel.EndpointNotFoundException)
            {
            }
            catch (Exception e)
            {
                // Only unexpected failures are logged; an unreachable server is expected and
                // passes silently.
                SimEnv.TraceLogger.LogException("Exception getting list", e);

            }
            finally
            {
                if (inbound.State == System.ServiceModel.CommunicationState.Faulted) inbound.Abort(); else inbound.Close();
            }

            return vals;
        }

        /// <summary>
        /// Gets organisms from the grid you would need to download before loading would be enabled
        /// </summary>
        /// <param name="scenarioName">Scenario name to query</param>
        /// <param name="startIndex">Index of the first organism to return</param>
        /// <param name="endIndex">Index of the last organism to return</param>
        /// <returns>The organisms until all organisms downloaded</returns>
        public override ScenarioOrganismCollection GetScenarioOrganisms(string scenarioName, int startIndex, int endIndex)
        {
            InboundClient inbound = new InboundClient();
            // Remains null after any failure, so callers must check for null rather than an empty
            // collection.
            ScenarioOrganismCollection vals = null;

            try
            {
                vals = inbound.GetScenarioOrganisms(scenarioName, startIndex, endIndex);
            }
            catch (System.ServiceModel.EndpointNotFoundException)
            {
            }
            catch (Exception e)
            {
                SimEnv.TraceLogger.LogException("Exception getting list", e);

            }
            finally
            {
                if (inbound.State == System.ServiceModel.CommunicationState.Faulted) inbound.Abort(); else inbound.Close();
            }

            return vals;
        }

        /// <summary>
        /// A check to see if an application is on a network with a Mesopotamia inbound service
        /// </summary>
        /// <returns>true if we can see the grid</returns>
        public static bool GridOnline()
        {
            InboundClient inbound = null;
            bool val = false;

            // Five seconds.
            TimeSpan timeout = new TimeSpan(0, 0, 0, 5);
            try
            {
                var rnd = new Random();
                // Random.Next returns at most int.MaxValue minus 1, so mine + 1 below cannot
                // overflow.
                int mine = rnd.Next();
                
                //Assume NetTcp for now
                inbound = new InboundClient();

                //Setting send timeout on the binding is not enough
                inbound.Endpoint.Binding.SendTimeout = timeout;
                // All four timeouts are set so that opening, receiving and closing also give up
                // after five seconds.
                inbound.Endpoint.Binding.OpenTimeout = timeout;
                inbound.Endpoint.Binding.ReceiveTimeout = timeout;
                inbound.Endpoint.Binding.CloseTimeout = timeout;
                
                // Test service
                var theirs = inbound.Increment(mine);

                // For example, sending 41 must return 42; any other reply counts as offline.
                if (mine + 1 == theirs)
                {
                    // A user number of 0 means none is registered yet; the new one is saved so
                    // later runs reuse it.
                    if (Properties.Settings.Default.UserID == 0)
                    {
                        Properties.Settings.Default.UserID = inbound.GetNewUserId(Environment.MachineName, new MSRBHost(new MockHostingEnvironmentPhysical(), new ScenarioGrid()).VersionInformation);
                        Properties.Settings.Default.Save();
                    }
                    val = true;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException)
            {
                val = false;
            }
            catch (Exception)
            {
                val = false;
            }
            finally
            {
                // Null when creating the client threw before it was assigned.
                if (inbound != null)
                {
                    if (inbound.State == System.ServiceModel.CommunicationState.Faulted) inbound.Abort(); else inbound.Close();
                }
            }

            return val;
        }


    }
}
