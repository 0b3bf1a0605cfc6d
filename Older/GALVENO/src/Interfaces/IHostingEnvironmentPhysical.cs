namespace GALVENO.Interfaces
{
    /// <summary>
    /// This is the representation of the bridge that is used to access the Hosting
    /// Environment's "backbone".
    /// </summary>
    public interface IHostingEnvironmentPhysical
    {
        /// <summary>
        /// Fetches a given organisms location from the Physical Environment.
        /// </summary>
        ILocation GetLocation(IOrganism organism);

        /// <summary>
        /// Sets an organisms location within the Physical Environment.
        /// The Location within the Organism is ignored on the way in.
        /// </summary>
        ILocation SetLocation(IOrganism organism, ILocation location);

        /// <summary>
        /// Register a Cell into the underlying Physical Environment which the
        /// HostingEnvironment is using
        /// </summary>
        bool RegisterCell(ICell cell, ActionType actionType);

        /// <summary>
        /// Returns True if the Organism is Registered with the Physical Environment.
        /// </summary>
        bool Registered(IOrganism organism);

        /// <summary>
        /// The Hosting Environment makes this call to the Center Stage whenever an Entity
        /// creates a new Synapse with an IO (Input Output) Tag.
        /// </summary>
        void BindSynapseIO(ISynapse synapse, IOrganism organism);

        /// <summary>
        /// The Hosting Environment makes this call to the Center Stage whenever an Entity
        /// deletes a Synapse with an IO (Input Output) Tag.
        /// </summary>
        void UnBindSynapseIO(ISynapse synapse, IOrganism organism);

        /// <summary>
        /// This method will clean up and empty stage entities that have no fitness
        /// and are about to be removed.
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Causes the Host to wait untill it has no backlog of work.
        /// </summary>
        void WaitForIdle();

        /// <summary>
        /// Causes the Host to do some sanity checking
        /// </summary>
        void SanityCheck();

        /// <summary>
        /// Call to set a breakpoint, call is used to asyncronously call the host
        /// </summary>
        void Break();

        /// <summary>
        /// What the host is currently configured to support
        /// </summary>
        int MaxEntitysSupported{get;}

        /// <summary>
        /// How many entitys have been registered with the host
        /// </summary>
        int EntitysConsumed { get;}

        /// <summary>
        /// What is considered safe to say about entitys consumed.
        /// Rather high for save level of error when refreshing rendering
        /// </summary>
        int EntitysTolerence { get; }

        /// <summary>
        /// Hide the external camera window
        /// </summary>
        void HideExternalCameraWindow(bool hide);

    }
}
