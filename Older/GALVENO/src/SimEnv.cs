using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace GALVENO
{
    /// <summary>
    /// Contains all services the Simulation Environment Service will provide.
    /// This is the root of the Mesopotamia Services.
    /// 
    /// =====================================
    /// The simulation environment is responible for defining 
    /// a dynamic environment an AE will live in. It is linked to three core areas 
    /// of external functionality and services that can be largely configured or extended.
    /// 
    /// The Scenario defines the contextual setup for the SimEnv and carries
    /// all the configuration data required to execute an AE experiment iteration.
    /// It is composed of:
    /// # A Dictionary of SimEnv Services (Like physics engine)
    /// # A set of Initial Entities to load into the SimEnv
    /// # A Dictionary of Agent Types populating the SimEnv
    /// # Fitness and Rules (Lighting, Environment Variance, Ambient Noise) for the SimEnv
    /// # All of Agent specific configuration information (environment bounds, position)
    /// 
    /// The Fitness Funtion is a functional area that holds Dictionary mappings
    /// of Agent type to evaluation methods. These are executed during a heartbeat.
    /// 
    /// The restrictions define what the SimEnv allows Agents to do. Such as moving, 
    /// colliding, replicating.
    /// 
    /// 
    /// </summary>
    [DataContract]
    public sealed class SimEnv
    {
        #region PrivateAttributes

        DateTime _startTime = DateTime.Now;

        #endregion

        #region PublicProperties

        /// <summary>
        /// Start time
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// A link to the SimEnv service embodiment helper class
        /// (A method that can be called when the hosting environment
        /// has changed).
        /// </summary>
        [DataMember]
        public Interfaces.IHostingEnvironment HostEnv { get; set; }

        /// <summary>
        /// Holds a link to the instance of the simulation physical helpers helper class.
        /// </summary>
        [DataMember]
        public Interfaces.IHostingEnvironmentPhysical HostEnvPhysical;

        public UpdateDisplayDelegate UpdateDisplayHandler;

        public GALVENO.Interfaces.ICameraDisplay UserInterfaceCamera;


        #endregion

        SimEnv()
        {
        }

        private static object syncRoot = new Object();

        public static SimEnv Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new SimEnv();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        ///  Holds the singelton of the simulation
        /// </summary>
        static volatile SimEnv instance;

    }
}
