namespace GALVENO.Interfaces
{
    /// <summary>
    /// Interface to describe positional and radius properties.
    /// Created to facilitate Spatial Partitioning in distributed
    /// environment.
    /// </summary>
    public interface ILocation
    {
        /// <summary>
        /// X axis position
        /// </summary>
        float XAxis { get; set; }

        /// <summary>
        /// Y axis position
        /// </summary>
        float YAxis { get; set; }

        /// <summary>
        /// Z axis position
        /// </summary>
        float ZAxis { get; set; }

        /// <summary>
        /// Radius along X Axis
        /// </summary>
        float XRadius { get; set; }

        /// <summary>
        /// Radius along Y Axis
        /// </summary>
        float YRadius { get; set; }

        /// <summary>
        /// Radius along Z Axis
        /// </summary>
        float ZRadius { get; set; }
        bool CompareAxis(ILocation location);
    }

}
